using System.Windows.Controls;

namespace Telvimex.LabCore.ArchiveViewer.UI.Views
{
    /// <summary>
    /// Interaction logic for ArchivesLoadedListView.xaml
    /// </summary>
    public partial class ArchivesLoadedListView : UserControl
    {
        public ArchivesLoadedListView()
        {
            // Builds the table declared in the XAML.
            InitializeComponent();
        }
    }
}
