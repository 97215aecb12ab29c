namespace Telvimex.LabCore.ArchiveViewer.UI.ViewModels
{
    using Telvimex.LabCore.ArchiveViewer.Contracts;
    using Telvimex.LabCore.ArchiveViewer.UI.ViewModels;
    using Telvimex.LabCore.ComponentModel;

    /// <summary>
    /// ViewModel for <see cref="ArchivesContainerView"/>.
    /// </summary>
    public class ArchivesContainerViewModel : ObservableObject
    {
        /// <summary>
        /// Gets or sets the archive list view model.
        /// </summary>
        public ArchivesLoadedListViewModel ArchivesLoadedListViewModel { get; set;}

        /// <summary>
        /// Gets or sets the archive details view model.
        /// </summary>
        public ArchivesDetailsViewModel ArchivesDetailsViewModel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArchivesContainerViewModel"/> class.
        /// </summary>
        /// <param name="archivesLoadedListViewModel">The archive list view model.</param>
        /// <param name="archivesDetailsViewModel">The archive details view model.</param>
        public ArchivesContainerViewModel(
            ArchivesLoadedListViewModel archivesLoadedListViewModel,
            ArchivesDetailsViewModel archivesDetailsViewModel)
        {
            this.ArchivesLoadedListViewModel = archivesLoadedListViewModel;
            this.ArchivesDetailsViewModel = archivesDetailsViewModel;

            // This handler is wired at construction, which ActivatedItem relies on before invoking
            // it.
            this.ArchivesLoadedListViewModel.OnArchiveListItemSelected = 
                this.ArchivesLoadedListViewModel_OnSelectedArchiveItemChanged;
        }

        /// <summary>
        /// Performs action when the selected archive is changed.
        /// </summary>
        /// <param name="selectedArchive">The selected archive.</param>
        private void ArchivesLoadedListViewModel_OnSelectedArchiveItemChanged(ArchivePackage selectedArchive)
        {
            // An archive without Metadata is treated as no selection, so the details view is
            // cleared.
            if (selectedArchive != null && selectedArchive.Metadata != null)
            {
                this.ArchivesDetailsViewModel.RefreshDetails(selectedArchive);
            }

            else
            {
                this.ArchivesDetailsViewModel.RefreshDetails(null);
            }
        }
    }
}
