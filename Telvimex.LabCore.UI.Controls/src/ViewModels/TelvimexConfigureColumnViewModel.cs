namespace Telvimex.LabCore.UI.Controls.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Collections;
    using Dispatching;
    using Filter;
    using Tracing;
    using UI.Controls.CalloutService;
    using UI.Controls.Controls;
    using Visibility = System.Windows.Visibility;

    /// <summary>
    /// Contains the logic for the GA Configure Columns dialog.
    /// </summary>
    [ViewModel("TelvimexConfigureColumnViewModel")]
    public class TelvimexConfigureColumnViewModel : ConfigureColumnsViewModelBase
    {
        /// <summary>
        /// Column header text that marks the selection checkbox column; such a column gets no
        /// config text, so it is never configurable and is skipped when display indexes are
        /// assigned.
        /// </summary>
        private const string CheckBoxHeaderName = "CheckboxHeader";

        private readonly ICalloutService calloutService;

        private string tableUniqueId;

        private ObservableCollection<DataGridColumn> columns;

        private SortDescription sortDescription;

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexConfigureColumnViewModel"/> class.
        /// </summary>
        public TelvimexConfigureColumnViewModel()
        {
            // The locator can be null, for example at design time. In that case calloutService
            // stays null and ConfigureColumnCommand cannot open a callout.
            if (ServiceLocator.Current != null)
            {
                this.calloutService = ServiceLocator.Current.TryResolve<ICalloutService>();
            }
        }

        /// <summary>
        /// Gets or sets the columns.
        /// </summary>
        public ObservableCollection<DataGridColumn> Columns
        {
            get
            {
                return this.columns;
            }

            set
            {
                // The initial visible set is captured only once, from the first non-null
                // collection, because SaveInitialVisibleColumnNames does nothing after
                // InitialVisibleColumnNames is set.
                this.columns = value;
                this.OnPropertyChanged(() => this.Columns);

                if (value != null)
                {
                    this.SaveInitialVisibleColumnNames();
                }
            }
        }

        /// <summary>
        /// Gets or sets the table unique id.
        /// </summary>
        public string TableUniqueId
        {
            get
            {
                return this.tableUniqueId;
            }

            set
            {
                this.tableUniqueId = value;
                this.OnPropertyChanged(() => this.TableUniqueId);

                if (!string.IsNullOrEmpty(value))
                {
                    // Setting a non-empty id starts an asynchronous load of the saved layout. A
                    // null or empty id keeps the columns as they are.
                    var service = ServiceLocator.Current.Resolve<IColumnConfigurationStore>();
                    service.BeginRetrieveColumnConfiguration(
                    value,
                    result =>
                    {
                        if (result.HasFailed)
                        {
                            Tracer.Write(Category.Warning, result.Error, "Failed to retrieve column configuration.");
                        }
                        else if (result.Data != null && result.Data.ConfigColumnDefinitionCollection != null)
                        {
                            // The callback may not run on the UI thread, so the column changes are
                            // marshalled through the dispatcher.
                            UIDispatcher.Instance.BeginInvoke(() => this.UpdateDataGridColumns(result.Data.ConfigColumnDefinitionCollection));
                        }
                    });
                }
            }
        }
        /// <summary>
        /// Gets or sets the sort operations.
        /// </summary>
        public SortDescription SortDescription
        {
            get
            {
                return this.sortDescription;
            }

            set
            {
                this.sortDescription = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the save settings command.
        /// </summary>
        public ICommand SaveSettingsCommand
        {
            get
            {
                // Each read returns a new command instance.
                return new DelegateCommand(this.SaveSettings);
            }
        }

        /// <summary>
        /// Gets the configure column command.
        /// </summary>
        public ICommand ConfigureColumnCommand
        {
            get
            {
                return new DelegateCommand<FrameworkElement>(target =>
                {
                    if (this.Columns != null)
                    {
                        // The dialog lists are rebuilt from the grid's current state every time it
                        // opens, so the dialog always starts from what is really shown.
                        this.ConfigurableColumns = this.CreateConfigurableColumnDefinitions().ToList();
                        this.VisibleColumnNames = this.CreateVisibleColumnDefinitions().Select(s => s.ColumnName).ToList();
                    }

                    var callout = this.calloutService.ShowCallout(target, this, new CalloutConfiguration { IsCloseButtonVisible = false, IsModal = true });
                    callout.Closed += (s, a) =>
                    {
                        // Columns change only when the user confirms, but settings are saved on
                        // every close, including cancel.
                        if (this.Confirmed)
                        {
                            this.UpdateDataGridColumns(this.VisibleColumns);
                        }

                        this.SaveSettings();

                        // Checked selections are cleared so the next opening starts with nothing
                        // checked.
                        this.CheckedVisibleColumns = new ObservableCollection<ConfigColumnDefinition>();
                        this.CheckedAvailableColumns = new ObservableCollection<ConfigColumnDefinition>();
                    };
                });
            }
        }

        /// <summary>
        /// Sorts the visble column by index.
        /// </summary>
        /// <param name="list">The list of columns.</param>
        public void UpdateDataGridColumns(IEnumerable<ConfigColumnDefinition> list)
        {
            Guard.ArgumentIsNotNull(list, () => list);

            if (this.Columns != null)
            {
                // Configurable columns whose names do not appear in the list are the ones to hide.
                // Example: columns A, B, C with list [C, A] hides B.
                var dif = this.Columns.Where(this.IsColumnConfigurable).Select(GetColumnName).Except(list.Select(o => o.ColumnName));

                // Hiding must come before ordering, because ordering only moves the columns that
                // appear in the list.
                this.HideColumns(dif);
                this.OrderColumns(list);
            }
        }

        /// <summary>
        /// Saves the name of the initial visible column.
        /// </summary>
        private void SaveInitialVisibleColumnNames()
        {
            if (this.InitialVisibleColumnNames == null)
            {
                var col = this.Columns.Where(this.IsColumnConfigurable).Where(x => x.Visibility.Equals(Visibility.Visible)).Select(GetColumnName);
                this.InitialVisibleColumnNames = new List<string>(col);
            }
        }

        private void SaveSettings()
        {
            if (!string.IsNullOrEmpty(this.TableUniqueId))
            {
                var service = ServiceLocator.Current.Resolve<IColumnConfigurationStore>();
                service.BeginStoreColumnConfiguration(
                    this.TableUniqueId,
                    new ColumnConfiguration
                        {
                            ConfigColumnDefinitionCollection = new ConfigColumnDefinitionCollection(this.VisibleColumns ?? Enumerable.Empty<ConfigColumnDefinition>()),
                            SortDescription = this.SortDescription
                        },
                    result =>
                    {
                        if (result.Error != null)
                        {
                            Tracer.Write(Category.Warning, result.Error, "Could not load column configuration.");
                        }
                    });
            }
        }

        /// <summary>
        /// Orders the columns.
        /// </summary>
        /// <param name="list">The list.</param>
        private void OrderColumns(IEnumerable<ConfigColumnDefinition> list)
        {
            // This assumes that the list contains all of the columns, in the correct order
            // !IMPORTANT!: The display index is immediately modified when is updated. 
            // This requires that all items before the item being updated are correctly ordered BEFORE the update.
            // Case: 1, 0, 2, 3. If we update index number 2 then, DataGridColumn collection will look like: 2, 1, ...
            // therefore on the second iteration we have a wrong column for the update.
            // Solution, sort the list items.
            var i = 0;
            // A leading checkbox column keeps index 0, so configured columns are numbered from 1.
            if (this.Columns.Count > 0 && IsCheckBoxHeader(this.Columns[0]))
            {
                i = 1;
            }

            foreach (var definition in list)
            {
                // List names that match no column are skipped without advancing i, so the indexes
                // stay contiguous.
                var col = this.Columns.Where(this.IsColumnConfigurable).FirstOrDefault(o => GetColumnName(o).Equals(definition.ColumnName));

                if (col != null)
                {
                    col.DisplayIndex = i;
                    i++;
                }
            }
        }

        /// <summary>
        /// Hides the columns listed in dif.
        /// </summary>
        /// <param name="dif">The dif list.</param>
        private void HideColumns(IEnumerable<string> dif)
        {
            // Every column, including non-configurable ones, is made visible first, so a column
            // hidden by an earlier layout becomes visible again unless it is in dif.
            this.Columns.ForEach(o => o.Visibility = Visibility.Visible);

            foreach (var name in dif)
            {
                var col = this.Columns.Where(this.IsColumnConfigurable).FirstOrDefault(o => GetColumnName(o).Equals(name));

                if (col != null)
                {
                    col.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Creates list of ConfigColumnDefinition with columns that extends of IConfigurableColumn and sets IsVisible.
        /// </summary>
        /// <returns>The <see cref="IEnumerable"/> of <see cref="ConfigColumnDefinition"/>.</returns>
        private IEnumerable<ConfigColumnDefinition> CreateConfigurableColumnDefinitions()
        {
            var list = this.Columns.Where(this.IsColumnConfigurable)
                .Select(c =>
                        new ConfigColumnDefinition(ColumnConfigText(c), GetColumnName(c), (c is IConfigurableColumn && ((IConfigurableColumn)c).IsImmutableColumn))).ToList();
            return list;
        }

        /// <summary>
        /// Creates the visible column definitions.
        /// </summary>
        /// <returns>The <see cref="IEnumerable"/> of <see cref="ConfigColumnDefinition"/>.</returns>
        private IEnumerable<ConfigColumnDefinition> CreateVisibleColumnDefinitions()
        {
            // Sorting by DisplayIndex keeps the on-screen order rather than the collection order.
            var list = this.Columns.OrderBy(c => c.DisplayIndex).Where(this.IsColumnVisible)
                .Select(c => new ConfigColumnDefinition(ColumnConfigText(c), GetColumnName(c)))
                .ToList();
            return list;
        }

        /// <summary>
        /// Determines whether the specified c is visible.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        private bool IsColumnVisible(DataGridColumn c)
        {
            return this.IsColumnConfigurable(c) && c.Visibility == Visibility.Visible;
        }

        /// <summary>
        /// Determines whether the specified c is configurable.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        private bool IsColumnConfigurable(DataGridColumn c)
        {
            /* Implementation note:
             * There is a global checkbox in the column collection which is invisible and contains no valuable information.
             * Since all columns need to be identified by the Name property, which we can't guarantee to be correctly set, we identify the first column as the global checkbox column by its property.
             * My concern is that there could be a WPF bug: If the global checkbox could NOT be the first configurable column at all, this could proof worthless. (Tested only with .NET 4.5)
             * Luckily this is not enforced so far and if it happens it seems to work with this filter. Issue is that it is configurable and deselectable by the user and can't be brought back since we add the
             * global checkbox again after saving the settings. Same applies for resetting the column configuration via the button in a column configure dialog.
             * */
            return ColumnConfigText(c) != null && (!string.IsNullOrEmpty(GetColumnName(c)) || c == this.GetFirstConfigurableColumnWithoutName());
        }

        /// <summary>
        /// Gets the first configurable column without a name.
        /// </summary>
        /// <returns>The <see cref="DataGridColumn"/>.</returns>
        private DataGridColumn GetFirstConfigurableColumnWithoutName()
        {
            // Only the first unnamed column with config text can count as configurable; later
            // unnamed ones are always excluded.
            return this.Columns.FirstOrDefault(s => ColumnConfigText(s) != null && string.IsNullOrEmpty(GetColumnName(s)));
        }

        /// <summary>
        /// Gets the column name safely.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns>The <see cref="string"/>.</returns>
        private static string GetColumnName(DataGridColumn column)
        {
            // Name is read through the dependency property, because DataGridColumn is not a
            // FrameworkElement. Null becomes an empty string so callers can compare without a null
            // check.
            string columnName = column.GetValue(FrameworkElement.NameProperty) as string;
            return columnName ?? string.Empty;
        }

        /// <summary>
        /// Returns the name of the column to be configurable.
        /// </summary>
        /// <param name="c">The column.</param>
        /// <returns>The <see cref="string"/>.</returns>
        private static string ColumnConfigText(DataGridColumn c)
        {
            if (IsCheckBoxHeader(c))
            {
                return null;
            }

            // A non-empty header wins over ConfigColumnDisplayText. A null result marks the column
            // as not configurable.
            if (c.Header != null && !string.IsNullOrEmpty(c.Header.ToString()))
            {
                return c.Header.ToString();
            }

            var column = c as IConfigurableColumn;
            if (column != null)
            {
                return column.ConfigColumnDisplayText;
            }

            return null;
        }

        /// <summary>
        /// Determines whether the specified column is the on column header.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <returns><c>true</c> or <c>false</c>.</returns>
        private static bool IsCheckBoxHeader(DataGridColumn c)
        {
            return c.Header != null && c.Header.Equals(CheckBoxHeaderName);
        }

        /// <summary>
        /// Gets the tracer.
        /// </summary>
        /// <value>The tracer.</value>
        private static ITracer Tracer
        {
            get
            {
                // A new tracer is created on each access.
                return global::Telvimex.LabCore.Tracing.Tracer.Create<Callout>();
            }
        }
    }
}
