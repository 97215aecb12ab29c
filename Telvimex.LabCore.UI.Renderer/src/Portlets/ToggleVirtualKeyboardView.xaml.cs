namespace Telvimex.LabCore.UI.Renderer.Portlets
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ToggleVirtualKeyboardView.xaml
    /// </summary>
    public partial class ToggleVirtualKeyboardView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToggleVirtualKeyboardView"/> class.
        /// </summary>
        public ToggleVirtualKeyboardView()
        {
            // Loads the markup; it must run before anything in the constructor uses the view's
            // content.
            this.InitializeComponent();
        }
    }
}
