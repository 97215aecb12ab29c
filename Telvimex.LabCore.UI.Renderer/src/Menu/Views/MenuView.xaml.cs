using System.ComponentModel.Composition;
using System.Windows.Controls;


namespace Telvimex.LabCore.UI.Renderer.Menu.Views
{
    /// <summary>
    /// Interaction logic for MenuView.xaml
    /// </summary>
    [View("MenuView")]
    public partial class MenuView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MenuView"/> class.
        /// </summary>
        public MenuView()
        {
            // Loads the XAML markup, which creates the TelvimexScrollViewer named ScrollViewer;
            // that field stays null until this call runs.
            InitializeComponent();
        }
    }
}
