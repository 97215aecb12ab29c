using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>What a click on a column header does.</summary>
    public enum ColumnHeaderClickAction
    {
        /// <summary>The grid sorts by the column.</summary>
        Sort,
        /// <summary>Only <see cref="TelvimexTable.ColumnHeaderClickedCommand"/> runs; the grid does not sort.</summary>
        ClickOnly
    }

    /// <summary>
    /// The table of the style guide, a data grid with: an activated item (the row whose details are
    /// shown), a focused item, drill-down on a row (<see cref="DrilldownCommand"/>), selection
    /// through rows and group headers reported with the added and removed items, group header
    /// templates per group level, configurable columns and column header clicks.
    /// </summary>
    public class TelvimexTable : DataGrid
    {
        public static readonly DependencyProperty ActivatedItemProperty =
            DependencyProperty.Register("ActivatedItem", typeof(object), typeof(TelvimexTable), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty DrilldownCommandProperty =
            DependencyProperty.Register("DrilldownCommand", typeof(ICommand), typeof(TelvimexTable), new PropertyMetadata(null));

        public static readonly DependencyProperty InternalDrilldownCommandProperty =
            DependencyProperty.Register("InternalDrilldownCommand", typeof(ICommand), typeof(TelvimexTable), new PropertyMetadata(null));

        public static readonly DependencyProperty MaxRowHeightProperty =
            DependencyProperty.Register("MaxRowHeight", typeof(double), typeof(TelvimexTable), new PropertyMetadata(double.PositiveInfinity));

        public static readonly DependencyProperty ShowRowCheckBoxesProperty =
            DependencyProperty.Register("ShowRowCheckBoxes", typeof(bool), typeof(TelvimexTable), new PropertyMetadata(false));

        public static readonly DependencyProperty ShowGroupHeaderCheckBoxesProperty =
            DependencyProperty.Register("ShowGroupHeaderCheckBoxes", typeof(bool), typeof(TelvimexTable), new PropertyMetadata(false));

        public static readonly DependencyProperty SingleGroupStyleProperty =
            DependencyProperty.Register("SingleGroupStyle", typeof(Style), typeof(TelvimexTable), new PropertyMetadata(null));

        public static readonly DependencyProperty CanConfigureColumnProperty =
            DependencyProperty.Register("CanConfigureColumn", typeof(bool), typeof(TelvimexTable), new PropertyMetadata(false));

        public static readonly DependencyProperty ColumnHeaderClickActionProperty =
            DependencyProperty.Register("ColumnHeaderClickAction", typeof(ColumnHeaderClickAction), typeof(TelvimexTable), new PropertyMetadata(ColumnHeaderClickAction.Sort));

        public static readonly DependencyProperty ColumnHeaderClickedCommandProperty =
            DependencyProperty.Register("ColumnHeaderClickedCommand", typeof(ICommand), typeof(TelvimexTable), new PropertyMetadata(null));

        public static readonly DependencyProperty SwitchCellIntoEditModeCommandProperty =
            DependencyProperty.Register("SwitchCellIntoEditModeCommand", typeof(ICommand), typeof(TelvimexTable), new PropertyMetadata(null));

        private static readonly DependencyPropertyKey HasSelectedItemsPropertyKey =
            DependencyProperty.RegisterReadOnly("HasSelectedItems", typeof(bool), typeof(TelvimexTable), new PropertyMetadata(false));

        public static readonly DependencyProperty HasSelectedItemsProperty = HasSelectedItemsPropertyKey.DependencyProperty;

        /// <summary>The checked state of each group header check box, by group.</summary>
        private readonly Dictionary<CollectionViewGroup, bool?> groupChecking = new Dictionary<CollectionViewGroup, bool?>();
        private int selectedItemsChangingLevel;
        private bool isUpdatingCellSelection;

        static TelvimexTable()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexTable), new FrameworkPropertyMetadata(typeof(TelvimexTable)));
        }

        public TelvimexTable()
        {
            GroupHeaderTemplates = new ObservableCollection<DataTemplate>();
            AllowShiftSelection = true;
            InternalDrilldownCommand = new DelegateCommand<object>(item =>
            {
                ActivatedItem = item;
                FocusedItem = item;
                RaiseDrilldown();
            });
            AddHandler(DataGridColumnHeader.ClickEvent, new RoutedEventHandler(OnColumnHeaderClick));
        }

        /// <summary>Raised when a row is drilled down into.</summary>
        public event EventHandler Drilldown;

        /// <summary>The item whose details are shown (marked in its row).</summary>
        public object ActivatedItem
        {
            get { return GetValue(ActivatedItemProperty); }
            set { SetValue(ActivatedItemProperty, value); }
        }

        /// <summary>Runs with the activated item when a row is drilled down into.</summary>
        public ICommand DrilldownCommand
        {
            get { return (ICommand)GetValue(DrilldownCommandProperty); }
            set { SetValue(DrilldownCommandProperty, value); }
        }

        /// <summary>The command the drill-down buttons of the rows run with their item.</summary>
        public ICommand InternalDrilldownCommand
        {
            get { return (ICommand)GetValue(InternalDrilldownCommandProperty); }
            set { SetValue(InternalDrilldownCommandProperty, value); }
        }

        public double MaxRowHeight
        {
            get { return (double)GetValue(MaxRowHeightProperty); }
            set { SetValue(MaxRowHeightProperty, value); }
        }

        public bool ShowRowCheckBoxes
        {
            get { return (bool)GetValue(ShowRowCheckBoxesProperty); }
            set { SetValue(ShowRowCheckBoxesProperty, value); }
        }

        public bool ShowGroupHeaderCheckBoxes
        {
            get { return (bool)GetValue(ShowGroupHeaderCheckBoxesProperty); }
            set { SetValue(ShowGroupHeaderCheckBoxesProperty, value); }
        }

        /// <summary>The style of the groups of a table that selects one group at a time.</summary>
        public Style SingleGroupStyle
        {
            get { return (Style)GetValue(SingleGroupStyleProperty); }
            set { SetValue(SingleGroupStyleProperty, value); }
        }

        /// <summary>Whether the user can choose the columns shown (see <see cref="ConfigureColumnButton"/>).</summary>
        public bool CanConfigureColumn
        {
            get { return (bool)GetValue(CanConfigureColumnProperty); }
            set { SetValue(CanConfigureColumnProperty, value); }
        }

        public ColumnHeaderClickAction ColumnHeaderClickAction
        {
            get { return (ColumnHeaderClickAction)GetValue(ColumnHeaderClickActionProperty); }
            set { SetValue(ColumnHeaderClickActionProperty, value); }
        }

        /// <summary>Runs with the column whose header was clicked.</summary>
        public ICommand ColumnHeaderClickedCommand
        {
            get { return (ICommand)GetValue(ColumnHeaderClickedCommandProperty); }
            set { SetValue(ColumnHeaderClickedCommandProperty, value); }
        }

        /// <summary>Asked (with a cancelable argument) whether a cell of an editable column may go into edit mode.</summary>
        public ICommand SwitchCellIntoEditModeCommand
        {
            get { return (ICommand)GetValue(SwitchCellIntoEditModeCommandProperty); }
            set { SetValue(SwitchCellIntoEditModeCommandProperty, value); }
        }

        public bool HasSelectedItems
        {
            get { return (bool)GetValue(HasSelectedItemsProperty); }
            private set { SetValue(HasSelectedItemsPropertyKey, value); }
        }

        /// <summary>Whether a shift click selects the range of rows up to the clicked one.</summary>
        public bool AllowShiftSelection { get; set; }

        /// <summary>The item of the row that has the focus.</summary>
        public object FocusedItem { get; set; }

        /// <summary>The templates of the group headers, one per group level (the last serves deeper levels).</summary>
        public ObservableCollection<DataTemplate> GroupHeaderTemplates { get; private set; }

        /// <summary>The scroll viewer of the template ("DG_ScrollViewer").</summary>
        public ScrollViewer ScrollViewer { get; private set; }

        protected bool IsSelectedItemsChanging
        {
            get { return selectedItemsChangingLevel > 0; }
        }

        protected virtual bool InternalShowGroupHeaderCheckBoxes
        {
            get { return ShowGroupHeaderCheckBoxes; }
        }

        /// <summary>The checked state of the header check box of the group: all items selected, none, or some (null).</summary>
        public bool? GetGroupChecking(CollectionViewGroup group)
        {
            bool? value;
            return group != null && groupChecking.TryGetValue(group, out value) ? value : false;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ScrollViewer = GetTemplateChild("DG_ScrollViewer") as ScrollViewer;
        }

        /// <summary>Selects the first row when nothing is selected yet.</summary>
        public virtual void SelectFirstRowIfHasItems()
        {
            if (Items.Count > 0 && SelectedItems.Count == 0)
            {
                SelectItem(Items[0]);
            }
        }

        /// <summary>Selects or deselects all rows.</summary>
        public void SelectAllItems(bool select)
        {
            if (select)
            {
                if (SelectionMode == DataGridSelectionMode.Single)
                {
                    SelectFirstRowIfHasItems();
                }
                else
                {
                    SelectAll();
                }
            }
            else
            {
                UnselectAll();
            }
            UpdateGroupChecking();
        }

        /// <summary>Adds the item to the selection (or makes it the selection in single selection mode).</summary>
        public void SelectItem(object item)
        {
            if (item == null)
            {
                return;
            }
            if (SelectionMode == DataGridSelectionMode.Single)
            {
                SelectedItem = item;
            }
            else if (!SelectedItems.Contains(item))
            {
                SelectedItems.Add(item);
            }
        }

        /// <summary>Selects (or deselects) the item and, when selected, makes it the activated item; false when the table does not hold it.</summary>
        public bool TrySelectAndActivateItem(object item, bool select)
        {
            if (item == null || !Items.Contains(item))
            {
                return false;
            }
            if (select)
            {
                SelectItem(item);
                ActivatedItem = item;
                FocusedItem = item;
            }
            else
            {
                if (SelectionMode == DataGridSelectionMode.Single)
                {
                    if (Equals(SelectedItem, item))
                    {
                        SelectedItem = null;
                    }
                }
                else
                {
                    SelectedItems.Remove(item);
                }
                if (Equals(ActivatedItem, item))
                {
                    ActivatedItem = null;
                }
            }
            UpdateGroupChecking();
            return true;
        }

        /// <summary>Runs <see cref="DrilldownCommand"/> with the activated item and raises <see cref="Drilldown"/>.</summary>
        public void RaiseDrilldown()
        {
            var command = DrilldownCommand;
            var item = ActivatedItem ?? SelectedItem;
            if (command != null && command.CanExecute(item))
            {
                command.Execute(item);
            }
            var handler = Drilldown;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>The items of the group, those of its sub groups included.</summary>
        public IEnumerable<object> GetItemsInCollectionViewGroup(CollectionViewGroup group)
        {
            Guard.ArgumentIsNotNull(group, () => group);
            foreach (var item in group.Items)
            {
                var subGroup = item as CollectionViewGroup;
                if (subGroup != null)
                {
                    foreach (var subItem in GetItemsInCollectionViewGroup(subGroup))
                    {
                        yield return subItem;
                    }
                }
                else
                {
                    yield return item;
                }
            }
        }

        /// <summary>Works out the checked state of each group header check box from the selection.</summary>
        public void UpdateGroupChecking()
        {
            groupChecking.Clear();
            var view = ItemsSource as ICollectionView ?? Items;
            if (view.Groups == null)
            {
                return;
            }
            var selected = new HashSet<object>(SelectedItems.Cast<object>());
            foreach (var group in view.Groups.OfType<CollectionViewGroup>())
            {
                UpdateGroupChecking(group, selected);
            }
            foreach (var groupItem in this.GetDescendants<GroupItem>())
            {
                var group = groupItem.DataContext as CollectionViewGroup;
                if (group != null)
                {
                    groupItem.Tag = GetGroupChecking(group);
                }
            }
        }

        /// <summary>The rows that are realized (shown or about to be shown).</summary>
        public IEnumerable<TelvimexTableRow> GetVisibleTableRows()
        {
            return this.GetDescendants<TelvimexTableRow>().Where(row => row.IsVisible);
        }

        /// <summary>Marks that a row selects its cells, so the cell selection does not change the row selection.</summary>
        public void UpdateCellSelection(bool isUpdating)
        {
            isUpdatingCellSelection = isUpdating;
        }

        protected void BeginSelectedItemsChanging()
        {
            selectedItemsChangingLevel++;
        }

        protected void EndSelectedItemsChanging()
        {
            if (selectedItemsChangingLevel > 0)
            {
                selectedItemsChangingLevel--;
            }
        }

        /// <summary>Called when the items source changed.</summary>
        protected virtual void UpdateItemsSource(IEnumerable newItemsSource)
        {
            groupChecking.Clear();
            if (ActivatedItem != null && (newItemsSource == null || !newItemsSource.Cast<object>().Contains(ActivatedItem)))
            {
                ActivatedItem = null;
            }
        }

        /// <summary>Called when the selection changed, with the added and removed items; the selected item becomes the activated item.</summary>
        protected virtual void OnSelectionChanged(SelectionChangedExtendedEventArgs e)
        {
            Guard.ArgumentIsNotNull(e, () => e);
            if (!IsSelectedItemsChanging && e.AddedItems != null && e.AddedItems.Count > 0)
            {
                ActivatedItem = e.AddedItems[e.AddedItems.Count - 1];
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            HasSelectedItems = SelectedItems.Count > 0;
            if (!isUpdatingCellSelection)
            {
                OnSelectionChanged(new SelectionChangedExtendedEventArgs(e));
                if (!IsSelectedItemsChanging)
                {
                    UpdateGroupChecking();
                }
            }
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            UpdateItemsSource(newValue);
        }

        protected override void OnSorting(DataGridSortingEventArgs eventArgs)
        {
            if (ColumnHeaderClickAction == ColumnHeaderClickAction.ClickOnly)
            {
                eventArgs.Handled = true;
                return;
            }
            base.OnSorting(eventArgs);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TelvimexTableRow(this);
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TelvimexTableRow;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Without shift selection a shift click selects just the clicked row.
            if (!AllowShiftSelection && (System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Shift) != 0)
            {
                var row = UITools.GetFirstParentOfType<DataGridRow>(e.OriginalSource as DependencyObject);
                if (row != null)
                {
                    UnselectAll();
                    SelectItem(row.Item);
                    e.Handled = true;
                    return;
                }
            }
            base.OnPreviewMouseLeftButtonDown(e);
        }

        private bool? UpdateGroupChecking(CollectionViewGroup group, HashSet<object> selected)
        {
            bool any = false;
            bool all = true;
            foreach (var item in group.Items)
            {
                var subGroup = item as CollectionViewGroup;
                bool? state = subGroup != null ? UpdateGroupChecking(subGroup, selected) : selected.Contains(item);
                any |= state != false;
                all &= state == true;
            }
            bool? result = all && group.ItemCount > 0 ? true : (any ? (bool?)null : false);
            groupChecking[group] = result;
            return result;
        }

        private void OnColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            var header = e.OriginalSource as DataGridColumnHeader;
            if (header == null || header.Column == null)
            {
                return;
            }
            var command = ColumnHeaderClickedCommand;
            if (command != null && command.CanExecute(header.Column))
            {
                command.Execute(header.Column);
            }
        }
    }
}
