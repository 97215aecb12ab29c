namespace Telvimex.LabCore.ArchiveViewer.Loading
{
    using ArchiveViewer.Contracts.Filter;

    /// <summary>
    /// Holds the relevant information about the searched filter and warning flags for the storage location, archives and loaded archives.
    /// </summary>
    public class SearchInformation
    {
        /// <summary>
        /// Gets processed filter for the requested search.
        /// </summary>
        public ArchiveViewerFilter Filter { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the maximum supported storage locations was reached.
        /// </summary>
        public bool MaximumStorageLocationReached { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the maximum supported archives was reached.
        /// </summary>
        public bool MaximumArchivesReached { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the maximum supported archives to be loaded was reached.
        /// </summary>
        public bool MaximumLoadedArchivesReached { get; set; }

        /// <summary>
        /// Gets whether the collection has some meaningful information messages to be notified.
        /// </summary>
        public bool IsSomeInfoToNotify
        {
            // True when any one of the three limits was hit, so a new limit flag must be added
            // here or it will never trigger a notification.
            get { return MaximumStorageLocationReached || MaximumArchivesReached || MaximumLoadedArchivesReached; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchInformation"/> class.
        /// </summary>
        /// <param name="filter">Processed filter for the requested search.</param>
        public SearchInformation(ArchiveViewerFilter filter)
        {
            // The filter is fixed at construction, while the limit flags stay settable so the
            // search can raise them as it runs into each limit.
            this.Filter = filter;
        }
    }
}
