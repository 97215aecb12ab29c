/*
 * Exposes the archive storage folders for binding. The first read of FolderLocations fetches them
 * from the archive file searcher and caches the result. If the fetch throws, the exception is
 * traced, an error callout is shown to the user and the property yields null. Because the cache
 * then stays null, the next read tries again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Resources = Telvimex.LabCore.ArchiveViewer.UI.Resources;

namespace Telvimex.LabCore.ArchiveViewer.UI.Portlets.Tabs
{
    /// <summary>
    /// viewmodel for the storagetabview.
    /// </summary>
    public sealed class StorageTabViewModel
    {
        /// <summary>
        /// Identifier passed to the callout service together with the localized error title and
        /// message.
        /// </summary>
        private const string InvalidStorageLocationMessageIdentifier = "urn:telvimex:labcore:archiveviewer:storagetab:invalidstoragelocation";

        private readonly IArchiveFileSearcher archiveFileSearcher;
        private readonly ICalloutService calloutService;
        private readonly ITracer tracer;
        /// <summary>
        /// Cache of the searcher's result, which stays null until a fetch returns a non-null value.
        /// </summary>
        private IEnumerable<string> folderLocations;

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageTabViewModel"/> class.
        /// </summary>
        /// <param name="archiveFileSearcher">The archive file searcher.</param>
        /// <param name="calloutService">The callout service.</param>
        /// <param name="tracer">tracer</param>
        public StorageTabViewModel(
            IArchiveFileSearcher archiveFileSearcher, ICalloutService calloutService, ITracer tracer)
        {
            Guard.ArgumentIsNotNull(archiveFileSearcher, () => archiveFileSearcher);
            Guard.ArgumentIsNotNull(calloutService, () => calloutService);
            Guard.ArgumentIsNotNull(tracer, () => tracer);

            this.archiveFileSearcher = archiveFileSearcher;
            this.calloutService = calloutService;
            this.tracer = tracer;
        }

        /// <summary>
        /// Gets the folder locations.
        /// </summary>
        /// <value>
        /// The folder locations.
        /// </value>
        public IEnumerable<string> FolderLocations
        {
            get
            {
                // Each read goes through the cache, so the searcher is only queried until one call
                // succeeds with a non-null result.
                return GetStorageLocations();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Broad catch need in order to raise exception to notify the user"), SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Title informs user of archive viewer error")]
        private IEnumerable<string> GetStorageLocations()
        {
            // Null means nothing is cached yet, or the last fetch failed or returned null, so the
            // fetch is retried.
            if (folderLocations == null)
            {
                try
                {
                    folderLocations = archiveFileSearcher.GetStorageLocations();
                }
                catch (Exception ex)
                {
                    // The exception is traced first, so its details are logged even though the
                    // user sees only the localized message.
                    tracer.Exception(ex, Resources.ErrorMessages.StorageTabInvalidStorageLocation);

                    calloutService.ShowErrorCallout(InvalidStorageLocationMessageIdentifier, Resources.ErrorMessages.StorageTabErrorTitle, Resources.ErrorMessages.StorageTabInvalidStorageLocation);
                }
            }

            // After a failed fetch this returns null, so bindings must accept a null collection.
            return folderLocations;
        }
    }
}
