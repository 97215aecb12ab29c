namespace Telvimex.LabCore.ArchiveViewer.Loading
{
    using System;

    /// <summary>
    /// Defines parameters for archive collection changed events.
    /// </summary>
    public class ArchiveCollectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the search information accepted in the archive collection changed.
        /// </summary>
        /// <value> The search information.</value>
        public SearchInformation SearchInformation { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveCollectionChangedEventArgs"/> class.
        /// </summary>
        public ArchiveCollectionChangedEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveCollectionChangedEventArgs"/> class.
        /// Defines parameters when archive collection is changed.
        /// </summary>
        /// <param name="searchInformation">An object containing the relevant filter and warnings data matching an archive change event. </param>
        public ArchiveCollectionChangedEventArgs(SearchInformation searchInformation)
        {
            // The parameterless constructor leaves SearchInformation null, so handlers must check
            // it before reading the filter or the limit flags.
            this.SearchInformation = searchInformation;
        }
    }
}
