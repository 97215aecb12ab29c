namespace Telvimex.LabCore.ArchiveViewer.UI.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for QuickSearchView.xaml
    /// </summary>
    public partial class QuickSearchView : UserControl
    {
        public QuickSearchView()
        {
            InitializeComponent();
        }
    }
}
