namespace Telvimex.LabCore.ArchiveViewer.UI.ViewModels
{
    using Telvimex.LabCore.ArchiveViewer.Contracts;
    using Telvimex.LabCore.ComponentModel;

    /// <summary>
    /// ViewModel for the Archives detail view.
    /// </summary>
    public class ArchivesDetailsViewModel : ObservableObject
    {
        private ArchivePackage selectedArchivePackage;
        
        /// <summary>
        /// Gets or sets the selected archive.
        /// </summary>
        public ArchivePackage SelectedArchivePackage
        {
            get
            {
                return this.selectedArchivePackage;
            }

            set
            {
                // The change notification is raised on every set, even when the same package is
                // assigned again.
                this.selectedArchivePackage = value;
                this.OnPropertyChanged("SelectedArchivePackage");
            }
        }

        /// <summary>
        /// Refreshes the archive details.
        /// </summary>
        public void RefreshDetails(ArchivePackage archivePackage)
        {
            // A null argument clears the details view.
            this.SelectedArchivePackage = archivePackage;
        }
    }
}
