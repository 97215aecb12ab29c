/*
 * Keeps the list of loaded archives in step with the archive loader and drives importing and
 * unloading. An import starts at the open-file dialog and reaches ImportArchivePackages, which
 * awaits the loader while the UI is blocked. Limit flags set by the loader's warnings event decide
 * whether a warning callout comes first. ProcessImportedPackages then either commits the batch or
 * leaves it for the confirmation callout overrides. The inherited ArchivePackages property is the
 * working set shared by these steps and is emptied once a batch is committed or ignored.
 */
namespace Telvimex.LabCore.ArchiveViewer.UI.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Input;

    using Telvimex.LabCore.ArchiveViewer.Contracts;
    using Telvimex.LabCore.ArchiveViewer.Loading;
    using Telvimex.LabCore.ArchiveViewer.UI.Models;
    using Telvimex.LabCore.ArchiveViewer.UI.Resources;
    using Telvimex.LabCore.ArchiveViewer.UI.Services;
    using Telvimex.LabCore.Collections;
    using Telvimex.LabCore.Dispatching;
    using Telvimex.LabCore.Security;
    using Telvimex.LabCore.Tracing;
    using Telvimex.LabCore.UI;
    using Telvimex.LabCore.UI.Controls.CalloutService;
    using Telvimex.LabCore.UI.Services;

    using IConfirmationCalloutStatusManager = Telvimex.LabCore.ArchiveViewer.UI.Models.IConfirmationCalloutStatusManager;

    /// <summary>
    /// ViewModel for the archives list view.
    /// </summary>
    public class ArchivesLoadedListViewModel : ConfirmationCalloutAwareViewModel
    {
        /// <summary>
        /// Each identifier is passed as the first argument to ShowErrorCallout, one per failing
        /// operation: refreshing the list, unloading, and importing.
        /// </summary>
        private const string InvalidLoadedArchivesMessageIdentifier = "urn:telvimex:labcore:archiveviewer:archivesloadedlist:invalidloadedarchives";
        private const string InvalidUnloadArchivesMessageIdentifier = "urn:telvimex:labcore:archiveviewer:archivesloadedlist:invalidunloadarchives";
        private const string InvalidImportArchivesMessageIdentifier = "urn:telvimex:labcore:archiveviewer:archivesloadedlist:invalidimportarchives";

        private readonly IOpenFileService openFileService;
        private readonly IDispatcher dispatcher;
        private readonly Tracing.ITracer tracer;
        private readonly IUIBlockingService uiBlockingService;

        /// <summary>
        /// Created only when the loaded-archive limit was hit. Both close commands read it back, so
        /// it must be assigned before either command runs.
        /// </summary>
        private WarningCalloutViewModel errorCalloutViewModel;

        /// <summary>
        /// These flags are cleared by ResetMaximumConditionals before each load and set only to
        /// true by the warnings handler. After the load they hold whatever warnings arrived since
        /// the reset.
        /// </summary>
        private bool maximumArchivesReached = false;
        private bool maximumLoadedArchivesReached = false;
        private bool maximumStorageLocationsReached = false;

        /// <summary>
        /// Holds the activated item for double-click event calls.
        /// </summary>
        private ArchivePackage activatedItem;

        /// <summary>
        /// Gets or sets all the loaded archives.
        /// </summary>
        /// <value>A set of archives loaded in the application. </value>
        public ObservableCollection<ArchivePackage> LoadedArchivesSet { get; private set; }

        /// <summary>
        /// Gets or sets the currently selected archives.
        /// </summary>
        /// <value> Archives selected in view.</value>
        public IEnumerable<ArchivePackage> SelectedArchives { get; set; }

        /// <summary>
        /// Gets or sets the callback method to be invoked when a list item is selected.
        /// </summary>
        public Action<ArchivePackage> OnArchiveListItemSelected { get; set; }

        /// <summary>
        /// Gets or sets the activated item that the user double-clicked on.
        /// </summary>
        public ArchivePackage ActivatedItem 
        { 
            get { return this.activatedItem; }
            set 
            { 
                // The callback fires on every assignment, even when the same item is set again.
                this.activatedItem = value;
                // OnArchiveListItemSelected must be assigned before this setter runs, because
                // ActivatedItemChangedDelegate calls Invoke on it without a null check.
                this.ActivatedItemChangedDelegate();
            }
        }

        /// <summary>
        /// Gets the Unload archive command.
        /// </summary>
        public ICommand UnloadCommand
        {
            get
            {
                // Each read of the property returns a new command instance wrapping the same
                // delegate.
                return new DelegateCommand(this.UnloadCommandDelegate);
            }
        }

        /// <summary>
        /// Gets the import archive command.
        /// </summary>
        public ICommand ImportArchiveCommand
        {
            get
            {
                return new DelegateCommand(this.ImportArchiveCommandDelegateAsync);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArchivesLoadedListViewModel" /> class. 
        /// </summary>
        public ArchivesLoadedListViewModel(IArchiveLoader archiveLoader, IOpenFileService openFileService, IDispatcher dispatcher, ICalloutService calloutService, Tracing.ITracer tracer, IConfirmationCalloutStatusManager confirmationCalloutStatusManager, IUIBlockingService uiBlockingService)
            : base(calloutService, archiveLoader, confirmationCalloutStatusManager)
        {
            // Only the four services kept by this class are checked here; the loader, callout
            // service and status manager go straight to the base constructor.
            Guard.ArgumentIsNotNull(
                openFileService,
                () => openFileService);

            Guard.ArgumentIsNotNull(
                dispatcher,
                () => dispatcher);

            Guard.ArgumentIsNotNull(
                tracer,
                () => tracer);

            Guard.ArgumentIsNotNull(
                uiBlockingService,
                () => uiBlockingService);

            this.openFileService = openFileService;
            this.dispatcher = dispatcher;
            this.tracer = tracer;
            this.uiBlockingService = uiBlockingService;

            // Both collections start empty, so a refresh or an unload can enumerate them before
            // any archive is loaded or selected.
            this.LoadedArchivesSet = new ObservableCollection<ArchivePackage>();
            this.SelectedArchives = new List<ArchivePackage>();

            // List refreshes are driven by the loader's collection events rather than by the
            // commands alone.
            this.ArchiveLoader.OnArchiveCollectionChanged +=
                this.ArchiveLoader_OnArchiveCollectionChanged;

            this.ArchiveLoader.OnWarningsForArchivesProcessed +=
                this.ArchiveLoader_OnWarningsForArchivesProcessed;
        }

        /// <summary>
        /// Refreshes the archive list.
        /// </summary>
        public void RefreshArchiveListFromLoader()
        {
            // While the confirmation callout is open, ArchivePackages holds the pending batch that
            // the callout overrides read. Refreshing then would overwrite that batch with the
            // loader's list, so the refresh is skipped.
            if (!this.ConfirmationCalloutStatusManager.IsConfirmationCalloutShown)
            {
                try
                {
                    // The list is cleared before the fetch, so if GetLoadedArchives throws, the
                    // list stays empty and the error callout is shown.
                    this.LoadedArchivesSet.Clear();
                    this.ArchivePackages = this.ArchiveLoader.GetLoadedArchives();
                    if (this.ArchivePackages.Any())
                    {
                        this.LoadedArchivesSet.AddRange(this.ArchivePackages);
                    }
                }
                catch (Exception e)
                {
                    this.tracer.Exception(e, ErrorMessages.LoadArchivesCommandErrorLoadArchives);

                    this.CalloutService.ShowErrorCallout(
                        InvalidLoadedArchivesMessageIdentifier,
                        ErrorMessages.LoadArchivesCommandErrorTitle,
                        ErrorMessages.LoadArchivesCommandErrorLoadArchives);
                }
            }
        }

        /// <summary>
        /// Unloads selected archives.
        /// </summary>
        private void UnloadCommandDelegate()
        {
            // An empty selection makes the command do nothing.
            if (this.SelectedArchives.Any())
            {
                try
                {
                    // The loader unloads first, so if it throws, LoadedArchivesSet is left
                    // unchanged.
                    this.ArchiveLoader.UnloadArchives(this.SelectedArchives);

                    // Walks backwards so RemoveAt does not shift indices still to be visited, and
                    // stops the inner loop after a match. For example, loaded [A,B,C] with
                    // selected [C,A] removes C at index 2, skips B, then removes A at index 0,
                    // leaving [B].
                    for (int index = this.LoadedArchivesSet.Count() - 1; index >= 0; index--)
                    {
                        for (int selectedArchive = this.SelectedArchives.Count() - 1; selectedArchive >= 0; --selectedArchive)
                        {
                            if (this.SelectedArchives.ElementAt(selectedArchive).Equals(this.LoadedArchivesSet.ElementAt(index)))
                            {
                                this.LoadedArchivesSet.RemoveAt(index);

                                break;
                            }
                        }
                    }
                }
                catch (Exception argExc)
                {
                    this.tracer.Exception(argExc, ErrorMessages.LoadArchivesCommandErrorUnloadArchives);

                    this.CalloutService.ShowErrorCallout(
                        InvalidUnloadArchivesMessageIdentifier,
                        ErrorMessages.LoadArchivesCommandErrorTitle,
                        ErrorMessages.LoadArchivesCommandErrorUnloadArchives);
                }
            }
        }

        /// <summary>
        /// Imports new archives.
        /// </summary>
        private void ImportArchiveCommandDelegateAsync()
        {
            // Paths that match an already loaded archive are dropped, so an import of only such
            // files starts no load.
            string[] selectedArchives = this.ShowOpenFileDialog().Where(app => !this.CheckArchivePackageIsLoaded(app)).ToArray();

            if (selectedArchives.Any())
            {
                this.ImportArchivePackages(selectedArchives);
            }
        }

        /// <summary>
        /// As an async void method, it lets the command return at the first await. Load failures
        /// surface only through the catch below.
        /// </summary>
        private async void ImportArchivePackages(string[] archivePackagePaths)
        {
            // The UI stays blocked until the using block exits, which happens after the await and
            // after either the warning callout or ProcessImportedPackages has been started.
            using (this.uiBlockingService.BlockUIWithIndicator())
            {
                try
                {
                    // The flags are reset so that warnings from an earlier import cannot raise the
                    // limit callout for this one.
                    this.ResetMaximumConditionals();

                    // ToList fixes the result once, so the later All, Where and Concat calls do
                    // not re-enumerate the loader's sequence.
                    this.ArchivePackages = (await this.ArchiveLoader.LoadArchivesAsync(archivePackagePaths)).ToList();

                    // Only the loaded-archive limit opens the warning; the other two flags just
                    // add lines to its text. The first command closes the callout and goes on with
                    // processing, while the second only closes it.
                    if (this.maximumLoadedArchivesReached)
                    {
                        this.errorCalloutViewModel = new WarningCalloutViewModel(
                            this.CalloutService,
                            new DelegateCommand(this.CloseErrorCallout),
                            new DelegateCommand(this.CloseErrorCalloutWithoutConfirm),
                            this.GetErrorCalloutString());

                        this.errorCalloutViewModel.ShowErrorCallout();
                    }
                    else
                    {
                        this.ProcessImportedPackages();
                    }
                }
                catch (Exception e)
                {
                    this.HandleImportException(e);
                }
            }
        }

        /// <summary>
        /// Runs either straight after the load or from CloseErrorCallout. It has its own catch
        /// because the second path lies outside ImportArchivePackages' try.
        /// </summary>
        private void ProcessImportedPackages()
        {
            try
            {
                // The batch is committed directly only when every package loaded as Supported and
                // verified as Success. All returns true for an empty batch, so an empty result
                // also takes this path.
                if (this.ArchivePackages.All(ap => ap.ArchiveValidationResult == ArchiveValidationResult.Supported) && this.ArchivePackages.All(ap => ap.ArchiveVerificationResult == VerifyResult.Success))
                {
                    this.MergeArchivesToLoadToArchivePackage();
                    this.RefreshArchiveListFromLoader();
                    this.ArchiveLoader.UpdateArchives(new List<ArchivePackage>(this.ArchivePackages));

                    // Emptying the working set keeps this committed batch out of the next import
                    // or callout.
                    this.ArchivePackages = Enumerable.Empty<ArchivePackage>();

                    return;
                }

                // Any other outcome leaves the batch in ArchivePackages for the confirmation
                // callout overrides below.
                this.ShowConfirmationCallout();
            }
            catch (Exception e)
            {
                this.HandleImportException(e);
            }
        }

        private void HandleImportException(Exception e)
        {
            this.tracer.Exception(e, ErrorMessages.LoadArchivesCommandErrorImportArchive);

            this.CalloutService.ShowErrorCallout(
                InvalidImportArchivesMessageIdentifier,
                ErrorMessages.LoadArchivesCommandErrorTitle,
                ErrorMessages.LoadArchivesCommandErrorImportArchive);
        }

        /// <summary>
        /// Builds each loaded archive's file path and compares it to the chosen path with ==, so
        /// the match is ordinal and case-sensitive. For example, folder C:\Archives and name Run1
        /// give C:\Archives\Run1.archive; a path differing only in letter case counts as not
        /// loaded.
        /// </summary>
        private bool CheckArchivePackageIsLoaded(string archivePackagePath)
        {
            foreach (ArchivePackage ap in this.LoadedArchivesSet)
            {
                if (Path.Combine(ap.LocationFolder, ap.Metadata.ArchiveName + ".archive") == archivePackagePath)
                {
                    return true;
                }
            }

            return false;
        }

        private IEnumerable<string> ShowOpenFileDialog()
        {
            // The filter uses the dialog's "description|pattern" form and shows only .archive
            // files.
            var dialog = this.openFileService.CreateOpenFileDialog("Archive packages (*.archive)|*.archive");
            bool? dialogResult = this.openFileService.ShowDialog(dialog);

            // The empty default means a cancelled or closed dialog (false or null) yields no
            // paths.
            IEnumerable<string> selectedArchives = new List<string>();

            if (dialogResult == true)
            {
                selectedArchives = this.openFileService.GetFiles(dialog);
            }

            return selectedArchives;
        }

        /// <summary>
        /// Handles the OnSelectedArchiveItemChanged event call.
        /// </summary>
        private void ActivatedItemChangedDelegate()
        {
            this.OnArchiveListItemSelected.Invoke(this.ActivatedItem);
        }      

        /// <summary>
        /// Handles the OnArchiveCollectionChanged event call.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="archiveCollectionChanged">The <see cref="ArchiveCollectionChangedEventArgs" /> instance containing the event data.</param>
        private void ArchiveLoader_OnArchiveCollectionChanged(object sender, ArchiveCollectionChangedEventArgs archiveCollectionChanged)
        {
            // The refresh is queued on the dispatcher instead of running inside the loader's
            // event; BeginInvoke returns without waiting for it.
            this.dispatcher.BeginInvoke(this.RefreshArchiveListFromLoader);
        }

        /// <summary>
        /// Only sets flags and never clears them; clearing is left to ResetMaximumConditionals.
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
        /// The continue path closes the warning and then processes the batch as if no limit had
        /// been hit.
        /// </summary>
        private void CloseErrorCallout()
        {
            this.errorCalloutViewModel.Callout.Close();
            this.ProcessImportedPackages();
        }

        private void CloseErrorCalloutWithoutConfirm()
        {
            this.errorCalloutViewModel.Callout.Close();
        }

        /// <summary>
        /// Message lines appear in a fixed order: loaded archives, then archives, then storage
        /// locations, and each line ends with a newline, the last included. For example, loaded and
        /// storage flags give those two messages, each followed by "\n".
        /// </summary>
        private string GetErrorCalloutString()
        {
            string errorString = string.Empty;

            if (this.maximumLoadedArchivesReached)
            {
                errorString += InformationCallouts.WarningCalloutMessageMaximumLoadedArchivesReached + "\n";
            }

            if (this.maximumArchivesReached)
            {
                errorString += InformationCallouts.WarningCalloutMessageMaximumArchivesReached + "\n";
            }

            if (this.maximumStorageLocationsReached)
            {
                errorString += InformationCallouts.WarningCalloutMessageMaximumStorageLocationsReached + "\n";
            }

            return errorString;
        }

        private void ResetMaximumConditionals()
        {
            this.maximumLoadedArchivesReached = false;
            this.maximumArchivesReached = false;
            this.maximumStorageLocationsReached = false;
        }

        protected override void IgnoreConfirmationCallout()
        {
            this.CloseConfirmationCallout();

            // Where captures the sequence ArchivePackages holds right now, so the merge on the
            // next step does not widen this set to LoadedArchivesSet. The filter still runs lazily
            // when UnloadArchives enumerates it.
            IEnumerable<ArchivePackage> archivesToUnload = this.ArchivePackages.Where(ap => !ap.ArchiveVerificationResult.Equals(VerifyResult.Success));

            this.MergeArchivesToLoadToArchivePackage();

            this.ArchiveLoader.UnloadArchives(archivesToUnload);

            this.ArchivePackages = Enumerable.Empty<ArchivePackage>();
        }

        protected override void LoadConfirmationCallout()
        {
            this.CloseConfirmationCallout();

            // The filter keeps packages by loading result only, so a Supported package whose
            // signature is Invalid or NotSigned is still loaded. For example, [A
            // Supported/NotSigned, B InvalidParts] keeps only A.
            this.ArchivePackages =
                this.ArchivePackages.Where(ap => ap.ArchiveValidationResult.Equals(ArchiveValidationResult.Supported))
                .ToList();

            this.MergeArchivesToLoadToArchivePackage();

            // UpdateArchives receives the kept packages followed by everything in
            // LoadedArchivesSet.
            this.ArchiveLoader.UpdateArchives(this.ArchivePackages);

            this.ArchivePackages = Enumerable.Empty<ArchivePackage>();
        }

        private void MergeArchivesToLoadToArchivePackage()
        {
            // Concat is deferred, so LoadedArchivesSet is read when the result is enumerated, not
            // when this method runs.
            this.ArchivePackages = this.ArchivePackages.Concat(this.LoadedArchivesSet);
        }

        protected override void DirectCalloutClose()
        {
            // Closing the callout directly unloads the whole pending batch, whatever each
            // package's results were.
            this.ArchiveLoader.UnloadArchives(this.ArchivePackages);
        }
    }
}
