/*
 * Loads archive packages into a shared repository, either through a filter search over the
 * configured storage locations or from explicit file paths. It keeps the last search state for
 * later events and queries. Both load routes run on the thread pool and create a fresh
 * SearchInformation before validating. Each candidate goes through the validator, at most ten
 * accepted packages are added, and then the warnings event is raised with the flags collected
 * during the search. A filter load clears the repository first and keeps only packages in which a
 * data processor finds matching entities. A path load adds to what is already loaded and accepts
 * only Supported packages.
 */
namespace Telvimex.LabCore.ArchiveViewer.Loading
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Telvimex.LabCore.ArchiveViewer.Contracts;
    using Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor;
    using Telvimex.LabCore.ArchiveViewer.Contracts.Filter;
    using Telvimex.LabCore.ArchiveViewer.Contracts.Reporting;
    using Telvimex.LabCore.Collections;
    using Telvimex.LabCore.Filter;
    using Telvimex.LabCore.Tracing;

    /// <summary>
    /// Defines the <see cref="ArchiveLoader" />
    /// </summary>
    public class ArchiveLoader : IArchiveLoader, IArchiveReport
    {
        /// <summary>
        /// Caps the number of packages one load adds. Counting continues past the cap, and the
        /// eleventh accepted package stops the loop and sets MaximumLoadedArchivesReached.
        /// </summary>
        private const int MaximumLoadedArchives = 10;

        private readonly IArchivePackageRepository archivePackageRepository;

        /// <summary>
        /// Each processor is asked whether a package holds entities that match the filter, and it
        /// also supplies search fields; array order decides which duplicate search field wins.
        /// </summary>
        private readonly IArchiveDataProcessor[] archiveDataProcessors;

        private readonly IArchiveFileSearcher archiveFileSearcher;

        private readonly IArchiveValidator archiveValidator;

        private readonly IArchiveReportProvider archiveReportProvider;

        /// <summary>
        /// Holds the filter of the last completed load. It is null until a load finishes, and
        /// GetSearchCriteria returns it.
        /// </summary>
        private ArchiveViewerFilter filterExecuted;

        /// <summary>
        /// Replaced at the start of each load and written by CheckMaximumLoadedArchives, so it must
        /// be set before any verification runs. It is also sent with the collection-changed event,
        /// where it is still null if no load has happened yet.
        /// </summary>
        private SearchInformation searchInformation;

        /// <summary>
        /// An event to notify changes in the Archive Collection hold by the Archive Loader
        /// </summary>
        public event EventHandler<ArchiveCollectionChangedEventArgs> OnArchiveCollectionChanged;

        /// <summary>
        /// An event to notify the valid archives and, the archives which were loaded out of range.
        /// </summary>
        public event EventHandler<WarningsForArchivesProcessedEventArgs> OnWarningsForArchivesProcessed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveLoader"/> class.
        /// </summary>
        /// <param name="archivePackageRepository"> The archivePackageRepository<see cref="IArchivePackageRepository"/></param>
        /// <param name="archiveDataProcessors"> The archiveDataProcessors<see cref="IArchiveDataProcessor"/></param>
        /// <param name="archiveFileSearcher"> The archiveFileSearcher<see cref="IArchiveFileSearcher"/></param>
        /// <param name="archiveValidator"> The ArchiveValidator<see cref="IArchiveValidator"/></param>
        /// <param name="archiveReportProvider"> The archiveReportProvider<see cref="IArchiveReportProvider"/></param>
        /// <param name="tracer">The tracer to use.</param>
        public ArchiveLoader(
            IArchivePackageRepository archivePackageRepository,
            IArchiveDataProcessor[] archiveDataProcessors,
            IArchiveFileSearcher archiveFileSearcher,
            IArchiveValidator archiveValidator,
            IArchiveReportProvider archiveReportProvider,
            ITracer tracer)
        {
            Guard.ArgumentIsNotNull(archivePackageRepository, () => archivePackageRepository);
            Guard.ArgumentIsNotNull(archiveDataProcessors, () => archiveDataProcessors);
            Guard.ArgumentIsNotNull(archiveFileSearcher, () => archiveFileSearcher);
            Guard.ArgumentIsNotNull(archiveValidator, () => archiveValidator);
            Guard.ArgumentIsNotNull(archiveReportProvider, () => archiveReportProvider);
            Guard.ArgumentIsNotNull(tracer, () => tracer);
            this.archivePackageRepository = archivePackageRepository;
            this.archiveDataProcessors = archiveDataProcessors;
            this.archiveFileSearcher = archiveFileSearcher;
            this.archiveValidator = archiveValidator;
            this.archiveReportProvider = archiveReportProvider;
        }

        /// <see cref="IArchiveLoader.LoadArchivesAsync"/>
        public Task<IEnumerable<ArchivePackage>> LoadArchivesAsync(ArchiveViewerFilter filter)
        {
            // Runs the search and validation on the thread pool, so argument and search errors
            // surface through the returned task rather than at the call.
            return Task.Run(() => this.LoadArchivesInternal(filter));
        }

        /// <see cref="IArchiveLoader.LoadArchivesAsync"/>
        private IEnumerable<ArchivePackage> LoadArchivesInternal(ArchiveViewerFilter filter)
        {
            Guard.ArgumentIsNotNull(filter, () => filter);
            // The repository is emptied before the search, so a filter load replaces everything
            // loaded before, even when the search finds nothing.
            this.archivePackageRepository.ClearArchives();
            // Created before FindArchiveFiles so that the searcher's location and archive caps and
            // the loader's load cap all flag the same object.
            this.searchInformation = new SearchInformation(filter);
            List<ArchivePackage> archivePackages = this.archiveFileSearcher.FindArchiveFiles(this.searchInformation).ToList();

            archivePackages = this.VerifyArchivePackages(filter, archivePackages);
            // Raised after verification so that handlers see every flag set during the search and
            // the load.
            this.RaiseOnWarningsForArchivesProcessedEvent(this.searchInformation);
            
            // Stored only after a successful load; if a step above throws, GetSearchCriteria keeps
            // returning the previous filter.
            this.filterExecuted = filter;
            return archivePackages;
        }

        /// <summary>
        /// Returns the repository's contents rather than the input list, so the caller gets exactly
        /// the packages that were added.
        /// </summary>
        private List<ArchivePackage> VerifyArchivePackages(ArchiveViewerFilter filter, IList<ArchivePackage> archivePackages)
        {
            int supportedArchives = 0;
            foreach (ArchivePackage archivePackage in archivePackages)
            {
                // The repository's entity count is read again for each package, after any packages
                // added earlier in this loop.
                this.archiveValidator.VerifyArchive(archivePackage, this.archivePackageRepository.GetAmountOfEntities());
                // Packages in which no data processor finds matching entities are neither added
                // nor counted toward the cap.
                if (this.ArchiveContainsUsefulEntities(filter, archivePackage))
                {
                    // Supported and the five other listed results are accepted; any other result
                    // leaves the package out without counting it.
                    if (archivePackage.ArchiveValidationResult == ArchiveValidationResult.Supported ||
                        archivePackage.ArchiveValidationResult == ArchiveValidationResult.ArchiveFileSizeMaximumExceeded ||
                        archivePackage.ArchiveValidationResult == ArchiveValidationResult.TicketTotalNumberOfEntitiesMaximumExceeded ||
                        archivePackage.ArchiveValidationResult == ArchiveValidationResult.MaximumEntities ||
                        archivePackage.ArchiveValidationResult == ArchiveValidationResult.MissingArchiveFile ||
                        archivePackage.ArchiveValidationResult == ArchiveValidationResult.LowDiskSpace)
                    {
                        // Only the first ten accepted packages are added; the counter keeps
                        // running so that the check below can see the overflow.
                        if (supportedArchives < MaximumLoadedArchives)
                        {
                            this.archivePackageRepository.AddArchive(archivePackage);
                        }

                        supportedArchives++;
                    }

                    // Example: with twelve acceptable packages, ten are added, and the eleventh
                    // raises the counter to 11. The flag is then set and the loop stops, so the
                    // twelfth is never validated.
                    if (this.CheckMaximumLoadedArchives(supportedArchives))
                    {
                        // The break comes right after the list is trimmed, so the foreach never
                        // moves on over the changed list.
                        archivePackages.RemoveRange(MaximumLoadedArchives, archivePackages.Count - MaximumLoadedArchives);
                        break;
                    }
                }
            }

            return this.archivePackageRepository.GetArchives().ToList();
        }

        /// <summary>
        /// This overload serves path loads. The count starts from the packages already loaded, no
        /// filter is applied, and only Supported counts. Example: with seven loaded, three
        /// supported packages fill the repository to ten. A fourth raises the count to 11, is not
        /// added, and stops the loop.
        /// </summary>
        private void VerifyArchivePackages(List<ArchivePackage> archivePackages)
        {
            int supportedArchives = this.archivePackageRepository.GetArchives().Count();
            foreach (ArchivePackage archivePackage in archivePackages)
            {
                this.archiveValidator.VerifyArchive(archivePackage, this.archivePackageRepository.GetAmountOfEntities());

                if (archivePackage.ArchiveValidationResult == ArchiveValidationResult.Supported)
                {
                    if (supportedArchives < MaximumLoadedArchives)
                    {
                        this.archivePackageRepository.AddArchive(archivePackage);
                    }

                    supportedArchives++;
                }

                if (this.CheckMaximumLoadedArchives(supportedArchives))
                {
                    break;
                }
            }
        }

        /// <see cref="IArchiveLoader.LoadArchivesAsync"/>
        public Task<IEnumerable<ArchivePackage>> LoadArchivesAsync(string[] archivePaths)
        {
            // Like the filter overload, this runs on the thread pool, and errors surface through
            // the task.
            return Task.Run(() => this.LoadArchivesInternal(archivePaths));
        }

        /// <see cref="IArchiveLoader.LoadArchivesAsync"/>
        private IEnumerable<ArchivePackage> LoadArchivesInternal(string[] archivePaths)
        {
            Guard.ArgumentIsNotNull(archivePaths, () => archivePaths);

            // An empty path array returns null without touching the repository, the search state
            // or the events.
            if (!archivePaths.Any())
            {
                return null;
            }

            // The searcher has already dropped paths whose file does not exist and paths that
            // failed, and equal packages appear only once.
            List<ArchivePackage> archivePackagesFromPaths = this.archiveFileSearcher.GetArchivePackagesFromPaths(archivePaths).ToList();
            // A path load has no search criteria, so an empty filter is recorded and backs the new
            // search state.
            ArchiveViewerFilter localfilterExecuted = new ArchiveViewerFilter(new FilterCriteria());
            this.searchInformation = new SearchInformation(localfilterExecuted);
            // Counted before anything is added; this count limits how many found packages are
            // returned below.
            int supportedArchives = this.archivePackageRepository.GetArchives().Count();
            // The repository is not cleared here, so the new packages join those already loaded.
            this.VerifyArchivePackages(archivePackagesFromPaths);
            var archivePackages = this.archivePackageRepository.GetArchives().ToList();
            archivePackages.Sort((x, y) => y.Metadata.CreationDate.CompareTo(x.Metadata.CreationDate));
            this.RaiseOnWarningsForArchivesProcessedEvent(this.searchInformation);
            this.filterExecuted = localfilterExecuted;
            // Returns the found packages in search order, up to the number of free slots that
            // existed before this call, whether or not each passed validation. Example: seven
            // loaded and five found gives Take(3). With ten or more loaded, the count is zero or
            // negative and nothing is returned.
            return archivePackagesFromPaths.Take(MaximumLoadedArchives - supportedArchives);
        }

        /// <see cref="IArchiveLoader.UnloadArchives"/>
        public void UnloadArchives(IEnumerable<ArchivePackage> archivePackages)
        {
            // A null argument is ignored and raises no event.
            if (archivePackages != null)
            {
                foreach (var archivePackage in archivePackages)
                {
                    this.archivePackageRepository.RemoveArchive(archivePackage);
                }

                // The event is raised once after all removals, not once per package.
                this.RaiseOnArchiveCollectionChangedEvent();
            }
        }

        /// <see cref="IArchiveLoader.UpdateArchives"/>
        public void UpdateArchives(IEnumerable<ArchivePackage> archivePackages)
        {
            if (archivePackages != null)
            {
                // Replaces the whole repository content with the given packages; no validation and
                // no ten-package cap apply here.
                this.archivePackageRepository.ClearArchives();
                this.archivePackageRepository.AddArchives(archivePackages);
            }

            // The event is raised even when the argument is null and the repository is left
            // unchanged.
            this.RaiseOnArchiveCollectionChangedEvent();
        }

        /// <see cref="IArchiveLoader.GetLoadedArchives"/>
        public IEnumerable<ArchivePackage> GetLoadedArchives()
        {
            return this.archivePackageRepository.GetArchives();
        }

        /// <see cref="IArchiveLoader.GetSearchMetadata"/>
        public IEnumerable<FieldMetadata> GetSearchMetadata()
        {
            List<FieldMetadata> unionKeywords = new List<FieldMetadata>();

            foreach (var dataProcessor in this.archiveDataProcessors)
            {
                // Skips null entries, and drops a field when an earlier processor already supplied
                // one with the same DisplayText (ordinal, case-sensitive). The check only looks at
                // fields gathered before this processor, so duplicates within one processor's own
                // list are kept.
                List<FieldMetadata> currentSearchKeywords =
                    dataProcessor.GetCharacteristics().SearchMetadata
                        .ToList().Where(sk => sk != null && !unionKeywords
                            .Any(uk => uk.DisplayText.Equals(sk.DisplayText))).ToList();

                if (currentSearchKeywords.Any())
                {
                    unionKeywords.AddRange(currentSearchKeywords);
                }
            }

            return unionKeywords;
        }

        /// <see cref="IArchiveLoader.GetSearchCriteria"/>
        public ArchiveViewerFilter GetSearchCriteria()
        {
            return this.filterExecuted;
        }

        /// <see cref="IArchiveLoader.ExportArchiveOverviewReport"/>
        public bool ExportArchiveOverviewReport(string exportPath)
        {
            // Always returns true; if the report provider throws, the exception propagates to the
            // caller instead of producing false.
            this.archiveReportProvider.ExportArchiveOverviewReport(exportPath, this.archivePackageRepository.GetArchives());
            
            return true;
        }

        /// <see cref="IArchiveLoader.ExportAllArchiveReports"/>
        public bool ExportAllArchiveReports(string exportPath)
        {
            // Passes the repository's current packages to the report provider and returns true
            // once the call completes.
            this.archiveReportProvider.ExportArchiveOverviewReport(exportPath, this.archivePackageRepository.GetArchives());
            
            return true;
        }

        private void RaiseOnArchiveCollectionChangedEvent()
        {
            if (this.OnArchiveCollectionChanged != null)
            {
                this.OnArchiveCollectionChanged(this, new ArchiveCollectionChangedEventArgs(this.searchInformation));
            }
        }

        private void RaiseOnWarningsForArchivesProcessedEvent(SearchInformation searchInfo)
        {
            if (this.OnWarningsForArchivesProcessed != null)
            {
                this.OnWarningsForArchivesProcessed(this, new WarningsForArchivesProcessedEventArgs(searchInfo));
            }
        }

        private bool CheckMaximumLoadedArchives(int supportedArchives)
        {
            // The test is strictly greater than, so exactly ten accepted packages neither set the
            // flag nor stop the loop; the eleventh does both.
            if (supportedArchives > MaximumLoadedArchives)
            {
                this.searchInformation.MaximumLoadedArchivesReached = true;
                return true;
            }

            return false;
        }

        private bool ArchiveContainsUsefulEntities(ArchiveViewerFilter filter, ArchivePackage archivePackage)
        {
            bool containsUsefulEntities = false;
            // Stops at the first processor that reports matching entities. With an empty processor
            // array, every package counts as having none, so a filter load adds nothing.
            foreach (IArchiveDataProcessor archiveDataProcessor in this.archiveDataProcessors)
            {
                if (archiveDataProcessor.ContainsEntities(archivePackage, filter))
                {
                    containsUsefulEntities = true;
                    break;
                }
            }

            return containsUsefulEntities;
        }
    }
}
