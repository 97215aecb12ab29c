namespace Telvimex.LabCore.UI.Renderer.ToolBarArea
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ToolBarAreaControl.xaml
    /// </summary>
    public partial class ToolBarAreaControl : UserControl
    {
        #region Constructors 

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolBarAreaControl"/> class.
        /// </summary>
        public ToolBarAreaControl()
        {
            // Loads the XAML layout; the named parts of the control are not available before this
            // call.
            this.InitializeComponent();
        }

        #endregion

    }
}
