/*
 * Drives the quick search. It turns the chosen field, search text and optional date range into a
 * filter, then loads matching archives through the archive loader while the UI is blocked.
 * Afterwards it shows a limit warning, a no-results notice, or the confirmation step inherited
 * from the base class. The loader's warnings event sets three limit flags during loading; they are
 * reset just before each load and read right after it. From the warning callout the user can
 * continue to confirmation or discard the results by passing an empty list to the loader; load and
 * metadata failures are traced and shown as error callouts.
 */
namespace Telvimex.LabCore.ArchiveViewer.UI.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using Telvimex.LabCore.ArchiveViewer.Contracts;
    using Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor;
    using Telvimex.LabCore.ArchiveViewer.Contracts.Filter;
    using Telvimex.LabCore.ArchiveViewer.UI.Models;
    using Telvimex.LabCore.ArchiveViewer.UI.Resources;
    using Telvimex.LabCore.ArchiveViewer.UI.Views;
    using Telvimex.LabCore.Collections;
    using Telvimex.LabCore.Filter;
    using Telvimex.LabCore.Security;
    using Telvimex.LabCore.Tracing;
    using Telvimex.LabCore.UI;
    using Telvimex.LabCore.UI.Controls.CalloutService;
    using Telvimex.LabCore.UI.Renderer.ToolBarArea;
    using Telvimex.LabCore.UI.Services;

    /// <summary>
    /// This is the View Model for the QuickSearch component. It creates the logic behind the graphical component
    /// quick search.
    /// </summary>
    public class QuickSearchViewModel : ConfirmationCalloutAwareViewModel
    {
        /// <summary>
        /// Identifiers passed to ShowErrorCallout, one for each of the three error cases.
        /// </summary>
        private const string NotValidDatesMessageIdentifier = "urn:telvimex:labcore:archiveviewer:quicksearch:notvaliddates";

        private const string InvalidMetadataMessageIdentifier = "urn:telvimex:labcore:archiveviewer:quicksearch:invalidmetadata";

        private const string InvalidArchiveLoadingMessageIdentifier = "urn:telvimex:labcore:archiveviewer:quicksearch:invalidarchiveloading";

        private const string QuickSearchButtonHotspotId = "QuickSearchButtonHotspotId";

        private readonly IUIBlockingService uiBlockingService;

        private readonly ITracer tracer;

        private readonly IToolBarModel toolBarModel;

        private FieldMetadata searchFieldValue;

        /// <summary>
        /// The open no-results callout, or null; it is kept so a later search can close it before
        /// showing another.
        /// </summary>
        private ICallout noResultsCallout;

        /// <summary>
        /// Parsed date bounds, where null means that side of the range is open; written by
        /// ValidateAndFormatDates and copied into the search filter.
        /// </summary>
        private DateTime? fromDate;

        private DateTime? toDate;

        /// <summary>
        /// Limit flags set only by the loader's warnings event and cleared only by
        /// ResetMaximumConditionals.
        /// </summary>
        private bool maximumArchivesReached;

        private bool maximumLoadedArchivesReached;

        private bool maximumStorageLocationsReached;

        private WarningCalloutViewModel errorCalloutViewModel;

        public FieldMetadata SearchFieldValue
        {
            get
            {
                return this.searchFieldValue;
            }

            set
            {
                this.searchFieldValue = value;
                OnPropertyChanged(() => SearchFieldValue);
            }
        }

        public string SearchText { get; set; }

        /// <summary>
        /// Queries the loader on every read, and each read also sets SearchFieldValue as a side
        /// effect inside GetSearchMetadata.
        /// </summary>
        public IEnumerable<FieldMetadata> SearchFieldSource
        {
            get
            {
                return this.GetSearchMetadata();
            }
        }

        public string FromDateText { get; set; }

        public string ToDateText { get; set; }

        public ICommand SearchCommand
        {
            get
            {
                // A new command instance is returned on every read.
                return new DelegateCommand(this.ExecuteSearch);
            }
        }

        public QuickSearchViewModel(ICalloutService calloutService, IUIBlockingService uiBlockingService, IArchiveLoader archiveLoader, ITracer tracer, IConfirmationCalloutStatusManager confirmationCalloutStatusManager, IToolBarModel toolBarModel)
            : base(calloutService, archiveLoader, confirmationCalloutStatusManager)
        {
            Guard.ArgumentIsNotNull(uiBlockingService, () => uiBlockingService);
            Guard.ArgumentIsNotNull(tracer, () => tracer);
            Guard.ArgumentIsNotNull(toolBarModel, () => toolBarModel);

            this.uiBlockingService = uiBlockingService;
            this.tracer = tracer;
            this.toolBarModel = toolBarModel;

            this.SearchText = string.Empty;
            // Subscribed once here; the handler fills the limit flags that ExecuteSearch checks
            // after each load.
            this.ArchiveLoader.OnWarningsForArchivesProcessed += this.ArchiveLoader_OnWarningsForArchivesProcessed;
        }

        private async void ExecuteSearch()
        {
            // Nothing happens, and no message is shown, unless a field is chosen and the toolbar
            // is expanded.
            if (this.searchFieldValue != null && this.toolBarModel.IsToolBarExpanded)
            {
                if (!ValidateAndFormatDates())
                {
                    this.CalloutService.ShowErrorCallout(
                        QuickSearchViewModel.NotValidDatesMessageIdentifier,
                            ErrorMessages.SearchCommandErrorTitle,
                            ErrorMessages.SearchCommandErrorNotValidDates);
                    return;
                }

                // The using block spans the await, so the UI stays blocked until the load finishes
                // and the branch that follows it has run.
                using (this.uiBlockingService.BlockUIWithIndicator())
                {
                    var columns = new List<string>();

                    // The all-fields entry expands to every other field name in the current
                    // metadata; for fields All, Name and Owner, the columns become Name and Owner.
                    // Reading SearchFieldSource here queries the loader again.
                    if (this.searchFieldValue.FieldName == Labels.SearchByAllFieldMetadata)
                    {
                        columns = this.SearchFieldSource.Where(field => field.FieldName != Labels.SearchByAllFieldMetadata).Select(field => field.FieldName).ToList();
                    }
                    else
                    {
                        columns.Add(this.searchFieldValue.FieldName);
                    }

                    var archiveViewerFilter = new ArchiveViewerFilter(new SearchFilter { Columns = columns, SearchText = this.SearchText, DateFrom = this.fromDate, DateTo = this.toDate });

                    try
                    {
                        // The reset must come before the load, because the event can fire during
                        // it and the flags must describe only this search.
                        this.ResetMaximumConditionals();
                        this.ArchivePackages = await this.ArchiveLoader.LoadArchivesAsync(archiveViewerFilter);

                        // If any limit was hit, the warning is shown first, and the no-results and
                        // confirmation steps then run only from the warning callout's handlers.
                        if (this.maximumLoadedArchivesReached ||
                        this.maximumArchivesReached ||
                        this.maximumStorageLocationsReached)
                        {
                            this.errorCalloutViewModel = new WarningCalloutViewModel(this.CalloutService, new DelegateCommand(this.CloseErrorCallout), new DelegateCommand(this.CloseErrorCalloutWithoutConfirm), this.GetErrorCalloutString());
                            // When the warning callout closes, the no-results check runs, so an
                            // empty result is still reported after the warning.
                            this.errorCalloutViewModel.ShowErrorCallout().Closed += OnCloseWarningCalloutHandler;
                        }
                        else
                        {
                            ShowNoResultsCalloutIfNeeded();
                            ShowConfirmationCallout();
                        }
                    }
                    catch (Exception exception)
                    {
                        // Any exception from the load or from the callouts that follow it ends
                        // here. It is traced and shown as an error callout, and if the load itself
                        // threw, ArchivePackages keeps its earlier value.
                        tracer.Exception(exception, ErrorMessages.SearchCommandInvalidArchiveLoading);
                        this.CalloutService.ShowErrorCallout(
                        QuickSearchViewModel.InvalidArchiveLoadingMessageIdentifier,
                            ErrorMessages.SearchCommandErrorTitle,
                            ErrorMessages.SearchCommandInvalidArchiveLoading);
                    }
                }
            }
        }

        private void ShowNoResultsCalloutIfNeeded()
        {
            // An earlier notice is closed first, so at most one no-results callout is open at a
            // time.
            if (this.noResultsCallout != null)
            {
                this.noResultsCallout.Close();
                this.noResultsCallout = null;
            }

            if (this.ArchivePackages.IsEmpty())
            {
                this.noResultsCallout = this.CalloutService.ShowCallout(QuickSearchButtonHotspotId, InformationCallouts.QuickSearchNoEntityFound);
                // The Closed handler clears the field, so a notice the user has already closed is
                // not closed again.
                this.noResultsCallout.Closed += this.OnCloseNoResultsOnSearchCalloutHandler;
            }
        }

        private void OnCloseNoResultsOnSearchCalloutHandler(object sender, EventArgs e)
        {
            this.noResultsCallout = null;
        }

        private void OnCloseWarningCalloutHandler(object sender, EventArgs e)
        {
            this.ShowNoResultsCalloutIfNeeded();
        }

        /// <summary>
        /// Returns false when either text fails to parse or the from date is later than the to
        /// date. Parsing short-circuits, so if FromDateText fails, toDate keeps its previous value.
        /// With a missing bound the lifted comparison is false, so a range with one open side
        /// always passes.
        /// </summary>
        private bool ValidateAndFormatDates()
        {
            if (!GetDateTimeValueFromText(FromDateText, out this.fromDate) || !GetDateTimeValueFromText(ToDateText, out this.toDate))
            {
                return false;
            }

            if (this.fromDate > this.toDate)
            {
                return false;
            }

            return true;
        }

        private static bool GetDateTimeValueFromText(string dateTimeText, out DateTime? dateTime)
        {
            // Null or empty text counts as success with a null value, meaning no bound; only text
            // that DateTime.TryParse rejects returns false.
            if (string.IsNullOrEmpty(dateTimeText))
            {
                dateTime = null;
            }
            else
            {
                var dateParsed = default(DateTime);
                if (DateTime.TryParse(dateTimeText, out dateParsed))
                {
                    dateTime = dateParsed;
                }
                else
                {
                    dateTime = null;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// If the loader fails, the error is traced and shown and an empty list is returned. When
        /// entries exist, SearchFieldValue is set to the entry named as the all-fields entry, or to
        /// null if none matches, so every read of SearchFieldSource replaces the current choice.
        /// </summary>
        private IEnumerable<FieldMetadata> GetSearchMetadata()
        {
            IList<FieldMetadata> searchMetadata = new List<FieldMetadata>();

            try
            {
                searchMetadata = this.ArchiveLoader.GetSearchMetadata().ToList();
            }
            catch (Exception exception)
            {
                tracer.Exception(exception, ErrorMessages.SearchCommandInvalidMetadata);
                this.CalloutService.ShowErrorCallout(
                        QuickSearchViewModel.InvalidMetadataMessageIdentifier,
                        ErrorMessages.SearchCommandErrorTitle,
                        ErrorMessages.SearchCommandInvalidMetadata);
            }

            if (searchMetadata.Any())
            {
                SearchFieldValue = searchMetadata.FirstOrDefault(fm => fm.FieldName == DataProcessorCharacteristics.SearchByAllFieldMetadata);
            }

            return searchMetadata;
        }

        /// <summary>
        /// Only raises flags and never clears them, so several events during one load add up.
        /// </summary>
        private void ArchiveLoader_OnWarningsForArchivesProcessed(object sender, WarningsForArchivesProcessedEventArgs e)
        {
            if (e.SearchInformation.MaximumArchivesReached)
            {
                this.maximumArchivesReached = true;
            }

            if (e.SearchInformation.MaximumLoadedArchivesReached)
            {
                this.maximumLoadedArchivesReached = true;
            }

            if (e.SearchInformation.MaximumStorageLocationReached)
            {
                this.maximumStorageLocationsReached = true;
            }
        }

        /// <summary>
        /// Builds one line per set flag in a fixed order, each ending in a newline. Example: with
        /// the loaded-archives and storage-location flags set, the text is those two messages on
        /// separate lines, with a trailing newline.
        /// </summary>
        private string GetErrorCalloutString()
        {
            var calloutErrorMessage = string.Empty;

            if (this.maximumLoadedArchivesReached)
            {
                calloutErrorMessage += InformationCallouts.WarningCalloutMessageMaximumLoadedArchivesReached + "\n";
            }

            if (this.maximumArchivesReached)
            {
                calloutErrorMessage += InformationCallouts.WarningCalloutMessageMaximumArchivesReached + "\n";
            }

            if (this.maximumStorageLocationsReached)
            {
                calloutErrorMessage += InformationCallouts.WarningCalloutMessageMaximumStorageLocationsReached + "\n";
            }

            return calloutErrorMessage;
        }

        private void ResetMaximumConditionals()
        {
            this.maximumLoadedArchivesReached = false;
            this.maximumArchivesReached = false;
            this.maximumStorageLocationsReached = false;
        }

        /// <summary>
        /// Continue path from the warning: closes it and runs the normal confirmation check on the
        /// loaded packages.
        /// </summary>
        private void CloseErrorCallout()
        {
            this.errorCalloutViewModel.Callout.Close();
            this.ShowConfirmationCallout();
        }

        /// <summary>
        /// Discard path from the warning: closes it and hands the loader an empty list instead of
        /// the loaded packages.
        /// </summary>
        private void CloseErrorCalloutWithoutConfirm()
        {
            this.errorCalloutViewModel.Callout.Close();
            this.ArchiveLoader.UpdateArchives(new List<ArchivePackage>());
        }

        /// <summary>
        /// Closes the callout and passes the loader only packages whose verification result is
        /// Success, leaving ArchivePackages unchanged.
        /// </summary>
        protected override void IgnoreConfirmationCallout()
        {
            CloseConfirmationCallout();
            var archivesNotVerified = this.ArchivePackages.Where(ap => ap.ArchiveVerificationResult.Equals(VerifyResult.Success));
            this.ArchiveLoader.UpdateArchives(archivesNotVerified);
        }

        /// <summary>
        /// Closes the callout, narrows ArchivePackages to packages with Supported validation as a
        /// materialized list, and passes that list to the loader.
        /// </summary>
        protected override void LoadConfirmationCallout()
        {
            CloseConfirmationCallout();
            this.ArchivePackages = this.ArchivePackages.Where(ap => ap.ArchiveValidationResult.Equals(ArchiveValidationResult.Supported)).ToList();
            this.ArchiveLoader.UpdateArchives(this.ArchivePackages);
        }

        /// <summary>
        /// Closing the callout other than through the ignore or load commands takes no further
        /// action here.
        /// </summary>
        protected override void DirectCalloutClose()
        {
        }
    }
}
