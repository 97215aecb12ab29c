namespace Telvimex.LabCore.ArchiveViewer.Contracts
{
    using System;
    using Telvimex.LabCore.ArchiveViewer.Loading;

    /// <summary>
    /// Defines parameters for archive warnings events.
    /// </summary>
    public class WarningsForArchivesProcessedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the search information accepted in the warnings for archives processed event.
        /// </summary>
        /// <value> The search information.</value>
        public SearchInformation SearchInformation { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WarningsForArchivesProcessedEventArgs"/> class.
        /// </summary>
        public WarningsForArchivesProcessedEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WarningsForArchivesProcessedEventArgs"/> class.
        /// Defines parameters when archive collection warnings are accepted.
        /// </summary>
        /// <param name="searchInformation">An object containing the relevant filter and warnings data matching an archive change event. </param>
        public WarningsForArchivesProcessedEventArgs(SearchInformation searchInformation)
        {
            // The parameterless constructor leaves SearchInformation null, so handlers must not
            // assume warnings data is present.
            this.SearchInformation = searchInformation;
        }
    }
}
