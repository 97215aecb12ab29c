/*
 * Code-behind for the loaded-archives list. It builds the view and copies the list's current
 * selection into its view model each time the selection changes.
 */
using System.Linq;
using System.Windows.Controls;
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.UI.ViewModels;

namespace Telvimex.LabCore.ArchiveViewer.UI.Views
{
    /// <summary>
    /// Interaction logic for ArchivesLoadedListView.xaml
    /// </summary>
    public partial class ArchivesLoadedListView : UserControl
    {
        public ArchivesLoadedListView()
        {
            InitializeComponent();
        }

        private void ArchiveList_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The archives the unload command acts on.
            var viewModel = DataContext as ArchivesLoadedListViewModel;
            // A null DataContext, or one of another type, makes the selection change go
            // unrecorded.
            if (viewModel != null)
            {
                // OfType drops any item that is not an ArchivePackage, and ToList takes a
                // snapshot, so later selection changes replace the list instead of changing it.
                viewModel.SelectedArchives = ArchiveList.SelectedItems.OfType<ArchivePackage>().ToList();
            }
        }
    }
}
