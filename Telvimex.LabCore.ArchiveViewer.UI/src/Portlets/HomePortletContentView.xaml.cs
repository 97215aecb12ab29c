/*
 * Code-behind of the home portlet content view; its constructor only loads the XAML markup through
 * InitializeComponent.
 */
namespace Telvimex.LabCore.ArchiveViewer.UI.Portlets
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for HomePortletContentView.xaml
    /// </summary>
    public partial class HomePortletContentView : UserControl
    {
        public HomePortletContentView()
        {
            InitializeComponent();
        }
    }
}
