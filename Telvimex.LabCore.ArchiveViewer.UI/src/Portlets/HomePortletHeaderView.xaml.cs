/*
 * Code-behind of the home portlet header view; its constructor only loads the XAML markup through
 * InitializeComponent.
 */
namespace Telvimex.LabCore.ArchiveViewer.UI.Portlets
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for HomePortletHeaderView.xaml
    /// </summary>
    public partial class HomePortletHeaderView : UserControl
    {
        public HomePortletHeaderView()
        {
            InitializeComponent();
        }
    }
}
