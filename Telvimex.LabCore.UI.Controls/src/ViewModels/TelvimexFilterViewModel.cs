/*
 * Drives a WPF filter panel: the user builds filter rows that are ANDed together, adds grouping
 * and sorting rows, picks or saves named filter views, and chooses which data grid columns show.
 * Three synchronizers mirror the row view models into the filterOperations, groupCollection and
 * sortCollection DTO lists, and edits select the Custom view entry. Initialize reads
 * ViewIdentifier and may call GetDataDelegate, so both should be set first; it resets the rows and
 * starts an asynchronous load whose callback picks the starting view. Selecting a view rebuilds
 * the rows from its stored criteria and requests data; saving and deleting go through filterStore.
 */
namespace Telvimex.LabCore.UI.Controls.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Telvimex.LabCore.ComponentModel;
    using Telvimex.LabCore.Filter;
    using Telvimex.LabCore.UI.Controls.CalloutService;
    using Telvimex.LabCore.UI.Controls.Controls;
    using Telvimex.LabCore.UI.Controls.Tools;
    using Telvimex.LabCore.Collections;
    using Telvimex.LabCore.Activities;

    /// <summary>
    /// Derives from ObservableObject, whose lambda-based OnPropertyChanged raises every change
    /// notification here. Many properties, such as SaveButtonEnabled, DeleteButtonEnabled and
    /// IsDeleteButtonRestricted, are computed rather than stored, so each code path that changes
    /// their inputs raises their notifications by hand; a new path that changes the selection or
    /// the view type has to do the same.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed. Suppression is OK here."),
    SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Reviewed. Suppression is OK here."),
    SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1649:SA1649-FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Reviewed. Suppression is OK here.")]
    public class TelvimexFilterViewModel : ObservableObject
    {
        /// <summary>
        /// Header value that marks a checkbox selection column. ColumnConfigText returns null for
        /// it, so that column is never configurable, and OrderColumns starts numbering at 1 when it
        /// is the first column so it stays in front.
        /// </summary>
        private const string CheckBoxHeaderName = "CheckboxHeader";

        /// <summary>
        /// Used for the error callouts and for hosting the column configuration view model as a
        /// modal callout.
        /// </summary>
        private readonly ICalloutService calloutService;
        private readonly IFilterStore filterStore;
        /// <summary>
        /// Called each time the configure-columns command runs, so every callout gets a fresh
        /// configuration view model.
        /// </summary>
        private readonly Func<TelvimexFilterConfigureColumnsViewModel> configureColumnViewModelFactory;
        /// <summary>
        /// Decides whether Global views may be changed; read by ViewModificationAllowed, the
        /// StoredFilterCriteria snapshot and IsGlobalCheckBoxVisible.
        /// </summary>
        private readonly IFilterAuthorizer filterAuthorizer;
        /// <summary>
        /// Maps each combo box entry to its stored criteria, and its keys are what FilterViewList
        /// exposes. The All entry maps to null, meaning no criteria; the Custom entry also maps to
        /// null and is present only while the user has unsaved edits.
        /// </summary>
        private readonly Dictionary<TelvimexComboBoxGroupItem, StoredFilterCriteria> filterDictionary = new Dictionary<TelvimexComboBoxGroupItem, StoredFilterCriteria>();
        /// <summary>
        /// Filter rows shown in the panel, each wired by CreateFilterItemViewModel to this class.
        /// ExecuteRemoveFilterCommand adds an empty row back when the last one is removed, so
        /// removing never leaves the panel without a row.
        /// </summary>
        private readonly ObservableCollection<TelvimexFilterItemViewModel> filterItems = new ObservableCollection<TelvimexFilterItemViewModel>();
        private readonly ObservableCollection<TelvimexFilterItemGroupViewModel> filterItemsGroup = new ObservableCollection<TelvimexFilterItemGroupViewModel>();
        private readonly ObservableCollection<TelvimexFilterItemSortViewModel> filterItemsSort = new ObservableCollection<TelvimexFilterItemSortViewModel>();
        /// <summary>
        /// The three field subsets below hold the metadata fields whose Filter, Group or Sort flag
        /// is set. FieldMetadataCollectionChanged keeps them current, and each row view model is
        /// given the matching subset as its field choices when it is created.
        /// </summary>
        private readonly ObservableCollection<FieldMetadata> filterMetadataFields = new ObservableCollection<FieldMetadata>();
        private readonly ObservableCollection<FieldMetadata> groupMetadataFields = new ObservableCollection<FieldMetadata>();
        private readonly ObservableCollection<FieldMetadata> sortMetadataFields = new ObservableCollection<FieldMetadata>();
        /// <summary>
        /// Built-in entry meaning no stored criteria. It is the initial selection, and Initialize
        /// adds it to filterDictionary with a null value so selecting it loads empty rows.
        /// </summary>
        private readonly TelvimexComboBoxGroupItem allFilterView = new TelvimexComboBoxGroupItem
            {
                DisplayText = UIResources.FilterAll,
                Identifier = UIResources.FilterAll,
                GroupKey = FilterViewType.Predefined
            };

        /// <summary>
        /// Built-in entry for unsaved edits. AddCustomFilteredView inserts and selects it on the
        /// first edit, and selecting any other entry removes it from the list again.
        /// </summary>
        private readonly TelvimexComboBoxGroupItem customFilterView = new TelvimexComboBoxGroupItem
            {
                DisplayText = UIResources.FilterCustomView,
                Identifier = UIResources.FilterCustomView,
                GroupKey = FilterViewType.Predefined
            };

        private ObservableCollection<DataGridColumn> columns;
        private string defaultFilterViewName;
        private bool applyButtonEnabled = true;
        private string filterViewId;
        private bool isFilterCriteriaVisible = true;
        private bool isGroupingVisible = true;
        private bool isSortingVisible = true;
        private bool isSaveDeleteVisible = true;
        private bool filterDropDownOpen;
        /// <summary>
        /// DTO side of the filter synchronizer; the FilterOperations setter replaces it and
        /// repoints the synchronizer at the new list.
        /// </summary>
        private ObservableCollection<BinaryOperation> filterOperations = new ObservableCollection<BinaryOperation>();
        private ObservableFilterMetadata filterMetadata;
        /// <summary>
        /// DTO side of the group synchronizer, replaced through the GroupCollection setter;
        /// FilterCriteria reads it for both grouping and the leading sort fields.
        /// </summary>
        private NotifiedGroupCollection groupCollection = new NotifiedGroupCollection();
        private bool convertDateTimesToUtc;
        private bool isRefreshButtonVisible = false;
        private bool isRefreshButtonEnabled = false;
        /// <summary>
        /// DTO side of the sort synchronizer, replaced through the SortCollection setter.
        /// </summary>
        private NotifiedSortCollection sortCollection = new NotifiedSortCollection();
        /// <summary>
        /// Starts at -1; the RefreshButtonUpdateCounter setter shows the value as button text and
        /// enables the refresh button only when it is above zero.
        /// </summary>
        private int refreshButtonUpdateCounter = -1;
        private string globalSearchValue;
        private bool isPersistenceRestricted;
        private string persistenceRestrictedMessage;
        private bool isSaveExpandPanelVisible;
        private object refreshButtonContent;
        private string newFilterViewName;
        private string saveErrorMessage;
        /// <summary>
        /// Each synchronizer pairs a DTO list with a row list; InitializeCollectionSynchronizer
        /// builds all three and row edits push rows to DTOs through SynchronizeCollections.
        /// </summary>
        private FilterDtoViewModelCollectionSynchronizer<ObservableCollection<BinaryOperation>, BinaryOperation, TelvimexFilterItemViewModel> filterOperationsCollectionSynchronizer;
        private FilterDtoViewModelCollectionSynchronizer<NotifiedGroupCollection, GroupField, TelvimexFilterItemGroupViewModel> groupCollectionSynchronizer;
        private FilterDtoViewModelCollectionSynchronizer<NotifiedSortCollection, SortField, TelvimexFilterItemSortViewModel> sortCollectionSynchronizer;
        private TelvimexComboBoxGroupItem selectedFilterView;
        /// <summary>
        /// Display text of the last stored view chosen through SelectedFilterView, or null after
        /// choosing All or Custom there. AddCustomFilteredView writes the selection field directly,
        /// so after editing a stored view this keeps that view's name and ExecuteSaveFilterCommand
        /// uses it to prefill the save name.
        /// </summary>
        private string lastFilterViewName;
        /// <summary>
        /// Type of the view whose rows are loaded; SetNewFilterView sets it, using Predefined for
        /// the All view. It drives the delete restriction and whether the proposed save name gets
        /// the CopyOf prefix.
        /// </summary>
        private FilterViewType currentFilterViewType;
        private bool isGlobalView;
        /// <summary>
        /// Snapshot of the visible configurable columns taken when Columns is set. It is the
        /// default layout when DefaultFilterVisibleColumns is null and supplies
        /// InitialVisibleColumnNames to the configuration callout.
        /// </summary>
        private IEnumerable<ConfigColumnDefinition> initialVisibleColumnsDefinitions;
        private Visibility filterPanelVisibility;
        /// <summary>
        /// True when Initialize already called GetDataDelegate because neither a default view name
        /// nor a view id was given; the retrieve callback then skips choosing and loading a
        /// starting view.
        /// </summary>
        private bool dataRetrievedDuringInitialize;
        /// <summary>
        /// False while Initialize resets the rows, so synchronizer change events raised then do not
        /// insert the Custom entry.
        /// </summary>
        private bool isInitialized;

        public TelvimexFilterViewModel(
            ICalloutService calloutService,
            IFilterStore filterStore,
            IFilterAuthorizer filterAuthorizer,
            Func<TelvimexFilterConfigureColumnsViewModel> configureColumnViewModelFactory)
        {
            // Only filterStore and the factory go through Guard; calloutService and
            // filterAuthorizer are stored as given and dereferenced later.
            Guard.ArgumentIsNotNull(filterStore, "filterStore");
            Guard.ArgumentIsNotNull(configureColumnViewModelFactory, "telvimexFilterConfigureColumnsViewModelFactory");
            this.calloutService = calloutService;
            this.filterStore = filterStore;

            // Handlers are attached before any row is added, so the first row added gets its Add
            // and Remove buttons set up by these handlers.
            this.filterItems.CollectionChanged += this.FilterItemsCollectionChanged;
            this.filterItemsGroup.CollectionChanged += this.FilterItemsGroupCollectionChanged;
            this.filterItemsSort.CollectionChanged += this.FilterItemsSortCollectionChanged;

            this.DeleteFilterCommand = new DelegateCommand(this.ExecuteDeleteFilterCommand);
            this.SaveFilterCommand = new DelegateCommand<FrameworkElement>(this.ExecuteSaveFilterCommand);
            this.ExpandPanelSaveCommand = new DelegateCommand(this.ExecuteExpandPanelSaveCommand);
            this.ExpandPanelCancelCommand = new DelegateCommand(this.ExecuteExpandPanelCancelCommand);
            this.ApplyFilterCommand = new DelegateCommand(this.ExecuteApplyFilterCommand);
            this.RefreshCommand = new DelegateCommand(this.ExecuteRefreshCommand);

            // All is selected from the start, before Initialize adds it to the dictionary.
            this.selectedFilterView = this.allFilterView;
            this.filterAuthorizer = filterAuthorizer;
            this.configureColumnViewModelFactory = configureColumnViewModelFactory;
            // Built after the DTO and row collections exist, because the synchronizers are handed
            // those instances directly.
            this.InitializeCollectionSynchronizer();
        }

        public static string WatermarkText
        {
            get
            {
                // Fixed hint text for the save name box; it is not taken from UIResources.
                return "Type in the filter name...";
            }
        }

        internal TelvimexComboBoxGroupItem AllFilterView
        {
            get
            {
                return this.allFilterView;
            }
        }

        internal TelvimexComboBoxGroupItem CustomFilterView
        {
            get
            {
                return this.customFilterView;
            }
        }

        #region Collection Synchronizer

        /// <summary>
        /// Each synchronizer gets a DTO list, a row list, a factory from DTO item to row, a
        /// converter from row to DTO item, and a predicate choosing which rows are complete enough
        /// to convert. A non-null DTO item becomes a row flagged as runtime-created; a null item
        /// becomes a row without a field.
        /// </summary>
        private void InitializeCollectionSynchronizer()
        {
            // The factory casts the left operand to FieldMetadata, the operator to BinaryOperator
            // and the right operand to ValueOperand, so any other operand type throws
            // InvalidCastException. Only rows with both a field and an operator are turned back
            // into operations.
            this.filterOperationsCollectionSynchronizer = new FilterDtoViewModelCollectionSynchronizer<ObservableCollection<BinaryOperation>, BinaryOperation, TelvimexFilterItemViewModel>(
                this.filterOperations,
                this.filterItems,
                op => op != null
                          ? this.CreateFilterItemViewModel(
                                (FieldMetadata)op.LeftOperand,
                                (BinaryOperator)op.Operator,
                                ((ValueOperand)op.RightOperand).Value,
                                true)
                          : this.CreateFilterItemViewModel(null, null, true, false),
                vm => new BinaryOperation(vm.SelectedField, vm.Value, vm.SelectedOperator),
                vm => vm.SelectedField != null && vm.SelectedOperator != null);

            // All three synchronizers share one handler, which after Initialize switches the
            // selection to Custom.
            this.filterOperationsCollectionSynchronizer.SynchronizedCollectionChanged += this.CollectionSynchronizerSynchronizedCollectionChanged;

            // Group rows convert back only once a group field is chosen; the ascending flag
            // travels with the field in both directions.
            this.groupCollectionSynchronizer = new FilterDtoViewModelCollectionSynchronizer<NotifiedGroupCollection, GroupField, TelvimexFilterItemGroupViewModel>(
                this.groupCollection,
                this.filterItemsGroup,
                field => field != null
                          ? this.CreateFilterItemGroupViewModel(field.FieldMetadata, field.Ascending, true)
                          : this.CreateFilterItemGroupViewModel(null, true, false),
                vm => new GroupField(vm.SelectedGroup, vm.IsAscending),
                vm => vm.SelectedGroup != null);

            this.groupCollectionSynchronizer.SynchronizedCollectionChanged += this.CollectionSynchronizerSynchronizedCollectionChanged;

            this.sortCollectionSynchronizer = new FilterDtoViewModelCollectionSynchronizer<NotifiedSortCollection, SortField, TelvimexFilterItemSortViewModel>(
                this.sortCollection,
                this.filterItemsSort,
                field => field != null
                          ? this.CreateFilterItemSortViewModel(field.FieldMetadata, field.Ascending, true)
                          : this.CreateFilterItemSortViewModel(null, true, false),
                vm => new SortField(vm.SelectedSort, vm.IsAscending),
                vm => vm.SelectedSort != null);

            this.sortCollectionSynchronizer.SynchronizedCollectionChanged += this.CollectionSynchronizerSynchronizedCollectionChanged;
        }
        #endregion Collection Synchronizer

        #region Events

        /// <summary>
        /// Raised before a filter row is added or removed. Handlers may set Cancel, and for adds
        /// they may supply a FilterOperation that prefills the new row.
        /// </summary>
        public event EventHandler<FilterCriteriaChangingEventArgs> FilterCriteriaChanging;

        /// <summary>
        /// Raised after a filter row is added, removed or edited, carrying the affected operation,
        /// or null when the row had no field.
        /// </summary>
        public event EventHandler<FilterCriteriaChangedEventArgs> FilterCriteriaChanged;

        #endregion Events

        #region Properties

        /// <summary>
        /// Key passed to every filterStore call to scope the stored views; FilterPanelErrorMessage
        /// reports the panel unavailable while it is null or empty.
        /// </summary>
        public string ViewIdentifier { get; set; }

        public bool IsDeleteButtonRestricted
        {
            get
            {
                // && binds tighter than ||, so this is true when persistence is restricted, or
                // when a stored view (neither All nor Custom) is selected whose type the user may
                // not modify. Example: a Global view while CanModifyGlobalViews is false gives
                // true; a User view gives false unless persistence is restricted.
                return this.SelectedFilterView != this.allFilterView && this.SelectedFilterView != this.customFilterView && !this.ViewModificationAllowed(this.currentFilterViewType) ||
                       this.IsPersistenceRestricted;
            }
        }

        public string DeleteButtonRestrictedMessage
        {
            get
            {
                string res = null;
                // The view type is checked before persistence, so for a Predefined or Global view
                // the type message wins even when persistence is also restricted; a User view gets
                // the persistence message or null.
                if (this.currentFilterViewType == FilterViewType.Predefined)
                {
                    res = UIResources.DeletePredefinedViewsNotAllowed;
                }
                else if (this.currentFilterViewType == FilterViewType.Global)
                {
                    res = UIResources.DeleteGlobalViewsNotAllowed;
                }
                else if (this.IsPersistenceRestricted)
                {
                    res = this.PersistenceRestrictedMessage;
                }

                return res;
            }
        }

        public string FilterPanelErrorMessage
        {
            get
            {
                // Any missing prerequisite gives the not-available text: metadata with at least
                // one field, a data delegate, and a view identifier. When all are present the
                // message is null.
                if (this.FilterMetadata == null || this.FilterMetadata.FieldMetadata.Count == 0 ||
                    this.GetDataDelegate == null || string.IsNullOrEmpty(this.ViewIdentifier))
                {
                    return UIResources.FilterNotAvailable;
                }

                return null;
            }
        }


        /// <summary>
        /// Gets or sets the DelegateCommand to get the data by filter criteria
        /// </summary>
        /// <value>
        /// The Get data delegate.
        /// </value>
        public GetData GetDataDelegate { get; set; }

        /// <summary>
        /// Gets or sets the delegate to refresh the data by filter criteria
        /// </summary>
        /// <value>
        /// The refresh data delegate.
        /// </value>
        public GetData GetRefreshDataDelegate { get; set; }

        /// <summary>
        /// Gets or sets the filter metadata.
        /// </summary>
        /// <value>
        /// The filter metadata.
        /// </value>
        public FilterMetadata FilterMetadata
        {
            get
            {
                // Until metadata is set, each read returns a new empty FilterMetadata, so anything
                // written to that result is not kept.
                if (this.filterMetadata == null)
                {
                    return new FilterMetadata();
                }

                return this.filterMetadata.FilterMetadataObject;
            }

            set
            {
                ObservableFilterMetadata newFilterMetadata = null;

                // A null value leaves the current metadata and field subsets in place.
                if (value != null)
                {
                    newFilterMetadata = new ObservableFilterMetadata(value);
                }

                if ((newFilterMetadata != null) && (newFilterMetadata != this.filterMetadata))
                {
                    // Detaches from the old field list first so its later changes no longer update
                    // the field subsets.
                    if ((this.filterMetadata != null) && (this.filterMetadata.FieldMetadata != null))
                    {
                        this.filterMetadata.FieldMetadata.CollectionChanged -= this.FieldMetadataCollectionChanged;
                    }

                    this.filterMetadata = newFilterMetadata;
                    // The user-defined lists override the Sort, Group and Filter flags of the new
                    // fields: each flag is first cleared on every field, then set only for fields
                    // whose FieldName appears in the list. An empty or null list leaves that flag
                    // as the metadata had it. This runs before the subsets are rebuilt so they
                    // reflect the new flags.
                    if ((this.UserDefinedSortFields != null) && (this.UserDefinedSortFields.Count > 0))
                    {
                        this.GenerateUserdefinedSortFields();
                    }

                    if ((this.UserDefinedGroupFields != null) && (this.UserDefinedGroupFields.Count > 0))
                    {
                        this.GenerateUserdefinedGroupFields();
                    }

                    if ((this.UserDefinedFilterFields != null) && (this.UserDefinedFilterFields.Count > 0))
                    {
                        this.GenerateUserdefinedFilterFields();
                    }

                    // Subscribes to the new field list so later adds, removes and replacements
                    // flow into the three subsets.
                    if ((this.filterMetadata != null) && (this.filterMetadata.FieldMetadata != null))
                    {
                        this.filterMetadata.FieldMetadata.CollectionChanged += this.FieldMetadataCollectionChanged;
                    }

                    // A synthetic Reset rebuilds all three subsets from the new field list.
                    this.FieldMetadataCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

                    // Re-announces the two width properties so bindings read them again after the
                    // field list changes.
                    this.OnPropertyChanged(() => this.FieldComboBoxWidth);
                    this.OnPropertyChanged(() => this.OperatorComboBoxWidth);
                }
            }
        }

        /// <summary>
        /// Places each field in every subset whose flag it has. Add appends in arrival order;
        /// Remove drops the field from all three lists, where ObservableCollection.Remove simply
        /// returns false for a list that lacks it. Replace goes to HandleFieldMetadataReplacement,
        /// and Move falls into the default branch and throws ArgumentOutOfRangeException.
        /// </summary>
        private void FieldMetadataCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this.filterMetadataFields.AddRange(e.NewItems.Cast<FieldMetadata>().Where(field => field.Filter));
                    this.groupMetadataFields.AddRange(e.NewItems.Cast<FieldMetadata>().Where(field => field.Group));
                    this.sortMetadataFields.AddRange(e.NewItems.Cast<FieldMetadata>().Where(field => field.Sort));
                    break;
                case NotifyCollectionChangedAction.Remove:

                    foreach (FieldMetadata removedItem in e.OldItems.Cast<FieldMetadata>())
                    {
                        this.filterMetadataFields.Remove(removedItem);
                        this.groupMetadataFields.Remove(removedItem);
                        this.sortMetadataFields.Remove(removedItem);
                    }

                    break;
                case NotifyCollectionChangedAction.Replace:
                    this.HandleFieldMetadataReplacement(e);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Reset reads this.filterMetadata directly, so it needs metadata to be set;
                    // the FilterMetadata setter only raises it after assigning the field.
                    this.filterMetadataFields.Clear();
                    this.filterMetadataFields.AddRange(this.filterMetadata.FieldMetadata.Where(f => f.Filter));
                    this.groupMetadataFields.Clear();
                    this.groupMetadataFields.AddRange(this.filterMetadata.FieldMetadata.Where(f => f.Group));
                    this.sortMetadataFields.Clear();
                    this.sortMetadataFields.AddRange(this.filterMetadata.FieldMetadata.Where(f => f.Sort));
                    break;
                default:
                    throw new ArgumentOutOfRangeException("e");
            }
        }

        /// <summary>
        /// Only single-item replacements are handled; more items throw NotSupportedException. A
        /// non-null new field takes the old field's place in each subset whose flag the new field
        /// has, or is appended there; a null new field only removes the old one from all three
        /// subsets.
        /// </summary>
        private void HandleFieldMetadataReplacement(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems.Count == 1 && e.NewItems.Count == 1)
            {
                var newMetadataField = e.NewItems[0] as FieldMetadata;
                var oldMetadataField = e.OldItems[0] as FieldMetadata;

                if (newMetadataField != null)
                {
                    if (newMetadataField.Filter)
                    {
                        ReplaceOrAddMetadataField(newMetadataField, oldMetadataField, this.filterMetadataFields);
                    }

                    if (newMetadataField.Group)
                    {
                        ReplaceOrAddMetadataField(newMetadataField, oldMetadataField, this.groupMetadataFields);
                    }

                    if (newMetadataField.Sort)
                    {
                        ReplaceOrAddMetadataField(newMetadataField, oldMetadataField, this.sortMetadataFields);
                    }
                }
                else
                {
                    this.filterMetadataFields.Remove(oldMetadataField);
                    this.groupMetadataFields.Remove(oldMetadataField);
                    this.sortMetadataFields.Remove(oldMetadataField);
                }
            }
            else
            {
                throw new NotSupportedException("It is not supported to replace more than one item in one step.");
            }
        }

        /// <summary>
        /// Keeps the combo box position of the replaced field. Example: the old field at index 2 is
        /// overwritten at index 2; if the old field is absent, the new one is appended at the end.
        /// </summary>
        private static void ReplaceOrAddMetadataField(FieldMetadata newItem, FieldMetadata oldItem, ObservableCollection<FieldMetadata> metadataFields)
        {
            int index = metadataFields.IndexOf(oldItem);
            if (index > -1)
            {
                metadataFields[index] = newItem;
            }
            else
            {
                metadataFields.Add(newItem);
            }
        }

        private void CollectionSynchronizerSynchronizedCollectionChanged(object sender, EventArgs e)
        {
            // Ignored until Initialize has finished, so the row resets during Initialize do not
            // switch the selection to Custom.
            if (this.isInitialized)
            {
                this.AddCustomFilteredView();
            }
        }

        /// <summary>
        /// When non-empty, this replaces the Sort flags of the metadata fields; it only takes
        /// effect if set before FilterMetadata, because the FilterMetadata setter is the only place
        /// that reads it. The group and filter lists below behave the same way for their flags.
        /// </summary>
        public Collection<Field> UserDefinedSortFields { get; set; }

        public Collection<Field> UserDefinedGroupFields { get; set; }

        public Collection<Field> UserDefinedFilterFields { get; set; }

        /// <summary>
        /// Optional resources keyed by view identifier; LocalizeDisplayText applies them only to
        /// Predefined views loaded by the retrieve callback.
        /// </summary>
        public ResourceManager PredefinedFilterViewNames { get; set; }


        public Visibility FilterPanelVisibility
        {
            get
            {
                return this.filterPanelVisibility;
            }

            set
            {
                this.filterPanelVisibility = value;
                this.OnPropertyChanged(() => this.FilterPanelVisibility);
                // FilterPanelErrorMessage is computed, so it is re-announced here and bindings
                // re-check whether the panel is usable when it is shown or hidden.
                this.OnPropertyChanged(() => this.FilterPanelErrorMessage);
            }
        }

        public string GlobalSearchValue
        {
            get { return this.globalSearchValue; }
            set
            {
                this.globalSearchValue = value;
                // Only ExecuteApplyFilterCommand copies this into the criteria, and only when
                // non-empty; view selection and the FilterCriteria property leave it out.
                this.OnPropertyChanged(() => this.GlobalSearchValue);
            }
        }

        public FilterCriteria FilterCriteria
        {
            get
            {
                // Builds a new object on each read from the current DTO lists. Its sort list
                // starts with the group fields, then the user's sort fields, and the group list is
                // passed again on its own. Example: grouping Region ascending and sorting Date
                // descending gives the sort list Region ascending, Date descending.
                return new FilterCriteria(
                    this.CreateFilterOperation(),
                    CombineGroupAndSortCollection(
                        new GroupCollection(this.groupCollection),
                        new SortCollection(this.SortCollection)),
                        new GroupCollection(this.groupCollection));
            }
        }

        /// <summary>
        /// Turns each group field into a sort field with the same direction and puts it ahead of
        /// the sort fields, so rows come back ordered by their groups first. A null argument
        /// contributes nothing, and two nulls give an empty collection.
        /// </summary>
        private static SortCollection CombineGroupAndSortCollection(GroupCollection grouping, SortCollection sorting)
        {
            SortCollection combinedSorting = new SortCollection();
            if (grouping != null)
            {
                grouping.ForEach(g => combinedSorting.Add(new SortField(g.FieldMetadata, g.Ascending)));
            }

            if (sorting != null)
            {
                combinedSorting.AddRange(sorting);
            }

            return combinedSorting;
        }

        /// <summary>
        /// Gets or sets the filter criteria.
        /// </summary>
        /// <value>
        /// The filter criteria.
        /// </value>
        public ObservableCollection<BinaryOperation> FilterOperations
        {
            get
            {
                return this.filterOperations;
            }

            set
            {
                // Assigning a different instance repoints the synchronizer's DTO side; assigning
                // the same instance does nothing.
                if (this.filterOperations != value)
                {
                    this.filterOperations = value;

                    this.filterOperationsCollectionSynchronizer.CollectionDto = this.filterOperations;
                }
            }
        }

        /// <summary>
        /// Gets or sets the filter Group criteria.
        /// </summary>
        /// <value>
        /// The filter criteria.
        /// </value>
        public GroupCollection GroupCollection
        {
            get
            {
                // Returns a new GroupCollection built from the current list, so adding to or
                // removing from the result does not change the panel.
                return new GroupCollection(this.groupCollection);
            }

            set
            {
                NotifiedGroupCollection newGroupCollection = null;

                // A non-null value is wrapped in a new NotifiedGroupCollection, which then becomes
                // the synchronizer's DTO side; a null value sets the DTO side to null.
                if (value != null)
                {
                    newGroupCollection = new NotifiedGroupCollection(value);
                }

                if (this.groupCollection != newGroupCollection)
                {
                    this.groupCollection = newGroupCollection;

                    this.groupCollectionSynchronizer.CollectionDto = newGroupCollection;
                }
            }
        }

        /// <summary>
        /// Gets or sets the filter sort criteria.
        /// </summary>
        /// <value>
        /// The filter criteria.
        /// </value>
        public NotifiedSortCollection SortCollection
        {
            get
            {
                // Returns a new NotifiedSortCollection built from the current one; the setter
                // below wraps its value the same way as GroupCollection.
                return new NotifiedSortCollection(this.sortCollection);
            }

            set
            {
                NotifiedSortCollection newSortCollection = null;

                if (value != null)
                {
                    newSortCollection = new NotifiedSortCollection(value);
                }

                if (this.sortCollection != newSortCollection)
                {
                    this.sortCollection = newSortCollection;
                    this.sortCollectionSynchronizer.CollectionDto = newSortCollection;
                }
            }
        }

        private StoredFilterCriteria StoredFilterCriteria
        {
            // Snapshot saved by SaveFilterViewActivity; each read builds a new one from the
            // current rows. Columns are recorded only when Columns is set, as the visible
            // configurable columns in display order.
            get
            {
                ConfigColumnDefinitionCollection columns = null;
                if (this.Columns != null)
                {
                    columns = new ConfigColumnDefinitionCollection(this.CreateVisibleColumnDefinitions());
                }

                // The view is saved as Global only when the Global checkbox is ticked and the user
                // may modify global views; otherwise it is saved as a User view even with the
                // checkbox ticked.
                FilterViewType filterViewType = FilterViewType.User;
                if (this.filterAuthorizer.CanModifyGlobalViews && this.IsGlobalView)
                {
                    filterViewType = FilterViewType.Global;
                }

                StoredFilterCriteria storedfiltercriteria = new StoredFilterCriteria(
                    this.CreateFilterOperation(),
                    new SortCollection(this.SortCollection),
                    new GroupCollection(this.GroupCollection),
                    columns,
                    filterViewType)
                {
                };

                return storedfiltercriteria;
            }
        }

        public bool IsGlobalView
        {
            get
            {
                return this.isGlobalView;
            }

            set
            {
                // Toggling the checkbox counts as an edit and switches to Custom; SetNewFilterView
                // writes the field directly so loading a view does not.
                this.isGlobalView = value;
                this.AddCustomFilteredView();
            }
        }

        public IEnumerable<TelvimexFilterItemViewModel> FilterItems
        {
            get
            {
                return this.filterItems;
            }
        }

        public ICommand SaveFilterCommand { get; private set; }

        public ICommand DeleteFilterCommand { get; private set; }

        /// <summary>
        /// Unlike the other commands this one has a public setter, so the applied behaviour can be
        /// replaced from outside.
        /// </summary>
        public ICommand ApplyFilterCommand { get; set; }

        public ICommand ExpandPanelSaveCommand { get; private set; }
        public ICommand ExpandPanelCancelCommand { get; private set; }
        public ICommand RefreshCommand { get; private set; }



        public bool IsRefreshButtonVisible
        {
            get
            {
                return this.isRefreshButtonVisible;
            }

            set
            {
                if (this.isRefreshButtonVisible != value)
                {
                    this.isRefreshButtonVisible = value;
                    this.OnPropertyChanged(() => this.IsRefreshButtonVisible);
                }
            }
        }

        public bool IsRefreshButtonEnabled
        {
            get
            {
                return this.isRefreshButtonEnabled;
            }

            set
            {
                // RefreshButtonUpdateCounter sets this, enabling refresh only for a positive
                // counter.
                if (this.IsRefreshButtonEnabled != value)
                {
                    this.isRefreshButtonEnabled = value;
                    this.OnPropertyChanged(() => this.IsRefreshButtonEnabled);
                }
            }
        }

        public bool IsDataInvalidate { get; set; }

        public object RefreshButtonContent
        {
            get
            {
                return this.refreshButtonContent;
            }
            set
            {
                if (this.refreshButtonContent != value)
                {
                    this.refreshButtonContent = value;
                    this.OnPropertyChanged(() => this.RefreshButtonContent);
                }
            }
        }

        /// <summary>
        /// ExecuteApplyFilterCommand opens the dropdown when validation fails so the invalid row
        /// can be focused.
        /// </summary>
        public bool FilterDropDownOpen
        {
            get
            {
                return this.filterDropDownOpen;
            }

            set
            {
                if (this.filterDropDownOpen != value)
                {
                    this.filterDropDownOpen = value;
                    this.OnPropertyChanged(() => this.FilterDropDownOpen);
                }
            }
        }

        /// <summary>
        /// Gets the get list of selectable filter views.
        /// </summary>
        /// <value>
        /// The view list.
        /// </value>
        public IEnumerable<TelvimexComboBoxGroupItem> FilterViewList
        {
            get
            {
                // A lazy query over the dictionary keys, re-evaluated on each enumeration; the
                // code that adds or removes a key raises the change for FilterViewList itself.
                return this.filterDictionary.Select(f => f.Key);
            }
        }


        /// <summary>
        /// Gets or sets the selection of one filter View as seen in the combo box.
        /// </summary>
        /// <value>
        /// The selected Filter View.
        /// </value>
        public TelvimexComboBoxGroupItem SelectedFilterView
        {
            get
            {
                return this.selectedFilterView;
            }

            set
            {
                // A null value is ignored. For a stored entry or All, the rows are rebuilt from
                // its criteria and data is requested; errors, including an entry missing from the
                // dictionary, become a callout and the selection still changes. Choosing Custom
                // changes only the selection and keeps the current rows.
                if (value != null)
                {
                    // Only a stored view name is remembered; choosing All or Custom here clears
                    // it, so the save panel then starts with an empty name.
                    this.lastFilterViewName = null;
                    if ((value != this.allFilterView) && (value != this.customFilterView))
                    {
                        this.lastFilterViewName = value.DisplayText;
                    }

                    if (this.selectedFilterView != value)
                    {
                        if (value != this.customFilterView)
                        {
                            try
                            {
                                // The dictionary indexer throws KeyNotFoundException for an entry
                                // that is not a key; the catch below turns that into a callout.
                                this.SetNewFilterView(this.filterDictionary[value]);
                                this.OnGetDataDelegate(this.FilterCriteria);
                            }
                            catch (Exception e)
                            {
                                this.calloutService.ShowCallout(string.Empty, e.Message, new CalloutConfiguration { StaysOpen = false });
                            }
                        }

                        // Leaving Custom removes it from the list, because the chosen view's rows
                        // have replaced the unsaved edits.
                        if ((value != this.customFilterView) && this.filterDictionary.ContainsKey(this.customFilterView))
                        {
                            this.filterDictionary.Remove(this.customFilterView);
                            this.OnPropertyChanged(() => this.FilterViewList);
                        }

                        this.selectedFilterView = value;
                        this.OnPropertyChanged(() => this.SelectedFilterView);
                        this.OnPropertyChanged(() => this.SaveButtonEnabled);
                        this.OnPropertyChanged(() => this.DeleteButtonEnabled);
                        this.OnPropertyChanged(() => this.IsDeleteButtonRestricted);
                    }
                }
            }
        }

        internal void OnGetDataDelegate(FilterCriteria filterCriteria)
        {
            // Copies the delegate to a local before testing and calling it. Initialize and the
            // retrieve callback pass null when the All view is in effect.
            GetData removeRowHandler = this.GetDataDelegate;
            if (removeRowHandler != null)
            {
                removeRowHandler(filterCriteria);
            }
        }

        public bool SaveButtonEnabled
        {
            get
            {
                // Save is offered only while Custom is selected, that is while there are unsaved
                // edits.
                return this.SelectedFilterView == this.customFilterView;
            }
        }

        public bool ApplyButtonEnabled
        {
            get
            {
                return this.applyButtonEnabled;
            }

            set
            {
                this.applyButtonEnabled = value;
                this.OnPropertyChanged(() => this.ApplyButtonEnabled);
            }
        }

        public bool DeleteButtonEnabled
        {
            get
            {
                // True for any stored view; whether deleting it is actually permitted is reported
                // through IsDeleteButtonRestricted.
                return this.SelectedFilterView != this.allFilterView && !(this.SelectedFilterView == this.customFilterView);
            }
        }

        public double FieldComboBoxWidth { get; set; }

        public double OperatorComboBoxWidth { get; set; }

        public bool IsSaveDeleteVisible
        {
            get
            {
                return this.isSaveDeleteVisible;
            }

            set
            {
                this.isSaveDeleteVisible = value;
                this.OnPropertyChanged(() => this.IsSaveDeleteVisible);
            }
        }

        public bool IsGlobalCheckBoxVisible
        {
            get
            {
                // Needs both the save and delete area and the right to modify global views.
                return this.isSaveDeleteVisible && this.filterAuthorizer.CanModifyGlobalViews;
            }
        }

        public bool IsSaveExpandPanelVisible
        {
            get
            {
                return this.isSaveExpandPanelVisible;
            }

            set
            {
                if (this.isSaveExpandPanelVisible != value)
                {
                    this.isSaveExpandPanelVisible = value;
                    this.OnPropertyChanged(() => this.IsSaveExpandPanelVisible);
                }
            }
        }

        public string SaveErrorMessage
        {
            get
            {
                return this.saveErrorMessage;
            }
            set
            {
                if (this.saveErrorMessage != value)
                {
                    this.saveErrorMessage = value;
                    this.OnPropertyChanged(() => this.SaveErrorMessage);
                    // HasSaveErrorMessage is computed from this, so both are announced together.
                    this.OnPropertyChanged(() => this.HasSaveErrorMessage);
                }
            }
        }

        public bool HasSaveErrorMessage
        {
            get
            {
                return !String.IsNullOrEmpty(this.SaveErrorMessage);
            }
        }

        public bool IsFilterCriteriaVisible
        {
            get
            {
                return this.isFilterCriteriaVisible;
            }

            set
            {
                this.isFilterCriteriaVisible = value;
                this.OnPropertyChanged(() => this.IsFilterCriteriaVisible);
            }
        }

        public bool IsGroupingVisible
        {
            get
            {
                return this.isGroupingVisible;
            }

            set
            {
                this.isGroupingVisible = value;
                this.OnPropertyChanged(() => this.IsGroupingVisible);
            }
        }

        public bool IsSortingVisible
        {
            get
            {
                return this.isSortingVisible;
            }

            set
            {
                this.isSortingVisible = value;
                this.OnPropertyChanged(() => this.IsSortingVisible);
            }
        }

        public bool ConvertDateTimesToUtc
        {
            get
            {
                return this.convertDateTimesToUtc;
            }

            set
            {
                this.convertDateTimesToUtc = value;
                // Copied into each filter row only when the row is created; rows already in the
                // list keep the value they were given.
                this.OnPropertyChanged(() => this.ConvertDateTimesToUtc);
            }
        }

        /// <summary>
        /// Two passes: clear Sort on every field, then set it on fields named in
        /// UserDefinedSortFields. Example: fields A, B, C with the list [C] leave only C sortable.
        /// Names in the list that match no field are ignored.
        /// </summary>
        private void GenerateUserdefinedSortFields()
        {
            this.ClearSortItems();
            this.SetUserDefinedSortItems();
        }

        private void ClearSortItems()
        {
            foreach (FieldMetadata metadata in this.FilterMetadata.FieldMetadata)
            {
                metadata.Sort = false;
            }
        }

        private void SetUserDefinedSortItems()
        {
            IEnumerable<FieldMetadata> fieldMetadatas =
                               this.FilterMetadata.FieldMetadata.Where(
                                   metadata => this.UserDefinedSortFields.Select(o => o.FieldName).Contains(metadata.FieldName));
            foreach (FieldMetadata metadata in fieldMetadatas)
            {
                metadata.Sort = true;
            }
        }

        /// <summary>
        /// Same clear-then-set pattern as the sort fields, applied to the Group flag from
        /// UserDefinedGroupFields.
        /// </summary>
        private void GenerateUserdefinedGroupFields()
        {
            this.ClearGroupItems();
            this.SetUserDefinedGroupItems();
        }

        private void ClearGroupItems()
        {
            foreach (FieldMetadata metadata in this.FilterMetadata.FieldMetadata)
            {
                metadata.Group = false;
            }
        }

        private void SetUserDefinedGroupItems()
        {
            IEnumerable<FieldMetadata> fieldMetadatas =
                               this.FilterMetadata.FieldMetadata.Where(
                                   metadata => this.UserDefinedGroupFields.Select(o => o.FieldName).Contains(metadata.FieldName));
            foreach (FieldMetadata metadata in fieldMetadatas)
            {
                metadata.Group = true;
            }
        }

        /// <summary>
        /// Same clear-then-set pattern, applied to the Filter flag from UserDefinedFilterFields.
        /// </summary>
        private void GenerateUserdefinedFilterFields()
        {
            this.ClearFilterItems();
            this.SetUserDefinedFilterItems();
        }

        private void ClearFilterItems()
        {
            foreach (FieldMetadata metadata in this.FilterMetadata.FieldMetadata)
            {
                metadata.Filter = false;
            }
        }

        private void SetUserDefinedFilterItems()
        {
            IEnumerable<FieldMetadata> fieldMetadatas =
                               this.FilterMetadata.FieldMetadata.Where(
                                   metadata => this.UserDefinedFilterFields.Select(o => o.FieldName).Contains(metadata.FieldName));
            foreach (FieldMetadata metadata in fieldMetadatas)
            {
                metadata.Filter = true;
            }
        }
        #endregion Properties

        #region Filter View Get

        /// <summary>
        /// Merges the stored views into filterDictionary by string identifier: an existing entry
        /// gets its criteria replaced, and a new name gets a new entry whose group is the stored
        /// view type. On failure only a callout is shown and the selection is left as it was.
        /// </summary>
        private void RetrieveFilterCriteriaCallback(AsyncQueryResult<Dictionary<string, StoredFilterCriteria>> result)
        {
            if (result.HasSucceeded)
            {
                Dictionary<string, StoredFilterCriteria> results = result.Data;
                foreach (KeyValuePair<string, StoredFilterCriteria> filterCriteriaEntry in results)
                {
                    TelvimexComboBoxGroupItem groupItem =
                        this.filterDictionary.Keys.FirstOrDefault(item => (string)item.Identifier == filterCriteriaEntry.Key);

                    // Null stored criteria are treated as Predefined, the same group the All entry
                    // uses for its null value.
                    FilterViewType filterViewType = filterCriteriaEntry.Value != null ? filterCriteriaEntry.Value.FilterViewType : FilterViewType.Predefined;

                    if (groupItem == null)
                    {
                        groupItem = new TelvimexComboBoxGroupItem
                            {
                                DisplayText = filterCriteriaEntry.Key,
                                Identifier = filterCriteriaEntry.Key,
                                GroupKey = filterViewType
                            };

                        // Only new entries are localized; an entry already listed keeps its
                        // display text when its criteria are replaced.
                        LocalizeDisplayText(groupItem, filterViewType);
                        this.filterDictionary.Add(groupItem, filterCriteriaEntry.Value);
                    }
                    else
                    {
                        this.filterDictionary[groupItem] = filterCriteriaEntry.Value;
                    }
                }

                this.OnPropertyChanged(() => this.FilterViewList);

                // A starting view is chosen only when Initialize has not already requested data:
                // the named default view if it is listed, else the view from the initial id, else
                // All. Example: id cui:filter:external:Mine selects the entry whose identifier is
                // Mine.
                if (!this.dataRetrievedDuringInitialize)
                {
                    TelvimexComboBoxGroupItem defaultView;
                    if (!string.IsNullOrEmpty(this.defaultFilterViewName))
                    {
                        defaultView = this.FilterViewList.FirstOrDefault(f => object.Equals(f.Identifier, this.defaultFilterViewName))
                                      ?? this.allFilterView;
                    }
                    else if (!this.TryGetFilterViewFromId(this.filterViewId, out defaultView))
                    {
                        defaultView = this.allFilterView;
                    }

                    if (defaultView != null)
                    {
                        // If All is both current and chosen, the SelectedFilterView setter would
                        // see no change and load nothing, so data is requested directly instead.
                        if ((this.selectedFilterView == this.allFilterView) && (defaultView == this.allFilterView))
                        {
                            this.OnGetDataDelegate(null);
                        }
                        else
                        {
                            this.SelectedFilterView = defaultView;
                        }
                    }
                }

                // Raised even when the selection did not change, after the list change above.
                this.OnPropertyChanged(() => this.SelectedFilterView);
            }
            else
            {
                this.calloutService.ShowCallout(string.Empty, UIResources.FilterCriteriaNotLoaded, new CalloutConfiguration { StaysOpen = false });
            }
        }

        /// <summary>
        /// Reverses FilterViewId: null maps to All, the builtin custom id to Custom, and the
        /// external prefix followed by an identifier to the listed entry with that identifier. Any
        /// other id, including the unknown marker, gives false and null. An external id whose view
        /// is not loaded yet also gives false.
        /// </summary>
        public bool TryGetFilterViewFromId(string id, out TelvimexComboBoxGroupItem filterView)
        {
            if (id == null)
            {
                filterView = this.AllFilterView;
                return true;
            }

            if (id == "cui:filter:builtin:custom")
            {
                filterView = this.CustomFilterView;
                return true;
            }

            if (id != null && id.StartsWith("cui:filter:external:", StringComparison.Ordinal))
            {
                string identifier = id.Substring("cui:filter:external:".Length);
                filterView = this.FilterViewList.FirstOrDefault(f => (f.Identifier as string) == identifier);
                return filterView != null;
            }

            filterView = null;
            return false;
        }

        private void LocalizeDisplayText(TelvimexComboBoxGroupItem groupItem, FilterViewType filterViewType)
        {
            // Only a non-null resource string replaces the display text, so identifiers without a
            // resource keep their stored name; Identifier itself is left unchanged for lookups.
            if (this.PredefinedFilterViewNames != null && filterViewType == FilterViewType.Predefined && this.PredefinedFilterViewNames.GetString((string)groupItem.Identifier) != null)
            {
                groupItem.DisplayText = this.PredefinedFilterViewNames.GetString((string)groupItem.Identifier);
            }
        }

        /// <summary>
        /// Can be called again: it keeps All in the dictionary, resets each row list to one empty
        /// row, and starts a new retrieval. With no default name and no id it asks for unfiltered
        /// data at once; otherwise the retrieve callback picks and loads the starting view.
        /// </summary>
        public void Initialize(string defaultViewName, string initialFilterViewId)
        {
            // Cleared first so the row resets below do not switch the selection to Custom; it is
            // set true right after the retrieval starts, which can be before the callback runs.
            this.isInitialized = false;
            this.defaultFilterViewName = defaultViewName;
            this.filterViewId = initialFilterViewId;

            if (!this.filterDictionary.ContainsKey(this.allFilterView))
            {
                this.filterDictionary.Add(this.allFilterView, null);
            }

            this.filterItems.Clear();
            this.AddEmptyFilterItemViewModel();

            this.filterItemsGroup.Clear();
            this.AddEmptyFilterItemGroupViewModel();
            this.filterItemsSort.Clear();
            this.AddEmptyFilterItemSortViewModel();

            if (string.IsNullOrEmpty(this.defaultFilterViewName) && string.IsNullOrEmpty(this.filterViewId))
            {
                this.dataRetrievedDuringInitialize = true;
                this.OnGetDataDelegate(null);
            }
            else
            {
                this.dataRetrievedDuringInitialize = false;
            }

            // The callback may run later, so any edits made in between are already live when it
            // chooses the starting view.
            this.filterStore.BeginRetrieveFilterCriteria(this.ViewIdentifier, this.RetrieveFilterCriteriaCallback);

            this.isInitialized = true;
        }

        #endregion Filter View Get

        #region Filter View Set

        /// <summary>
        /// Replaces all three row lists. For null criteria, the All view, it adds one empty row to
        /// each list and restores the default column layout. For stored criteria the operation tree
        /// becomes one row per binary operation, empty group and sort lists get one empty row, and
        /// columns change only when the criteria recorded them.
        /// </summary>
        private void SetNewFilterView(StoredFilterCriteria storedFilterCriteria)
        {
            this.filterItems.Clear();
            this.filterItemsGroup.Clear();
            this.filterItemsSort.Clear();

            // Stays Predefined for the All view, which is what makes IsDeleteButtonRestricted and
            // the save-name prefix treat it as not modifiable.
            this.currentFilterViewType = FilterViewType.Predefined;

            if (storedFilterCriteria == null)
            {
                this.AddEmptyFilterItemViewModel();
                this.AddEmptyFilterItemGroupViewModel();
                this.AddEmptyFilterItemSortViewModel();

                if (this.Columns != null)
                {
                    this.UpdateDataGridColumns(this.CreateDefaultColumnDefinitions());
                }
            }
            else
            {
                this.currentFilterViewType = storedFilterCriteria.FilterViewType;

                if (storedFilterCriteria.Operation != null)
                {
                    // The operation tree is flattened depth first, left before right. Example:
                    // GroupOperation(A, GroupOperation(B, C)) gives rows A, B, C, which
                    // CreateFilterOperation later joins with AND.
                    IEnumerable<BinaryOperation> binaryOperations = this.CreateBinaryOperations(storedFilterCriteria.Operation);

                    foreach (BinaryOperation binaryOperation in binaryOperations)
                    {
                        // Rows loaded from a stored view are flagged as not runtime-created,
                        // unlike rows built by the synchronizer.
                        this.filterItems.Add(
                            this.CreateFilterItemViewModel(
                                (FieldMetadata)binaryOperation.LeftOperand,
                                (BinaryOperator)binaryOperation.Operator,
                                ((ValueOperand)binaryOperation.RightOperand).Value,
                                false));
                    }
                }
                else
                {
                    this.AddEmptyFilterItemViewModel();
                }
                
                if (storedFilterCriteria.GroupCollection != null)
                {
                    foreach (GroupField groupField in
                        storedFilterCriteria.GroupCollection.Where(f => f != null).Select(f => f))
                    {
                        this.filterItemsGroup.Add(
                            this.CreateFilterItemGroupViewModel(
                                groupField.FieldMetadata,
                                groupField.Ascending,
                                false));
                    }
                }

                if (storedFilterCriteria.SortCollection != null)
                {
                    foreach (SortField sortField in
                        storedFilterCriteria.SortCollection.Where(f => f != null).Select(f => f))
                    {
                        this.filterItemsSort.Add(
                            this.CreateFilterItemSortViewModel(
                                sortField.FieldMetadata,
                                sortField.Ascending,
                                false));
                    }
                }

                if (this.filterItemsGroup.Count < 1)
                {
                    this.AddEmptyFilterItemGroupViewModel();
                }

                if (this.filterItemsSort.Count < 1)
                {
                    this.AddEmptyFilterItemSortViewModel();
                }

                if (storedFilterCriteria.ConfigColumnDefinitionCollection != null)
                {
                    this.UpdateDataGridColumns(storedFilterCriteria.ConfigColumnDefinitionCollection);
                }
            }

            // Written to the field rather than the property, so loading a Global view ticks the
            // checkbox without switching to Custom.
            this.isGlobalView = this.currentFilterViewType == FilterViewType.Global;

            this.OnPropertyChanged(() => this.FilterItems);
            this.OnPropertyChanged(() => this.FilterItemsGroup);
            this.OnPropertyChanged(() => this.filterItemsSort);
            this.OnPropertyChanged(() => this.SaveButtonEnabled);
            this.OnPropertyChanged(() => this.IsGlobalView);
            this.OnPropertyChanged(() => this.IsDeleteButtonRestricted);
            this.OnPropertyChanged(() => this.DeleteButtonRestrictedMessage);
        }
        #endregion Filter View Set

        #region Filter Criteria

        private void AddEmptyFilterItemViewModel()
        {
            // An empty row has no field, operator or value, so CreateFilterOperation skips it and
            // it adds no condition.
            this.filterItems.Add(this.CreateFilterItemViewModel(null, null, null, false));
        }

        private TelvimexFilterItemViewModel CreateFilterItemViewModel(
            FieldMetadata fieldMetaData,
            BinaryOperator binaryOperator,
            object valueOperand,
            bool isRuntimeCreated = false)
        {
            // Every row is given filterMetadataFields as its field choices and reports edits to
            // FilterItemFilterCriteriaChanged; its Add and Remove commands call back into this
            // class with the row as parameter.
            TelvimexFilterItemViewModel result = new TelvimexFilterItemViewModel(this.filterMetadataFields, fieldMetaData, binaryOperator, valueOperand, isRuntimeCreated)
            {
                ConvertDateTimesToUtc = this.ConvertDateTimesToUtc
            };

            result.FilterCriteriaChanged += this.FilterItemFilterCriteriaChanged;
            result.AddFilterCommand = new DelegateCommand<TelvimexFilterItemViewModel>(this.ExecuteAddFilterCommand);
            result.RemoveFilterCommand = new DelegateCommand<TelvimexFilterItemViewModel>(this.ExecuteRemoveFilterCommand);

            return result;
        }

        private void FilterItemFilterCriteriaChanged(object sender, EventArgs e)
        {
            // Rows removed from the list keep their event subscription, so events from them are
            // ignored here. For a live row the selection switches to Custom, all rows are pushed
            // into filterOperations, and Updated is raised with the row's operation, or null while
            // it has no field.
            if (this.filterItems.Contains((TelvimexFilterItemViewModel)sender))
            {
                this.AddCustomFilteredView();

                BinaryOperation filterOperation = null;

                TelvimexFilterItemViewModel filterItemViewModel = sender as TelvimexFilterItemViewModel;
                if ((filterItemViewModel != null) && (filterItemViewModel.SelectedField != null))
                {
                    filterOperation = new BinaryOperation(
                        filterItemViewModel.SelectedField,
                        filterItemViewModel.Value,
                        filterItemViewModel.SelectedOperator);
                }

                this.filterOperationsCollectionSynchronizer.SynchronizeCollections(
                    SynchronizedCollectionSynchronizationDirection.ViewModelToDto);

                this.OnFilterCriteriaChanged(
                    new FilterCriteriaChangedEventArgs(FilterCriteriaChangedAction.Updated)
                    {
                        FilterOperation = filterOperation
                    });
            }
        }

        /// <summary>
        /// The new row always goes to the end of the list. Handlers of FilterCriteriaChanging can
        /// cancel the add, or supply a BinaryOperation whose left operand is a FieldMetadata to
        /// prefill it; anything else yields an empty row and a null operation in the Added event.
        /// </summary>
        private void ExecuteAddFilterCommand(TelvimexFilterItemViewModel telvimexFilterItemViewModel)
        {
            var eventArgs = new FilterCriteriaChangingEventArgs(FilterCriteriaChangingAction.Adding);
            this.OnFilterCriteriaChanging(eventArgs);

            if (!eventArgs.Cancel)
            {
                var binaryOperation = eventArgs.FilterOperation as BinaryOperation;
                if (binaryOperation != null && binaryOperation.LeftOperand is FieldMetadata)
                {
                    var newFilterItem = this.CreateFilterItemViewModel(
                        (FieldMetadata)binaryOperation.LeftOperand,
                        (BinaryOperator)binaryOperation.Operator,
                        ((ValueOperand)binaryOperation.RightOperand).Value,
                        true);
                    this.filterItems.Add(newFilterItem);
                }
                else
                {
                    binaryOperation = null;
                    this.AddEmptyFilterItemViewModel();
                }

                this.AddCustomFilteredView();
                this.OnFilterCriteriaChanged(
                    new FilterCriteriaChangedEventArgs(FilterCriteriaChangedAction.Added)
                    {
                        FilterOperation = binaryOperation
                    });
            }
        }

        /// <summary>
        /// Changing carries the row's operation so handlers can see what would be removed and
        /// cancel. When the last row goes, an empty one is added, so this path always leaves at
        /// least one row. The operation is built again after removal for the Removed event.
        /// </summary>
        private void ExecuteRemoveFilterCommand(TelvimexFilterItemViewModel telvimexFilterItemViewModel)
        {
            BinaryOperation filterOperation = null;

            if (telvimexFilterItemViewModel.SelectedField != null)
            {
                filterOperation = new BinaryOperation(
                    telvimexFilterItemViewModel.SelectedField,
                    telvimexFilterItemViewModel.Value,
                    telvimexFilterItemViewModel.SelectedOperator);
            }

            var eventArgs = new FilterCriteriaChangingEventArgs(FilterCriteriaChangingAction.Removing)
                                {
                                    FilterOperation = filterOperation
                                };

            this.OnFilterCriteriaChanging(eventArgs);

            if (!eventArgs.Cancel)
            {
                this.filterItems.Remove(telvimexFilterItemViewModel);
                if (this.filterItems.Count == 0)
                {
                    this.AddEmptyFilterItemViewModel();
                }

                this.AddCustomFilteredView();

                filterOperation = null;
                if (telvimexFilterItemViewModel.SelectedField != null)
                {
                    filterOperation = new BinaryOperation(
                        telvimexFilterItemViewModel.SelectedField,
                        telvimexFilterItemViewModel.Value,
                        telvimexFilterItemViewModel.SelectedOperator);
                }

                this.OnFilterCriteriaChanged(
                    new FilterCriteriaChangedEventArgs(FilterCriteriaChangedAction.Removed)
                    {
                        FilterOperation = filterOperation
                    });
            }
        }

        /// <summary>
        /// Runs on every edit but acts only while Custom is absent from the list. It selects Custom
        /// by writing the field, bypassing the SelectedFilterView setter, so the edited rows are
        /// not reloaded and lastFilterViewName keeps the previous stored view's name for the save
        /// prompt.
        /// </summary>
        private void AddCustomFilteredView()
        {
            if (!this.filterDictionary.ContainsKey(this.customFilterView))
            {
                this.filterDictionary.Add(this.customFilterView, null);

                this.OnPropertyChanged(() => this.FilterViewList);

                this.selectedFilterView = this.customFilterView;

                this.OnPropertyChanged(() => this.SelectedFilterView);
                this.OnPropertyChanged(() => this.SaveButtonEnabled);
                this.OnPropertyChanged(() => this.DeleteButtonEnabled);
                this.OnPropertyChanged(() => this.IsDeleteButtonRestricted);
            }
        }

        private void FilterItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only the last row shows Add and every row can be removed. Example: with three rows,
            // rows 0 and 1 hide Add and row 2 shows it. With zero rows nothing changes.
            if (this.filterItems.Count == 1)
            {
                this.filterItems[0].ButtonAddIsVisible = true;
                this.filterItems[0].ButtonRemoveIsEnabled = true;
            }
            else if (this.filterItems.Count > 1)
            {
                this.filterItems.ForEach(filterItem =>
                {
                    filterItem.ButtonAddIsVisible = false;
                    filterItem.ButtonRemoveIsEnabled = true;
                });

                this.filterItems.Last().ButtonAddIsVisible = true;
            }
        }

        private IEnumerable<BinaryOperation> CreateBinaryOperations(Operation operation)
        {
            var result = new List<BinaryOperation>();
            this.CreateRecursiveOperationCall(result, operation);

            return result;
        }

        /// <summary>
        /// Adds BinaryOperation nodes and recurses into both sides of a GroupOperation; a null
        /// operation or any other node type adds nothing.
        /// </summary>
        private void CreateRecursiveOperationCall(List<BinaryOperation> list, Operation operation)
        {
            var binaryOperation = operation as BinaryOperation;
            if (binaryOperation != null)
            {
                list.Add(binaryOperation);
            }

            var groupOperation = operation as GroupOperation;
            if (groupOperation != null)
            {
                this.CreateRecursiveOperationCall(list, groupOperation.LeftOperation);
                this.CreateRecursiveOperationCall(list, groupOperation.RightOperation);
            }
        }

        private void ExecuteApplyFilterCommand()
        {
            // ValidateFilterItems calls Validate on every row rather than stopping at the first
            // failure. On failure the dropdown opens, the first invalid row is focused, and no
            // data is requested.
            if (this.ValidateFilterItems())
            {
                FilterCriteria filterCriteria = this.FilterCriteria;
                if (!string.IsNullOrEmpty(this.GlobalSearchValue))
                {
                    filterCriteria.GlobalSearchValue = this.GlobalSearchValue;
                }

                this.OnGetDataDelegate(filterCriteria);
            }
            else
            {
                this.FilterDropDownOpen = true;
                this.FocusFirstInvalidField();
            }
        }

        private void ExecuteRefreshCommand()
        {
            // The refresh delegate, when set, gets the criteria first; the apply step below then
            // runs regardless, so with both delegates set each is called once, and only the apply
            // step adds the global search value.
            if (this.GetRefreshDataDelegate != null)
            {
                FilterCriteria filterCriteria = this.FilterCriteria;
                this.GetRefreshDataDelegate(filterCriteria);
            }

            this.ExecuteApplyFilterCommand();
        }

        private bool ValidateFilterItems()
        {
            bool isAllValid = true;
            foreach (TelvimexFilterItemViewModel filterItem in this.FilterItems)
            {
                if (!filterItem.Validate())
                {
                    isAllValid = false;
                }
            }

            return isAllValid;
        }

        /// <summary>
        /// Left-folds the complete rows into AND groups, skipping rows without a field or operator.
        /// Example: rows A, B, C give GroupOperation(GroupOperation(A, B), C); a single complete
        /// row is returned as itself, and none gives null.
        /// </summary>
        private Operation CreateFilterOperation()
        {
            Operation resultOperation = null;

            foreach (TelvimexFilterItemViewModel filterItem in this.FilterItems)
            {
                if ((filterItem.SelectedField != null) && (filterItem.SelectedOperator != null))
                {
                    BinaryOperation currentOperation = new BinaryOperation(filterItem.SelectedField, filterItem.Value, filterItem.SelectedOperator);
                    if (resultOperation == null)
                    {
                        resultOperation = currentOperation;
                    }
                    else
                    {
                        resultOperation = new GroupOperation(resultOperation, currentOperation, GroupOperator.And);
                    }
                }
            }

            return resultOperation;
        }
        #endregion Filter Criteria

        #region View Save/Delete

        private void ExecuteDeleteFilterCommand()
        {
            // The runner's callback shows a callout only when the activity sequence itself failed;
            // a failed store call is reported inside DeleteFilterActivity.
            ActivityRunner.Execute(
                this.DeleteFilterActivity(),
                callback =>
                {
                    if (callback.HasFailed)
                    {
                        this.calloutService.ShowCallout(
                            string.Empty, UIResources.FilterCriteriaDeleteActivityFailed, new CalloutConfiguration { StaysOpen = false });
                    }
                });
        }

        /// <summary>
        /// An iterator run by ActivityRunner: the yield hands the store call over and execution
        /// resumes once it completes. The selected view's DisplayText and group key are sent as
        /// name and type.
        /// </summary>
        private IEnumerable<IActivity> DeleteFilterActivity()
        {
            var asyncCallbackActivity =
                new AsyncQueryCallbackActivity<string>(
                    callback =>
                    this.filterStore.BeginDeleteFilterCriteria(
                        this.ViewIdentifier, this.selectedFilterView.DisplayText, (FilterViewType)this.selectedFilterView.GroupKey, callback),
                    false);

            yield return asyncCallbackActivity;

            // On success the entry is removed and the selection falls back to the default view if
            // it is still listed, else All; the SelectedFilterView setter then reloads the rows
            // and data.
            if (asyncCallbackActivity.HasSucceeded)
            {
                // Update List
                this.filterDictionary.Remove(this.selectedFilterView);
                this.OnPropertyChanged(() => this.FilterViewList);

                var filterView =
                    this.FilterViewList.FirstOrDefault(f => object.Equals(f.Identifier, this.defaultFilterViewName));

                if ((this.defaultFilterViewName != null) && (filterView != null))
                {
                    this.SelectedFilterView = filterView;
                }
                else
                {
                    this.SelectedFilterView = this.allFilterView;
                }
            }
            else
            {
                // The selection is kept when the store reports failure, so the user stays on the
                // view that could not be deleted.
                this.calloutService.ShowCallout(
                    string.Empty,
                    string.Format(CultureInfo.CurrentCulture, UIResources.FilterCriteriaNotDeleted, this.selectedFilterView.DisplayText),
                    new CalloutConfiguration { StaysOpen = false });
            }
        }

        /// <summary>
        /// Validates and opens the name panel; storing happens later in
        /// ExecuteExpandPanelSaveCommand. The name is prefilled with the last stored view's name,
        /// and if the user may not modify that view's type it becomes the CopyOf text, a space,
        /// then the name. Example: editing Predefined view Open proposes the CopyOf text followed
        /// by Open.
        /// </summary>
        private void ExecuteSaveFilterCommand(FrameworkElement targetElement)
        {
            if (this.ValidateFilterItems())
            {
                string newViewName = this.lastFilterViewName;

                if (!string.IsNullOrEmpty(newViewName))
                {
                    if (!ViewModificationAllowed(this.currentFilterViewType))
                    {
                        newViewName = string.Format(CultureInfo.CurrentCulture, "{0} {1}", UIResources.CopyOf, this.lastFilterViewName);
                    }
                }

                this.NewFilterViewName = newViewName;
                this.IsSaveExpandPanelVisible = true;
            }
            else
            {
                this.FocusFirstInvalidField();
            }
        }

        private void FocusFirstInvalidField()
        {
            // Calls Validate again on each row until the first failure and focuses only that row.
            foreach (TelvimexFilterItemViewModel item in this.FilterItems)
            {
                if (!item.Validate())
                {
                    item.FocusInvalidField();
                    break;
                }
            }
        }

        private void ExecuteExpandPanelSaveCommand()
        {
            // Cleared before the activity starts so only this attempt's outcome is shown.
            this.SaveErrorMessage = null;
            ActivityRunner.Execute(
                this.SaveFilterViewActivity(),
                callback =>
                {
                    if (callback.HasFailed)
                    {
                        this.calloutService.ShowCallout(
                            string.Empty, UIResources.FilterCriteriaSaveActivityFailed, new CalloutConfiguration { StaysOpen = false });
                    }
                });
        }

        private void ExecuteExpandPanelCancelCommand()
        {
            this.SaveErrorMessage = null;
            this.IsSaveExpandPanelVisible = false;
        }

        public string NewFilterViewName
        {
            get
            {
                return this.newFilterViewName;
            }

            set
            {
                // Any change to the name clears the save error and re-announces CanSave, which
                // enables saving only for a non-empty name.
                if (value != this.newFilterViewName)
                {
                    this.newFilterViewName = value;
                    this.SaveErrorMessage = null;

                    this.OnPropertyChanged(() => this.NewFilterViewName);
                    this.OnPropertyChanged(() => this.CanSave);
                }
            }
        }

        public bool CanSave
        {
            get
            {
                return !string.IsNullOrEmpty(this.NewFilterViewName);
            }
        }

        private bool ViewModificationAllowed(FilterViewType filterViewType)
        {
            // && binds before ||: User views may always be modified, Global views only with the
            // authorizer's permission, and Predefined views never.
            return filterViewType == FilterViewType.User || filterViewType == FilterViewType.Global && this.filterAuthorizer.CanModifyGlobalViews;
        }

        /// <summary>
        /// Looks for a listed entry whose string identifier equals the new name. If the user may
        /// modify it, it is deleted first and saving continues only if that succeeds; otherwise an
        /// error naming a Predefined or Global view stops the save. On a successful store the new
        /// entry is added, Custom removed, and the new entry selected.
        /// </summary>
        private IEnumerable<IActivity> SaveFilterViewActivity()
        {
            TelvimexComboBoxGroupItem existingFilterView =
                this.filterDictionary.Keys.FirstOrDefault(item => (string)item.Identifier == this.NewFilterViewName);
            bool storeFilterView = true;

            if (existingFilterView != null)
            {
                if (this.ViewModificationAllowed((FilterViewType)existingFilterView.GroupKey))
                {
                    // Delete the existing view with the same name before storing the new one
                    var deleteCallbackActivity =
                        new AsyncQueryCallbackActivity<string>(
                            callback => this.filterStore.BeginDeleteFilterCriteria(
                                this.ViewIdentifier, existingFilterView.Identifier as string, (FilterViewType)existingFilterView.GroupKey, callback),
                            false);

                    yield return deleteCallbackActivity;

                    if (deleteCallbackActivity.HasSucceeded)
                    {
                        if (this.filterDictionary.Keys.FirstOrDefault(item => item.Identifier == existingFilterView.Identifier) != null)
                        {
                            this.filterDictionary.Remove(existingFilterView);
                            this.OnPropertyChanged(() => this.FilterViewList);
                        }
                    }
                    else
                    {
                        this.SaveErrorMessage = string.Format(
                            CultureInfo.CurrentCulture,
                            UIResources.FilterCriteriaNotSaved,
                            existingFilterView.DisplayText);
                        storeFilterView = false;
                    }
                }
                else
                {
                    storeFilterView = false;
                    if ((FilterViewType)existingFilterView.GroupKey == FilterViewType.Predefined)
                    {
                        this.SaveErrorMessage = string.Format(
                            CultureInfo.CurrentCulture,
                            UIResources.ExistingPredefinedView,
                            existingFilterView.DisplayText);
                    }
                    else
                    {
                        this.SaveErrorMessage = string.Format(
                            CultureInfo.CurrentCulture,
                            UIResources.ExistingGlobalView,
                            existingFilterView.DisplayText);
                    }
                }
            }

            // yield break ends the activity without storing; the error message set above stays
            // visible in the open panel.
            if (!storeFilterView)
            {
                yield break;
            }

            // StoredFilterCriteria builds a new snapshot on every read, so the stored value, the
            // new entry's group key and the dictionary value below are separate snapshots of the
            // same current rows.
            var asyncCallbackActivity =
                new AsyncQueryCallbackActivity<string>(
                    callback => this.filterStore.BeginStoreFilterCriteria(
                        this.ViewIdentifier, this.NewFilterViewName, this.StoredFilterCriteria, callback),
                    false);

            yield return asyncCallbackActivity;

            if (asyncCallbackActivity.HasSucceeded)
            {
                // Update List
                TelvimexComboBoxGroupItem savedFilterView = new TelvimexComboBoxGroupItem
                {
                    DisplayText = this.NewFilterViewName,
                    Identifier = this.NewFilterViewName,
                    GroupKey = this.StoredFilterCriteria.FilterViewType
                };

                this.filterDictionary.Add(savedFilterView, this.StoredFilterCriteria);
                if (this.filterDictionary.ContainsKey(this.customFilterView))
                {
                    this.filterDictionary.Remove(this.customFilterView);
                }

                this.OnPropertyChanged(() => this.FilterViewList);
                // The new entry differs from Custom, so the setter reloads its rows from the saved
                // criteria and calls GetDataDelegate.
                this.SelectedFilterView = this.FilterViewList.FirstOrDefault(f => object.Equals(f.Identifier, this.NewFilterViewName));
                this.OnPropertyChanged(() => this.SelectedFilterView);
                // The panel closes only on success; on failure it stays open showing
                // SaveErrorMessage.
                this.IsSaveExpandPanelVisible = false;
            }
            else
            {
                // Show wrong parameter info
                this.SaveErrorMessage = string.Format(
                    CultureInfo.CurrentCulture,
                    UIResources.FilterCriteriaNotSaved,
                    this.NewFilterViewName);
            }
        }
        #endregion View Save/Delete

        #region Group Item
        public IEnumerable<TelvimexFilterItemGroupViewModel> FilterItemsGroup
        {
            get
            {
                return this.filterItemsGroup;
            }
        }

        public IEnumerable<TelvimexFilterItemSortViewModel> FilterItemsSort
        {
            get
            {
                return this.filterItemsSort;
            }
        }

        private void AddEmptyFilterItemGroupViewModel()
        {
            this.filterItemsGroup.Add(this.CreateFilterItemGroupViewModel(null, true, false));
        }

        private void AddEmptyFilterItemSortViewModel()
        {
            this.filterItemsSort.Add(this.CreateFilterItemSortViewModel(null, true, false));
        }

        private TelvimexFilterItemGroupViewModel CreateFilterItemGroupViewModel(
            FieldMetadata groupField,
            bool isAscending,
            bool isRuntimeCreated = false)
        {
            // Same wiring as filter rows, over groupMetadataFields, with group edits going to
            // FilterItemGroupCriteriaChanged.
            TelvimexFilterItemGroupViewModel result = new TelvimexFilterItemGroupViewModel(this.groupMetadataFields, groupField, isRuntimeCreated)
            {
                IsAscending = isAscending
            };

            result.FilterGroupChanged += this.FilterItemGroupCriteriaChanged;
            result.AddFilterGroupCommand = new DelegateCommand<TelvimexFilterItemGroupViewModel>(this.ExecuteAddFilterGroupCommand);
            result.RemoveFilterGroupCommand = new DelegateCommand<TelvimexFilterItemGroupViewModel>(this.ExecuteRemoveFilterGroupCommand);

            return result;
        }

        private TelvimexFilterItemSortViewModel CreateFilterItemSortViewModel(
            FieldMetadata sortField,
            bool isAscending,
            bool isRuntimeCreated = false)
        {
            // Same wiring as group rows, over sortMetadataFields, with sort edits going to
            // FilterItemSortCriteriaChanged.
            TelvimexFilterItemSortViewModel result = new TelvimexFilterItemSortViewModel(this.sortMetadataFields, sortField, isRuntimeCreated)
                {
                    IsAscending = isAscending
                };

            result.FilterSortChanged += this.FilterItemSortCriteriaChanged;
            result.AddFilterSortCommand = new DelegateCommand<TelvimexFilterItemSortViewModel>(this.ExecuteAddFilterSortCommand);
            result.RemoveFilterSortCommand = new DelegateCommand<TelvimexFilterItemSortViewModel>(this.ExecuteRemoveFilterSortCommand);

            return result;
        }

        private void FilterItemsGroupCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Same button rule as the filter rows: only the last group row shows Add and every row
            // can be removed.
            if (this.filterItemsGroup.Count == 1)
            {
                this.filterItemsGroup[0].ButtonAddIsVisible = true;
                this.filterItemsGroup[0].ButtonRemoveIsEnabled = true;
            }
            else if (this.filterItemsGroup.Count > 1)
            {
                this.filterItemsGroup.ForEach(filterItem =>
                    {
                        filterItem.ButtonAddIsVisible = false;
                        filterItem.ButtonRemoveIsEnabled = true;
                    });

                this.filterItemsGroup.Last().ButtonAddIsVisible = true;
            }
        }

        private void FilterItemsSortCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Same button rule again for the sort rows.
            if (this.filterItemsSort.Count == 1)
            {
                this.filterItemsSort[0].ButtonAddIsVisible = true;
                this.filterItemsSort[0].ButtonRemoveIsEnabled = true;
            }
            else if (this.filterItemsSort.Count > 1)
            {
                this.filterItemsSort.ForEach(filterItem =>
                {
                    filterItem.ButtonAddIsVisible = false;
                    filterItem.ButtonRemoveIsEnabled = true;
                });

                this.filterItemsSort.Last().ButtonAddIsVisible = true;
            }
        }

        /// <summary>
        /// Unlike filter rows, group and sort adds and removes raise no Changing or Changed events
        /// and cannot be cancelled; they append an empty row and switch to Custom.
        /// </summary>
        private void ExecuteAddFilterGroupCommand(TelvimexFilterItemGroupViewModel filterItemViewModel)
        {
            this.AddEmptyFilterItemGroupViewModel();
            this.AddCustomFilteredView();
        }

        private void ExecuteAddFilterSortCommand(TelvimexFilterItemSortViewModel filterItemViewModel)
        {
            this.AddEmptyFilterItemSortViewModel();
            this.AddCustomFilteredView();
        }

        private void ExecuteRemoveFilterGroupCommand(TelvimexFilterItemGroupViewModel filterItemGroupViewModel)
        {
            // Removing the last group row adds an empty one, so the group list keeps at least one
            // row on this path.
            this.filterItemsGroup.Remove(filterItemGroupViewModel);
            if (this.filterItemsGroup.Count == 0)
            {
                this.AddEmptyFilterItemGroupViewModel();
            }

            this.AddCustomFilteredView();
        }

        private void ExecuteRemoveFilterSortCommand(TelvimexFilterItemSortViewModel filterItemSortViewModel)
        {
            this.filterItemsSort.Remove(filterItemSortViewModel);
            if (this.filterItemsSort.Count == 0)
            {
                this.AddEmptyFilterItemSortViewModel();
            }

            this.AddCustomFilteredView();
        }

        private void FilterItemGroupCriteriaChanged(object sender, EventArgs e)
        {
            // Events from rows no longer in the list are ignored. Pushing rows to the DTO list
            // here is what lets FilterCriteria see the new group fields.
            if (this.filterItemsGroup.Contains((TelvimexFilterItemGroupViewModel)sender))
            {
                this.AddCustomFilteredView();

                this.groupCollectionSynchronizer.SynchronizeCollections(SynchronizedCollectionSynchronizationDirection.ViewModelToDto);
            }
        }

        private void FilterItemSortCriteriaChanged(object sender, EventArgs e)
        {
            // Same handling for sort rows, keeping sortCollection in step with the edited rows.
            if (this.filterItemsSort.Contains((TelvimexFilterItemSortViewModel)sender))
            {
                this.AddCustomFilteredView();

                this.sortCollectionSynchronizer.SynchronizeCollections(SynchronizedCollectionSynchronizationDirection.ViewModelToDto);
            }
        }
        #endregion Group ItemAsc

        #region Column Configuration
        public ObservableCollection<DataGridColumn> Columns
        {
            get
            {
                return this.columns;
            }

            // Each assignment takes a new snapshot of the visible layout before any saved
            // configuration is applied, and re-announces IsConfigurationVisible; null clears the
            // snapshot.
            set
            {
                this.columns = value;
                this.initialVisibleColumnsDefinitions = value != null ? this.CreateVisibleColumnDefinitions() : null;
                this.OnPropertyChanged(() => this.IsConfigurationVisible);
            }
        }

        /// <summary>
        /// Layout restored when the All view is selected; when null, the snapshot taken by the
        /// Columns setter is used instead.
        /// </summary>
        public IEnumerable<DataGridColumn> DefaultFilterVisibleColumns { get; set; }

        /// <summary>
        /// Gets the command that opens the column configuration callout.
        /// </summary>
        public ICommand ConfigureColumnCommand
        {
            get
            {
                // A new command is built on each read. When run, it fills a fresh configuration
                // view model with the initial, configurable and currently visible column names,
                // shows it as a modal callout, and on a confirmed close applies the chosen columns
                // and switches to Custom.
                return new DelegateCommand<FrameworkElement>(target =>
                {
                    TelvimexFilterConfigureColumnsViewModel configViewModel = this.configureColumnViewModelFactory();
                    // With Columns null the view model is shown without column data.
                    if (this.Columns != null && configViewModel != null)
                    {
                        configViewModel.InitialVisibleColumnNames = this.initialVisibleColumnsDefinitions.Select(s => s.ColumnName).ToList();
                        configViewModel.ConfigurableColumns = this.CreateConfigurableColumnDefinitions();
                        configViewModel.VisibleColumnNames = this.CreateVisibleColumnDefinitions().Select(s => s.ColumnName).ToList();
                    }

                    ICallout calloutView = this.calloutService.ShowCallout(target, configViewModel, new CalloutConfiguration { IsCloseButtonVisible = false, IsModal = true });

                    calloutView.Closed += (s, a) =>
                    {
                        if (configViewModel.Confirmed)
                        {
                            this.UpdateDataGridColumns(configViewModel.VisibleColumns);
                            this.AddCustomFilteredView();
                        }
                    };
                });
            }
        }

        internal static string GetColumnName(DataGridColumn column)
        {
            // Reads FrameworkElement.NameProperty from the column; a column without a Name gives
            // an empty string so string comparisons do not meet null.
            string name = column.GetValue(FrameworkElement.NameProperty) as string;

            return name ?? string.Empty;
        }

        private IEnumerable<ConfigColumnDefinition> CreateConfigurableColumnDefinitions()
        {
            // Lists every configurable column in collection order, hidden ones included, marking
            // IConfigurableColumn columns flagged as immutable.
            var configurableColumns = this.Columns.Where(this.IsColumnConfigurable);

            return configurableColumns.Select(
                    c =>
                    new ConfigColumnDefinition(ColumnConfigText(c), GetColumnName(c), c is IConfigurableColumn && ((IConfigurableColumn)c).IsImmutableColumn))
                                      .ToList();
        }

        private IEnumerable<ConfigColumnDefinition> CreateDefaultColumnDefinitions()
        {
            // Uses the same configurable filter as CreateConfigurableColumnDefinitions, applied to
            // the default column list instead of Columns.
            if (this.DefaultFilterVisibleColumns != null)
            {
                var configurableColumns = this.DefaultFilterVisibleColumns.Where(this.IsColumnConfigurable);

                return configurableColumns.Select(
                        c =>
                        new ConfigColumnDefinition(ColumnConfigText(c), GetColumnName(c), c is IConfigurableColumn && ((IConfigurableColumn)c).IsImmutableColumn))
                                      .ToList();
            }

            return this.initialVisibleColumnsDefinitions;
        }

        private IEnumerable<ConfigColumnDefinition> CreateVisibleColumnDefinitions()
        {
            // Ordered by DisplayIndex, so the result follows the on-screen order. Example: visible
            // columns A at 2, B at 0 and C at 1 give B, C, A.
            var visibleColumns = this.Columns.OrderBy(c => c.DisplayIndex).Where(this.IsColumnVisible);

            return visibleColumns.Select(c => new ConfigColumnDefinition(ColumnConfigText(c), GetColumnName(c))).ToList();
        }

        private bool IsColumnVisible(DataGridColumn c)
        {
            return this.IsColumnConfigurable(c) && c.Visibility == Visibility.Visible;
        }

        private bool IsColumnConfigurable(DataGridColumn c)
        {
            // A column qualifies when it has config text and either has a Name or is the first
            // unnamed column with config text. So at most one unnamed column qualifies, and name
            // lookups find it by the empty string.
            return ColumnConfigText(c) != null && (!string.IsNullOrEmpty(GetColumnName(c)) || c == this.GetFirstConfigurableColumnWithoutName());
        }

        private DataGridColumn GetFirstConfigurableColumnWithoutName()
        {
            return this.Columns.FirstOrDefault(s => ColumnConfigText(s) != null && string.IsNullOrEmpty(GetColumnName(s)));
        }

        private static string ColumnConfigText(DataGridColumn c)
        {
            // The checkbox column is excluded first, even though its header is non-empty text.
            if (IsCheckBoxHeader(c))
            {
                return null;
            }

            // Prefers the header's string form; IConfigurableColumn text is the fallback when the
            // header is null or renders empty, and a column with neither gives null.
            if (c.Header != null && !string.IsNullOrEmpty(c.Header.ToString()))
            {
                return c.Header.ToString();
            }

            IConfigurableColumn configurableColumn = c as IConfigurableColumn;
            if (configurableColumn != null)
            {
                return configurableColumn.ConfigColumnDisplayText;
            }

            return null;
        }

        private static bool IsCheckBoxHeader(DataGridColumn c)
        {
            // Uses Equals on the header object, so only a header that is that exact string
            // matches, not a control showing the same text.
            return c.Header != null && c.Header.Equals(CheckBoxHeaderName);
        }

        public Visibility IsConfigurationVisible
        {
            get
            {
                // The configure button shows only once Columns has been set.
                if (this.Columns == null)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        public int RefreshButtonUpdateCounter
        {
            get
            {
                return this.refreshButtonUpdateCounter;
            }

            set
            {
                // Every set shows the number as button text in invariant culture and enables
                // refresh only for positive values. Example: 3 shows 3 and enables it; 0 shows 0
                // and disables it.
                this.refreshButtonUpdateCounter = value;
                this.RefreshButtonContent = this.refreshButtonUpdateCounter.ToString(CultureInfo.InvariantCulture.NumberFormat);

                this.OnPropertyChanged(() => this.RefreshButtonUpdateCounter);
                this.IsRefreshButtonEnabled = this.refreshButtonUpdateCounter > 0;

            }
        }

        public string FilterViewId
        {
            get
            {
                // Encodes the selection as a string: null for All or no selection, the builtin
                // custom id for Custom, the external prefix plus the identifier for stored views,
                // and an unknown marker for a non-string identifier. Example: identifier Mine
                // gives cui:filter:external:Mine. TryGetFilterViewFromId reverses it.
                if (this.SelectedFilterView == null)
                {
                    return null;
                }

                if (this.SelectedFilterView == this.AllFilterView)
                {
                    return null;
                }

                if (this.SelectedFilterView == this.CustomFilterView)
                {
                    return "cui:filter:builtin:custom";
                }

                string selectedIdentifier = this.SelectedFilterView.Identifier as string;
                if (this.SelectedFilterView.Identifier != null && selectedIdentifier == null)
                {
                    return "cui:filter:unknown";
                }

                return "cui:filter:external:" + selectedIdentifier;
            }

            set
            {
                TelvimexComboBoxGroupItem filterView;
                // Ids that do not resolve, such as a view not loaded yet, are ignored and the
                // selection stays.
                if (this.TryGetFilterViewFromId(value, out filterView) && this.selectedFilterView != filterView)
                {
                    this.SelectedFilterView = filterView;
                }
            }
        }

        public bool IsPersistenceRestricted
        {
            get
            {
                return this.isPersistenceRestricted;
            }

            set
            {
                if(this.isPersistenceRestricted != value)
                {
                    // Both computed delete properties depend on this, so they are re-announced
                    // with it.
                    this.isPersistenceRestricted = value;
                    this.OnPropertyChanged(() => this.IsPersistenceRestricted);
                    this.OnPropertyChanged(() => this.IsDeleteButtonRestricted);
                    this.OnPropertyChanged(() => this.DeleteButtonRestrictedMessage);
                }
            }
        }

        public string PersistenceRestrictedMessage
        {
            get
            {
                return this.persistenceRestrictedMessage;
            }

            set
            {
                if(this.persistenceRestrictedMessage != value)
                {
                    // DeleteButtonRestrictedMessage can return this text, so it is re-announced
                    // too.
                    this.persistenceRestrictedMessage = value;
                    this.OnPropertyChanged(() => this.PersistenceRestrictedMessage);
                    this.OnPropertyChanged(() => this.DeleteButtonRestrictedMessage);
                }
            }
        }

        /// <summary>
        /// Makes all columns visible, collapses the configurable columns whose names are not in the
        /// list, then orders the listed ones. Example: configurable A, B, C and list [C, A]
        /// collapse B and give C index 0 and A index 1, or 1 and 2 when a checkbox column comes
        /// first.
        /// </summary>
        public void UpdateDataGridColumns(IEnumerable<ConfigColumnDefinition> list)
        {
            Guard.ArgumentIsNotNull(list, () => list);

            if (this.Columns != null)
            {
                // Only configurable columns can be hidden by name; non-configurable ones stay
                // visible after HideColumns.
                var existingColumnNames = this.Columns.Where(this.IsColumnConfigurable).Select(GetColumnName).Except(list.Select(o => o.ColumnName));

                this.HideColumns(existingColumnNames);

                this.OrderColumns(list);
            }
        }
        #endregion Column Configuration

        #region Private helper methods
        /// <summary>
        /// Assigns consecutive DisplayIndex values in list order, starting at 1 when the first
        /// column is the checkbox column so it stays first. A name with no matching configurable
        /// column is skipped without using up an index.
        /// </summary>
        private void OrderColumns(IEnumerable<ConfigColumnDefinition> list)
        {
            int columnIndex = 0;
            if (this.Columns.Count > 0 && IsCheckBoxHeader(this.Columns[0]))
            {
                columnIndex = 1;
            }

            foreach (ConfigColumnDefinition definition in list)
            {
                DataGridColumn dataGridColumn =
                    this.Columns.Where(this.IsColumnConfigurable).FirstOrDefault(o => GetColumnName(o).Equals(definition.ColumnName));
                if (dataGridColumn != null)
                {
                    dataGridColumn.DisplayIndex = columnIndex;
                    columnIndex++;
                }
            }
        }

        private void HideColumns(IEnumerable<string> dif)
        {
            // Every column is made visible first, so a column hidden by an earlier layout
            // reappears unless this list hides it again.
            this.Columns.ForEach(o => o.Visibility = Visibility.Visible);
            foreach (string identifier in dif)
            {
                string name = identifier;
                DataGridColumn dataGridColumn = this.Columns.Where(this.IsColumnConfigurable).FirstOrDefault(o => GetColumnName(o).Equals(name));
                if (dataGridColumn != null)
                {
                    dataGridColumn.Visibility = Visibility.Collapsed;
                }
            }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Handlers run synchronously, so the callers read Cancel and FilterOperation from the
        /// arguments as soon as this returns.
        /// </summary>
        protected virtual void OnFilterCriteriaChanging(FilterCriteriaChangingEventArgs e)
        {
            Guard.ArgumentIsNotNull(e, () => e);

            EventHandler<FilterCriteriaChangingEventArgs> handler = this.FilterCriteriaChanging;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Called after a filter row was added, removed or edited; group and sort edits do not call
        /// it.
        /// </summary>
        protected virtual void OnFilterCriteriaChanged(FilterCriteriaChangedEventArgs e)
        {
            Guard.ArgumentIsNotNull(e, () => e);

            EventHandler<FilterCriteriaChangedEventArgs> handler = this.FilterCriteriaChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion
    }
}
