/*
 * Fills an overview grid with entities from the currently loaded archives and exports them to
 * report files. On navigation, InitializeProperties reads the data processor's characteristics,
 * page size and search criteria, then RefreshData asks the processor for entity indexes over the
 * loaded archives and builds Items, the paged view, the count texts and the filter metadata. A
 * change to the loader's archive collection reruns RefreshData with the event's filter. A filter
 * applied in the view comes back through LoadDataDelegate and reuses the cached loadedArchives.
 * The print commands open a save dialog through the wrapper, and its OnSaveFile event exports
 * either the checked rows or all loaded archives on a background task while the UI is blocked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.Contracts.Configuration;
using Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor;
using Telvimex.LabCore.ArchiveViewer.Contracts.Filter;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Converters;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Resources;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Wrappers;
using Telvimex.LabCore.ArchiveViewer.Loading;
using Telvimex.LabCore.ArchiveViewer.Reporting;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.Filter;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Controls.Controls;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.ViewModels;
using Telvimex.LabCore.UI.Services;

namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.UI
{
    /// <summary>
    /// dataProcessorCharacteristics stays null until OnNavigatedTo has run InitializeProperties, so
    /// IsNotUserMessage, HiddenColumnNames, the drilldown and SaveFile all depend on navigation
    /// having happened first.
    /// </summary>
    public class GenericOverviewViewModel : ViewModelBase
    {
        /// <summary>
        /// Callout identifiers, one for each failure path (refresh, filter load, save); each is
        /// passed to ShowErrorCallout together with the matching error message.
        /// </summary>
        private const string InvalidRefreshDataMessageIdentifier =
            "urn:telvimex:labcore:archiveviewer:genericoverview:invalidrefreshdata";

        private const string InvalidLoadDataMessageIdentifier =
            "urn:telvimex:labcore:archiveviewer:genericoverview:invalidloaddata";

        private const string InvalidSaveFileSubscriptionMessageIdentifier =
            "urn:telvimex:labcore:archiveviewer:genericoverview:invalidsavefilesubscription";

        private const string ViewIdName = "GenericOverviewView";
        private readonly IArchiveDataProcessor archiveDataProcessor;
        private readonly IArchiveLoader archiveLoader;
        private readonly ArchiveViewerSection section;
        private readonly ISaveFileWrapper saveFileWrapper;
        private readonly ICalloutService calloutService;
        private readonly ITracer tracer;
        private readonly IUIBlockingService uiBlockingService;
        private readonly IArchiveViewerSettingsProvider settingsProvider;
        /// <summary>
        /// Copied from ViewPageSize during InitializeProperties and compared with the total entity
        /// count to build LimitationMessage; it is zero before navigation.
        /// </summary>
        private int quantityLimitation;
        /// <summary>
        /// Backing table that each refresh or load replaces; SaveFile clones its schema to build
        /// the table of checked rows.
        /// </summary>
        private DataTable items;
        private FilterMetadata filterMetadata;
        private PagedCollectionView itemsPagedCollectionView;
        private string limitationMessage;
        private string itemCountText;
        private string title;
        private string filterViewId;
        private bool showFilteredByQuickSearchNotice;
        private ArchiveIndex selectedArchiveIndex;
        /// <summary>
        /// Written by the property setter and by the drilldown, but the property getter reads
        /// dataProcessorCharacteristics instead; this field is only read when the drilldown
        /// parameter is created.
        /// </summary>
        private string dataProcessorCharacteristicsName;
        /// <summary>
        /// Snapshot taken in RefreshData; LoadData does nothing while it is null, and SaveFile
        /// skips the full export in that case.
        /// </summary>
        private IEnumerable<ArchivePackage> loadedArchives;
        private DataProcessorCharacteristics dataProcessorCharacteristics;
        /// <summary>
        /// Set by the two print commands before the dialog opens, then read later in SaveFile once
        /// the wrapper raises OnSaveFile.
        /// </summary>
        private bool isCombinedReport;
        private object activatedItem;

        public GenericOverviewViewModel(IArchiveDataProcessor archiveDataProcessor, IArchiveLoader archiveLoader,
            ArchiveViewerSection section, ISaveFileWrapper saveFileWrapper, ICalloutService calloutService,
            ITracer tracer,
            IUIBlockingService uiBlockingService, IArchiveViewerSettingsProvider settingsProvider)
        {
            Guard.ArgumentIsNotNull(archiveDataProcessor, () => archiveDataProcessor);
            Guard.ArgumentIsNotNull(archiveLoader, () => archiveLoader);
            Guard.ArgumentIsNotNull(section, () => section);
            Guard.ArgumentIsNotNull(saveFileWrapper, () => saveFileWrapper);
            Guard.ArgumentIsNotNull(calloutService, () => calloutService);
            Guard.ArgumentIsNotNull(tracer, () => tracer);
            Guard.ArgumentIsNotNull(uiBlockingService, () => uiBlockingService);
            Guard.ArgumentIsNotNull(settingsProvider, () => settingsProvider);

            // Starts as an empty list so that SaveFile and CheckIfAnyEntityIsChecked can call
            // Any() before the view assigns any checked rows.
            CheckedEntities = new List<DataRowView>();

            this.archiveDataProcessor = archiveDataProcessor;
            this.archiveLoader = archiveLoader;
            this.section = section;
            this.saveFileWrapper = saveFileWrapper;
            this.calloutService = calloutService;
            this.tracer = tracer;
            this.uiBlockingService = uiBlockingService;
            this.settingsProvider = settingsProvider;

            showFilteredByQuickSearchNotice = false;

            // The loader event reloads the grid with the new filter, and the save wrapper event
            // starts the export; both handlers stay attached for the life of this instance.
            archiveLoader.OnArchiveCollectionChanged += ArchiveLoader_OnArchiveCollectionChanged;
            this.saveFileWrapper.OnSaveFile += OnSaveFileRequest;
        }

        /// <summary>
        ///     Gets the view id
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1721:PropertyNamesShouldNotMatchGetMethods",
            Justification = "Because this ViewId only Getter"), SuppressMessage("Microsoft.Usage",
            "CA2214:DoNotCallOverridableMethodsInConstructors", Justification =
                "Because is really required by a WPF control need to have a ViewId")]
        public static string ViewId
        {
            get { return ViewIdName; }
        }

        /// <summary>
        ///     Gets and sets the Items
        /// </summary>
        public DataTable Items
        {
            get { return items; }
            set
            {
                items = value;
                // Raises the change notification for ItemsPagedCollectionView, not for Items; both
                // callers then rebuild the paged view, whose setter raises the same notification
                // for the new view.
                OnPropertyChanged(() => ItemsPagedCollectionView);
            }
        }

        /// <summary>
        ///     Gets or sets the recently done tooltip message .
        /// </summary>
        public string ToDateText { get; set; }

        /// <summary>
        ///     Gets the limitation message.
        /// </summary>
        public string LimitationMessage
        {
            get { return limitationMessage; }
            private set
            {
                limitationMessage = value;
                OnPropertyChanged(() => LimitationMessage);
            }
        }

        /// <summary>
        ///     Gets and sets the number of instances displayed.
        /// </summary>
        public string ItemCountText
        {
            get { return itemCountText; }

            set
            {
                itemCountText = value;
                OnPropertyChanged(() => ItemCountText);
            }
        }

        /// <summary>
        ///     Gets and sets the title of overviews
        /// </summary>
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                OnPropertyChanged(() => Title);
            }
        }

        /// <summary>
        ///     Gets and sets if the title should show the quick search message.
        /// </summary>
        public bool ShowFilteredByQuickSearchNotice
        {
            get { return showFilteredByQuickSearchNotice; }
            set
            {
                showFilteredByQuickSearchNotice = value;
                OnPropertyChanged(() => ShowFilteredByQuickSearchNotice);
            }
        }

        /// <summary>
        ///     Gets and sets the Items
        /// </summary>
        public PagedCollectionView ItemsPagedCollectionView
        {
            get { return itemsPagedCollectionView; }
            set
            {
                itemsPagedCollectionView = value;
                OnPropertyChanged(() => ItemsPagedCollectionView);
            }
        }

        /// <summary>
        ///     Gets and sets FilterMetadata
        /// </summary>
        public FilterMetadata FilterMetadata
        {
            get { return filterMetadata; }
            private set
            {
                filterMetadata = value;
                OnPropertyChanged(() => FilterMetadata);
            }
        }

        public ArchiveViewerFilter Filter { get; set; }

        /// <summary>
        /// Gives the view a GetData delegate bound to LoadData, so a filter applied in the view
        /// calls back here with its FilterCriteria.
        /// </summary>
        public GetData LoadDataDelegate
        {
            get { return LoadData; }
        }

        public bool IsNotUserMessage
        {
            // Reads dataProcessorCharacteristics, so it needs InitializeProperties to have run
            // first.
            get { return dataProcessorCharacteristics.Name != "UserMessage"; }
        }

        [Channel("SelectedArchiveIndex")]
        public ArchiveIndex SelectedArchiveIndex
        {
            get { return selectedArchiveIndex; }
            set
            {
                selectedArchiveIndex = value;
                // Passes every value, null included, to TryWriteChildChannel under the same name
                // as the Channel attribute.
                TryWriteChildChannel(selectedArchiveIndex, "SelectedArchiveIndex");
            }
        }

        public string DataProcessorCharacteristicsName
        {
            get { return dataProcessorCharacteristics == null ? null : dataProcessorCharacteristics.Name; }
            set { dataProcessorCharacteristicsName = value; }
        }

        public ICommand GridDrilldown
        {
            // Each read creates a new command; executing it maps the grid item to an archive
            // index.
            get { return new DelegateCommand<object>(selectedItem => GetSelectedElementFromTheTable(selectedItem)); }
        }

        public IEnumerable<string> HiddenColumnNames
        {
            get { return ColumnManager.GetHideColumnNames(dataProcessorCharacteristics); }
        }

        public ICommand PrintOverviewReportCommand
        {
            get { return new DelegateCommand<object>(print => PrintOverViewReport()); }
        }

        public ICommand PrintOverviewDetailReportCommand
        {
            get { return new DelegateCommand<object>(print => PrintOverViewDetailReport()); }
        }

        public object ActivatedItem
        {
            get { return activatedItem; }
            set
            {
                activatedItem = value;
                // Runs the drilldown synchronously, so SelectedArchiveIndex follows the activated
                // row, and a null item clears it.
                ActivatedItemChangedDelegate();
            }
        }

        public ICommand SelectedItemsChanged
        {
            // The command parameter is ignored; the command only clears the selection when no rows
            // are checked.
            get { return new DelegateCommand<object>(CheckedEntity => CheckIfAnyEntityIsChecked()); }
        }

        public string FilterViewId
        {
            get { return filterViewId; }
            set
            {
                filterViewId = value;
                OnPropertyChanged(() => FilterViewId);
            }
        }

        public IEnumerable<object> CheckedEntities { get; set; }

        /// <summary>
        ///     Executed when the view gets navigated
        /// </summary>
        public override void OnNavigatedTo()
        {
            base.OnNavigatedTo();

            // Runs on every navigation, so the characteristics and search criteria are read again
            // and the grid is reloaded each time.
            InitializeProperties();
        }

        private void ActivatedItemChangedDelegate()
        {
            GridDrilldown.Execute(ActivatedItem);
        }

        private void InitializeProperties()
        {
            dataProcessorCharacteristics = archiveDataProcessor.GetCharacteristics();
            // Writes the backing field directly, so no Title change notification is raised here;
            // for example, DisplayName "Samples" gives "Samples: ".
            title = dataProcessorCharacteristics.DisplayName + ": ";
            quantityLimitation = dataProcessorCharacteristics.ViewPageSize;
            Filter = archiveLoader.GetSearchCriteria();
            RefreshData(Filter);
        }

        /// <summary>
        ///     Loads all the archives, store the column information needed to generate the F&Q and fill the grid.
        /// </summary>
        private void RefreshData(ArchiveViewerFilter filter)
        {
            try
            {
                // A null filter is replaced by one with empty criteria, so the processor always
                // receives a filter object.
                if (filter == null)
                {
                    filter = new ArchiveViewerFilter(new FilterCriteria());
                }

                // The archive list is cached here for later filter loads and exports, even if the
                // processor call below throws.
                loadedArchives = archiveLoader.GetLoadedArchives();

                var overviewInfo = archiveDataProcessor.GetEntityIndexes(loadedArchives, filter);

                // The order matters: the count texts are set first, then assigning Items notifies
                // bindings, then the paged view is built from Items.DefaultView, and finally the
                // filter metadata is regenerated from the returned columns.
                items = overviewInfo.Entities;
                CheckForEntriesQuantityLimitation(overviewInfo.NumberOfEntities);

                Items = items;

                PreparePagedCollectionView();
                GenerateMetadata(overviewInfo.ColumnInformationForFilterMetadata);
            }
            catch (Exception exception)
            {
                // Any failure is traced and shown as a callout; assignments made before the
                // failure remain in place.
                tracer.Exception(exception, ErrorMessages.GenericOverviewInvalidRefreshData);
                calloutService.ShowErrorCallout(InvalidRefreshDataMessageIdentifier,
                    ErrorMessages.GenericOverviewErrorTitle, ErrorMessages.GenericOverviewInvalidRefreshData);
            }
        }

        /// <summary>
        ///     Update the current Filter and refresh all the archives
        /// </summary>
        private void ArchiveLoader_OnArchiveCollectionChanged(object sender, ArchiveCollectionChangedEventArgs e)
        {
            // Adopts the event's filter and resets FilterViewId to null before reloading.
            Filter = e.SearchInformation.Filter;

            FilterViewId = null;

            RefreshData(Filter);

            // The notice shows only when at least one archive is loaded and the filter has a
            // search filter; a search filter with zero archives gives false. The loader is queried
            // again here rather than reading the cached list.
            ShowFilteredByQuickSearchNotice = archiveLoader.GetLoadedArchives().Any() &&
                                              e.SearchInformation.Filter.HasSearchFilter;

            // Clears the selection after the reload, because the previous rows were replaced.
            SelectedArchiveIndex = null;
        }

        private void PreparePagedCollectionView()
        {
            // Wraps the default view of the current table; a null Items throws here, which both
            // callers catch.
            ItemsPagedCollectionView = new PagedCollectionView(Items.DefaultView);

            // Adds one grouping level for each group in the filter criteria, in collection order
            // and keyed by the field's display text; two groups give two nested levels.
            if ((Filter != null) && (Filter.FilterCriteria != null) && (Filter.FilterCriteria.GroupCollection != null))
            {
                foreach (var group in Filter.FilterCriteria.GroupCollection)
                {
                    ItemsPagedCollectionView.GroupDescriptions.Add(
                        new PropertyGroupDescription(group.FieldMetadata.DisplayText));
                }
            }
        }

        /// <summary>
        ///     Creates the filter and send it to the dataProcessor to refresh the entities
        /// </summary>
        /// <param name="filterCriteria">The criteria of the filter.</param>
        private void LoadData(FilterCriteria filterCriteria)
        {
            // Ignored before the first RefreshData, or when the view passes null criteria.
            if ((loadedArchives != null) && (filterCriteria != null))
            {
                try
                {
                    var viewerFilter = new ArchiveViewerFilter(filterCriteria);

                    // Filter is replaced before the query, so SaveFile uses these criteria even if
                    // the query below fails.
                    Filter = viewerFilter;

                    var overviewInfo = archiveDataProcessor.GetEntityIndexes(loadedArchives, viewerFilter);

                    items = overviewInfo.Entities;
                    CheckForEntriesQuantityLimitation(overviewInfo.NumberOfEntities);

                    Items = items;

                    PreparePagedCollectionView();
                    // Unlike RefreshData, this path keeps the filter metadata from the last
                    // refresh and only clears the quick-search notice.
                    ShowFilteredByQuickSearchNotice = false;
                }
                catch (Exception exception)
                {
                    tracer.Exception(exception, ErrorMessages.GenericOverviewInvalidLoadData);
                    calloutService.ShowErrorCallout(InvalidLoadDataMessageIdentifier,
                        ErrorMessages.GenericOverviewErrorTitle, ErrorMessages.GenericOverviewInvalidLoadData);
                }
            }
        }

        /// <summary>
        ///     Fills the filterColumnPickerControl with the dataColumnInformationsForFilterMetadata
        /// </summary>
        private void GenerateMetadata(IEnumerable<ColumnInformation> dataColumnInformationsForFilterMetadata)
        {
            // The local variable shadows the field; assigning the property at the end publishes
            // the finished set in one notification.
            FilterMetadata filterMetadata = new FilterMetadata();

            foreach (ColumnInformation columnInformation in dataColumnInformationsForFilterMetadata)
            {
                // Adds one field entry per column, built from the column's type, index name and
                // display name.
                filterMetadata.FieldMetadata.Add(new FieldMetadata(
                    new FieldDescription(dataProcessorCharacteristics.EntityType.GetType(),
                        columnInformation.GetColumnType(), columnInformation.IndexName,
                        columnInformation.DisplayName)));
            }

            FilterMetadata = filterMetadata;
        }

        /// <summary>
        ///     Check if the number of entries exceeds the limitation and show a message
        /// </summary>
        /// <param name="numberOfEntities">Number of entities.</param>
        private void CheckForEntriesQuantityLimitation(int numberOfEntities)
        {
            // The comparison is strict: with a page size of 500, 1200 entities format the message
            // with 500 and 1200, while exactly 500 give an empty message.
            LimitationMessage = numberOfEntities > quantityLimitation
                ? string.Format(CultureInfo.CurrentCulture, Labels.OnlyMaximumNumberOfRecordsLoaded, quantityLimitation,
                    numberOfEntities)
                : string.Empty;

            // Shows the total entity count as reported by the processor, for example "1200", not
            // the number of rows displayed.
            ItemCountText = numberOfEntities.ToString(CultureInfo.InvariantCulture);
        }

        private void GetSelectedElementFromTheTable(object selectedItem)
        {
            if (selectedItem == null)
            {
                SelectedArchiveIndex = null;
                return;
            }

            // Casts the grid item to DataRowView and finds its row's position; Items and items
            // refer to the same table, so the index is valid for both lookups.
            var selectedItemIndex = Items.Rows.IndexOf(((DataRowView) selectedItem).Row);

            DataRow selectedRow = items.Rows[selectedItemIndex];

            // The row is converted to an archive index and published through the channel setter.
            SelectedArchiveIndex = ArchiveIndexConverter.Convert(selectedRow);

            DataProcessorCharacteristicsName = dataProcessorCharacteristics.Name;

            // Creates the two drilldown parameters from the selected index and the characteristics
            // name; their results are not stored here.
            Parameter.Create("SelectedArchiveIndexValue", SelectedArchiveIndex);
            Parameter.Create("DataProcessorCharacteristicsNameValue", dataProcessorCharacteristicsName);
        }

        private string GenerateReportOutputPath()
        {
            return section.Reports.OutputPath;
        }

        private void PrintOverViewReport()
        {
            // The two print commands differ only in this flag; the same save dialog follows.
            isCombinedReport = false;
            CreateFileDialog();
        }

        private void PrintOverViewDetailReport()
        {
            isCombinedReport = true;
            CreateFileDialog();
        }

        private void CreateFileDialog()
        {
            // The settings file is checked before the dialog opens and checked again when the save
            // request arrives.
            if (settingsProvider.IsCorrectSettingsFile())
            {
                saveFileWrapper.CreateFileDialog(GenerateReportOutputPath());
            }
            else
            {
                ShowReportExportingErrorCallout();
            }
        }

        private void ShowReportExportingErrorCallout()
        {
            // Unlike the other callouts, this one passes an empty identifier.
            calloutService.ShowErrorCallout(string.Empty, ErrorMessages.ErrorSettingConfigurationTitle,
                ErrorMessages.InvalidArchiveViewerConfigurationFile);
        }

        private void SaveFile(string fileName)
        {
            // When rows are checked, only they are exported: the schema of items is cloned, each
            // checked row is imported, and the text of the filter operations is passed along.
            if (CheckedEntities.Any())
            {
                DataTable checkedItemsDataTable = items.Clone();
                foreach (DataRowView checkedEntity in CheckedEntities)
                {
                    checkedItemsDataTable.ImportRow(checkedEntity.Row);
                }

                // Relies on Filter and its FilterCriteria being set by an earlier refresh or load.
                var filterOperations = Filter.FilterCriteria.GetFilterOperationsTextList();

                archiveDataProcessor.ExportEntities(checkedItemsDataTable, fileName, isCombinedReport,
                    filterOperations);
            }
            else
            {
                if (loadedArchives != null)
                {
                    // With nothing checked, all entities of the loaded archives are exported using
                    // the report page orientation taken from the characteristics.
                    archiveDataProcessor.ExportAllEntities(loadedArchives, fileName, isCombinedReport,
                        dataProcessorCharacteristics.OverviewReportPageOrientation);
                }
            }
        }

        /// <summary>
        /// The blocking scope spans the awaited Task.Run, so the UI stays blocked until the export
        /// ends. An exception from SaveFile on the pool thread surfaces at the await and is caught
        /// below, so this async void handler does not let it escape.
        /// </summary>
        private async void OnSaveFileRequest(object sender, FileDataEventArgs fileDataEventArgs)
        {
            using (uiBlockingService.BlockUIWithIndicator())
            {
                try
                {
                    if (settingsProvider.IsCorrectSettingsFile())
                    {
                        // SaveFile reads items, CheckedEntities and Filter from the pool thread
                        // while the UI is blocked.
                        await Task.Run(() => SaveFile(fileDataEventArgs.FilePath));
                    }
                    else
                    {
                        ShowReportExportingErrorCallout();
                    }
                }
                catch (Exception exception)
                {
                    tracer.Exception(exception, ErrorMessages.GenericOverviewInvalidSaveFileSubscription);
                    calloutService.ShowErrorCallout(InvalidSaveFileSubscriptionMessageIdentifier,
                        ErrorMessages.GenericOverviewErrorTitle,
                        ErrorMessages.GenericOverviewInvalidSaveFileSubscription);
                }
            }
        }

        /// <summary>
        /// Only clears the selection; checking a row does not set one.
        /// </summary>
        private void CheckIfAnyEntityIsChecked()
        {
            if (!CheckedEntities.Any())
            {
                SelectedArchiveIndex = null;
            }
        }
    }
}
