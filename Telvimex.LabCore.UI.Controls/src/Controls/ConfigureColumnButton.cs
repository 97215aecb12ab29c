/*
 * Button that ties a column-configuration view model to a TelvimexTable and persists the table's
 * sort state. Assigning AssignedTable copies an id and the table's columns onto the button. For
 * tables that allow column configuration, it also replaces the header click command. Each accepted
 * header click looks up the matching sort description in the table's collection view and stores it
 * in SortDescription. A change of that value queues SaveSettingsCommand on the dispatcher.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.ViewModels;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class ConfigureColumnButton : Button
    {
        public static readonly DependencyProperty AssignedTableProperty =
            DependencyProperty.Register("AssignedTable", typeof(TelvimexTable), typeof(ConfigureColumnButton),
             new PropertyMetadata(null, AssignedTableChanged));

        public static readonly DependencyProperty UniqueIdProperty =
            DependencyProperty.Register("UniqueId", typeof(string), typeof(ConfigureColumnButton),
             new PropertyMetadata(null));

        public static readonly DependencyProperty TableColumnsProperty =
            DependencyProperty.Register("TableColumns", typeof(ObservableCollection<DataGridColumn>), typeof(ConfigureColumnButton),
             new PropertyMetadata(null));

        public static readonly DependencyProperty SortDescriptionProperty =
            DependencyProperty.Register("SortDescription", typeof(SortDescription), typeof(ConfigureColumnButton),
                new PropertyMetadata(new SortDescription(), SortDescriptionChanged));

        public static readonly DependencyProperty SaveSettingsCommandProperty =
            DependencyProperty.Register("SaveSettingsCommand", typeof(ICommand), typeof(ConfigureColumnButton),
                new PropertyMetadata(null));

        public ConfigureColumnButton()
        {
            // Replaces any inherited DataContext, so bindings inside the button resolve against
            // this view model rather than the surrounding view's.
            DataContext = new TelvimexConfigureColumnViewModel();
        }

        public ICommand SaveSettingsCommand
        {
            get { return (ICommand)GetValue(SaveSettingsCommandProperty); }
            set { SetValue(SaveSettingsCommandProperty, value); }
        }

        public SortDescription SortDescription
        {
            get { return (SortDescription)GetValue(SortDescriptionProperty); }
            set { SetValue(SortDescriptionProperty, value); }
        }

        public ObservableCollection<DataGridColumn> TableColumns
        {
            get { return (ObservableCollection<DataGridColumn>)GetValue(TableColumnsProperty); }
            set { SetValue(TableColumnsProperty, value); }
        }

        public string UniqueId
        {
            get { return (string)GetValue(UniqueIdProperty); }
            set { SetValue(UniqueIdProperty, value); }
        }

        public TelvimexTable AssignedTable
        {
            get { return (TelvimexTable)GetValue(AssignedTableProperty); }
            set { SetValue(AssignedTableProperty, value); }
        }

        private static void AssignedTableChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Clearing the table returns here, so UniqueId and TableColumns keep the values taken
            // from the previous table.
            if (args.NewValue == null)
            {
                return;
            }

            var button = sender as ConfigureColumnButton;
            if (button == null)
            {
                return;
            }

            // UniqueId is derived by ViewId from the new table, not supplied by the caller.
            button.UniqueId = ViewId.GetUniqueId((DependencyObject)args.NewValue);
            button.TableColumns = button.AssignedTable.Columns;

            var table = args.NewValue as TelvimexTable;
            if (table == null || !table.CanConfigureColumn)
            {
                return;
            }

            // The sort flag is saved before the click action is set and written back after, so the
            // table ends with its previous CanUserSortColumns value.
            var sort = table.CanUserSortColumns;
            table.ColumnHeaderClickAction = ColumnHeaderClickAction.ClickOnly;
            table.CanUserSortColumns = sort;
            // The command captures both table and button; it ignores clicks when the table has
            // sorting off or the column cannot be sorted.
            table.ColumnHeaderClickedCommand = new DelegateCommand<DataGridColumn>(column =>
            {
                if (!table.CanUserSortColumns || !column.CanUserSort)
                {
                    return;
                }

                var source = EnsureTableCollectionView(table);
                if (source == null)
                {
                    return;
                }

                // A dependency property only raises its callback when the new value differs, so
                // clicking a column whose sort description is unchanged does not trigger a save.
                var sortDescription = ExtractSortDescription(column, source);
                button.SortDescription = sortDescription;
            });
        }

        /// <summary>
        /// Returns the table's ItemsSource as a view, wrapping a plain source in its default view
        /// and assigning that view back so later calls find it directly; returns null for a null
        /// table or when no view is obtained.
        /// </summary>
        private static ICollectionView EnsureTableCollectionView(TelvimexTable table)
        {
            if (table == null)
            {
                return null;
            }

            var view = table.ItemsSource as ICollectionView;
            if (view != null)
            {
                return view;
            }

            view = CollectionViewSource.GetDefaultView(table.ItemsSource);
            if (view != null)
            {
                table.ItemsSource = view;
            }

            return view;
        }

        private static SortDescription ExtractSortDescription(DataGridColumn column, ICollectionView source)
        {
            var sortMemberPath = GetSortDescription(column);
            // Matches the column key case-insensitively, e.g. key "Name" matches PropertyName
            // "name"; when nothing matches, FirstOrDefault yields default(SortDescription) with a
            // null PropertyName.
            var availableDescriptions = source.SortDescriptions
                .FirstOrDefault(description => description.PropertyName.Equals(sortMemberPath, StringComparison.OrdinalIgnoreCase));
            return availableDescriptions;
        }

        /// <summary>
        /// Editable Telvimex columns are keyed by ColumnIdentifier, every other column by its
        /// SortMemberPath.
        /// </summary>
        private static string GetSortDescription(DataGridColumn column)
        {
            var configurableColumn = column as TelvimexTableEditableColumnBase;
            if (configurableColumn != null)
            {
                return configurableColumn.ColumnIdentifier;
            }

            return column.SortMemberPath;
        }

        private static void SortDescriptionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var button = sender as ConfigureColumnButton;
            if (button != null)
            {
                // Execution is queued on the dispatcher rather than run inside the property
                // callback, so the save runs after the current change completes; a null command is
                // skipped at that point.
                button.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (button.SaveSettingsCommand != null)
                    {
                        button.SaveSettingsCommand.Execute(null);
                    }
                }));
            }
        }
    }
}
