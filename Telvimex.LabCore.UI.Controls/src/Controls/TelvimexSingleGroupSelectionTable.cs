/*
 * Makes a grouped table select whole groups instead of single rows. Row clicks, header clicks,
 * drilldown, Shift selection and setting SelectedGroupValue all end in SelectGroup. SelectGroup
 * replaces the selection with every item of one CollectionViewGroup and stores that group's Name
 * in SelectedGroupValue. SelectGroup runs its work between BeginSelectedItemsChanging and
 * EndSelectedItemsChanging, and the handlers that call it skip their work while
 * IsSelectedItemsChanging is true, so the property callback and selection events do not re-enter.
 * Attached properties on GroupItem wire header clicks and arrow-key navigation into the table.
 * Static helpers move keyboard focus to a row's first cell, and a converter turns group depth into
 * a left margin.
 */
namespace Telvimex.LabCore.UI.Controls.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    using Telvimex.LabCore.UI.Controls.Tools;

    /// <summary>
    /// A TelvimexTable whose selection is always one whole group, or nothing, and whose
    /// SelectedGroupValue names that group.
    /// </summary>
    public class TelvimexSingleGroupSelectionTable : TelvimexTable
    {
        #region Constructors

        public TelvimexSingleGroupSelectionTable()
        {
            // Rows get no checkboxes and group headers do; Shift range selection is turned off
            // because a selection is never a free range of rows here.
            this.ShowRowCheckBoxes = false;
            this.AllowShiftSelection = false;
            this.SelectionMode = DataGridSelectionMode.Extended;
            this.ShowGroupHeaderCheckBoxes = true;
            // A GroupStyle is needed so that the items are shown grouped; without one the grid
            // shows a flat list and there are no GroupItems for the helpers below to work on.
            this.GroupStyle.Add(new GroupStyle());
            // SelectGroupCommand is read-only from outside, so it can only be set through its key.
            // Its parameter must be a GroupItem whose DataContext is a CollectionViewGroup, or the
            // cast fails.
            this.SetValue(
                SelectGroupCommandKey,
                new DelegateCommand<GroupItem>(group => this.SelectGroup((CollectionViewGroup)group.DataContext)));

            // For a drilldown, the element's group is selected before the drilldown is raised, so
            // handlers already see the whole group selected; focus and activation then return to
            // the element itself.
            this.InternalDrilldownCommand =
                new DelegateCommand<object>(
                    element =>
                {
                    this.SelectGroup(this.GetGroupFromItem(element));
                    this.RaiseDrilldown();
                    this.FocusedItem = element;
                    this.ActivatedItem = element;
                });
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Setting this from outside selects the group whose Name equals the new value. For
        /// example, with groups "A" and "B", setting "B" selects every item of B, and setting "C"
        /// or null clears the selection through SelectGroup(null).
        /// </summary>
        public static readonly DependencyProperty SelectedGroupValueProperty = DependencyProperty.Register(
            "SelectedGroupValue", typeof(object), typeof(TelvimexSingleGroupSelectionTable), new PropertyMetadata(null, SelectedGroupValueChanged));

        public static readonly DependencyPropertyKey SelectGroupCommandKey = DependencyProperty.RegisterReadOnly(
            "SelectGroupCommand", typeof(ICommand), typeof(TelvimexSingleGroupSelectionTable), new PropertyMetadata(null));

        /// <summary>
        /// Exposes the command stored under SelectGroupCommandKey, for bindings such as group
        /// header buttons.
        /// </summary>
        public ICommand SelectGroupCommand
        {
            get { return (ICommand)this.GetValue(SelectGroupCommandKey.DependencyProperty); }
        }

        public object SelectedGroupValue
        {
            get { return this.GetValue(SelectedGroupValueProperty); }
            set { this.SetValue(SelectedGroupValueProperty, value); }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Acts only when there are items and nothing is selected. It selects the first item, then
        /// finds the first row in the visual tree and widens the selection to that row's whole
        /// group.
        /// </summary>
        public override void SelectFirstRowIfHasItems()
        {
            if (this.Items.Count > 0 && this.SelectedItems.Count == 0)
            {
                this.SelectItem(this.Items[0]);
                var firstRow = this.FindControlType<TelvimexTableRow>();
                if (firstRow != null)
                {
                    var parentGroup = firstRow.FindParent<GroupItem>();
                    this.SelectGroup((CollectionViewGroup)parentGroup.DataContext);
                }
            }
        }

        /// <summary>
        /// Despite its name, this is subscribed to the header's MouseLeftButtonDown in
        /// UseSingleGroupChanged. It only acts when the sender's DataContext is a
        /// CollectionViewGroup. It marks the event handled so the press goes no further up the
        /// tree.
        /// </summary>
        internal void RowGroupHeaderMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement frameworkElement = sender as FrameworkElement;
            if (frameworkElement != null)
            {
                CollectionViewGroup viewGroup = frameworkElement.DataContext as CollectionViewGroup;
                if (viewGroup != null)
                {
                    this.SelectGroup(viewGroup);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Header checkbox visibility simply follows ShowGroupHeaderCheckBoxes, which the
        /// constructor turns on.
        /// </summary>
        protected override bool InternalShowGroupHeaderCheckBoxes
        {
            get { return this.ShowGroupHeaderCheckBoxes; }
        }

        /// <summary>
        /// After a new source is set, the remembered group is selected again by its value, so the
        /// selection survives a source swap. If the new source has no group with that Name, the
        /// selection is cleared.
        /// </summary>
        protected override void UpdateItemsSource(IEnumerable newItemsSource)
        {
            base.UpdateItemsSource(newItemsSource);

            if (this.SelectedGroupValue != null && newItemsSource != null)
            {
                this.SelectGroupByGroupValue(this.SelectedGroupValue);
            }
        }

        /// <summary>
        /// The base handling only runs when items were added and the modifier state is neither
        /// exactly Shift nor exactly Control. The comparison is exact equality, so Ctrl+Shift still
        /// passes.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedExtendedEventArgs e)
        {
            LabCore.Guard.ArgumentIsNotNull(e, () => e);

            // do select item in the table itself only on ctrl selection
            // never when all items are selected or selection is cleared
            if (e.AddedItems != null && e.AddedItems.Count > 0 && Keyboard.Modifiers != ModifierKeys.Shift &&
                Keyboard.Modifiers != ModifierKeys.Control)
            {
                base.OnSelectionChanged(e);
            }

            // if a shift selection happens only one group can be
            // sigle group selected so show it explicitly
            if (!this.IsSelectedItemsChanging)
            {
                // With Shift held, the group comes from CurrentItem. The early return skips
                // UpdateGroupChecking because SelectGroup has just done it.
                if (Keyboard.Modifiers == ModifierKeys.Shift)
                {
                    object item = this.CurrentItem;
                    CollectionViewGroup group = this.GetGroupFromItem(item);
                    this.SelectGroup(group);
                    this.FocusedItem = item;
                    this.ActivatedItem = item;
                    return;
                }
                else
                {
                    // For a plain click on a row of group "B", AddedItems[0] is that row's item,
                    // so all of group B gets selected. When nothing was added, SelectedItem is
                    // used instead.
                    object item = (e.AddedItems != null && e.AddedItems.Count > 0) ? e.AddedItems[0] : this.SelectedItem;
                    CollectionViewGroup group = this.GetGroupFromItem(item);
                    this.SelectGroup(group);
                    this.FocusedItem = item;
                    this.ActivatedItem = item;
                }
            }

            // update the group checkboxes
            this.UpdateGroupChecking();
        }

        /// <summary>
        /// Replaces the whole selection with one group. A null group clears the selection and
        /// SelectedGroupValue.
        /// </summary>
        private void SelectGroup(CollectionViewGroup collectionViewGroup)
        {
            try
            {
                // The finally block makes sure EndSelectedItemsChanging runs even if selecting an
                // item throws, so the changing state is not left on and later selection events are
                // not ignored.
                this.BeginSelectedItemsChanging();
                // Both UnselectAll and SelectedItems.Clear are called, so nothing from the
                // previous group stays selected before the new items are added one by one.
                this.UnselectAll();
                this.SelectedItems.Clear();

                if (collectionViewGroup != null)
                {
                    IEnumerable<object> items = this.GetItemsInCollectionViewGroup(collectionViewGroup);
                    foreach (object item in items)
                    {
                        this.SelectItem(item);
                    }

                    // Setting SelectedGroupValue here calls back into SelectGroupByGroupValue,
                    // which does nothing while the changing state is on, so there is no loop.
                    this.SelectedGroupValue = collectionViewGroup.Name;
                }
                else
                {
                    this.SelectedGroupValue = null;
                    this.SelectAllItems(false);
                }
            }
            finally
            {
                this.EndSelectedItemsChanging();
            }

            // update the group checkboxes
            this.UpdateGroupChecking();
        }

        /// <summary>
        /// Searches only the top-level Groups of an ICollectionView source. If the source is not an
        /// ICollectionView or has no Groups, nothing changes.
        /// </summary>
        private void SelectGroupByGroupValue(object groupValue)
        {
            if (!this.IsSelectedItemsChanging)
            {
                var collectionView = this.ItemsSource as System.ComponentModel.ICollectionView;
                if (collectionView != null && collectionView.Groups != null)
                {
                    foreach (var item in collectionView.Groups)
                    {
                        var viewGroup = item as CollectionViewGroup;
                        // Groups are matched by Equals against the group's Name, so the value must
                        // have the same type as the grouping key. For example, the string "1" does
                        // not match an int key of 1.
                        if (viewGroup != null && groupValue != null && groupValue.Equals(viewGroup.Name))
                        {
                            this.SelectGroup(viewGroup);
                            return;
                        }
                    }

                    // Reached when no group matched, including when groupValue is null; the
                    // selection is then cleared.
                    this.SelectGroup(null);
                }
            }
        }

        /// <summary>
        /// A DependencyProperty callback only fires when the value actually changes, so setting the
        /// same group value twice does not reselect the group.
        /// </summary>
        private static void SelectedGroupValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            TelvimexSingleGroupSelectionTable table = obj as TelvimexSingleGroupSelectionTable;
            if (table != null)
            {
                table.SelectGroupByGroupValue(e.NewValue);
            }
        }

        #endregion // Methods
    }

    /// <summary>
    /// Helpers that move keyboard focus onto a row by focusing its first cell.
    /// </summary>
    internal static class TelvimexTableFocusExtensions
    {
        /// <summary>
        /// Scrolls first because with virtualization a row off screen has no container yet. If no
        /// row container exists after scrolling, nothing is focused.
        /// </summary>
        public static void FocusRowOfItem(this TelvimexTable table, object firstItem)
        {
            if (firstItem == null)
            {
                return;
            }

            table.ScrollIntoView(firstItem);
            var row = table.ItemContainerGenerator.ContainerFromItem(firstItem) as DataGridRow;
            if (row != null)
            {
                FocusRow(table, row);
            }
        }

        /// <summary>
        /// Selects exactly one row by index and focuses it. Valid indexes run from 0 to Count - 1;
        /// with 5 items, 0 to 4 pass and 5 throws.
        /// </summary>
        public static void SelectAndFocusRowAtIndex(this TelvimexTable table, int rowIndex)
        {
            Guard.ArgumentIsNotNull(table, () => table);

            if (!table.SelectionUnit.Equals(DataGridSelectionUnit.FullRow))
            {
                throw new ArgumentException("The SelectionUnit of the DataGrid must be set to FullRow.");
            }

            if (rowIndex < 0 || rowIndex > table.Items.Count - 1)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "{0} is an invalid row index.", rowIndex));
            }

            // Clearing first makes SelectedItem the only selected item.
            table.SelectedItems.Clear();
            object item = table.Items[rowIndex];
            table.SelectedItem = item;

            // A null container means the row is not realized yet; scrolling it into view creates
            // it, and the lookup is then tried again.
            DataGridRow row = table.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            if (row == null)
            {
                table.ScrollIntoView(item);
                row = table.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            }

            FocusRow(table, row);
        }

        public static void FocusRow(this TelvimexTable table, DataGridRow row)
        {
            Guard.ArgumentIsNotNull(table, () => table);
            Guard.ArgumentIsNotNull(row, () => row);

            // Skips focusing when focus is already somewhere inside the row, so a cell the user is
            // in keeps its focus.
            if (!row.IsKeyboardFocusWithin)
            {
                var cell = GetCell(table, row, 0);

                if (cell != null)
                {
                    // Focus is set through the UI dispatcher so the call runs on the UI thread.
                    Dispatching.UIDispatcher.Instance.Invoke(() => cell.Focus());
                }
            }
        }

        /// <summary>
        /// Returns the cell at a column index, or null when there is no row or no cells presenter.
        /// </summary>
        private static DataGridCell GetCell(DataGrid dataGrid, DataGridRow rowContainer, int column)
        {
            if (rowContainer != null)
            {
                var presenter = FindVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(rowContainer);
                if (presenter == null)
                {
                    // The cells presenter comes from the row template, which may not be applied
                    // yet; applying it creates the presenter so the second search can find it.
                    rowContainer.ApplyTemplate();
                    presenter = FindVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(rowContainer);
                }

                if (presenter != null)
                {
                    DataGridCell cell = presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
                    // Cells can be virtualized per column; scrolling the column into view creates
                    // the cell for the retry.
                    if (cell == null)
                    {
                        // now try to bring into view and retreive the cell
                        dataGrid.ScrollIntoView(rowContainer, dataGrid.Columns[column]);
                        cell = presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
                    }

                    return cell;
                }
            }

            return null;
        }

        /// <summary>
        /// A depth-first search that checks each child before descending into it, and returns the
        /// first match in that order, or null when there is none.
        /// </summary>
        private static T FindVisualChild<T>(DependencyObject obj)
            where T : DependencyObject
        {
            for (var childIndex = 0; childIndex < System.Windows.Media.VisualTreeHelper.GetChildrenCount(obj); childIndex++)
            {
                DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(obj, childIndex);

                if (child is T)
                {
                    return (T)child;
                }

                T childChild = FindVisualChild<T>(child);
                if (childChild != null)
                {
                    return childChild;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Attached properties meant to be set on GroupItems. They hook header clicks and arrow-key
    /// navigation into the surrounding table.
    /// </summary>
    public static class GroupItemExtensions
    {
        #region Fields

        /// <summary>
        /// Changing FocusFix registers the key and header-click handlers. Inside a single-group
        /// table it also turns on UseSingleGroupStyle.
        /// </summary>
        public static readonly DependencyProperty FocusFixProperty = DependencyProperty.RegisterAttached(
            "FocusFix", typeof(bool), typeof(GroupItemExtensions), new PropertyMetadata(false, FocusFixChanged));
        public static readonly DependencyProperty UseSingleGroupStyleProperty = DependencyProperty.RegisterAttached(
            "UseSingleGroupStyle", typeof(bool), typeof(GroupItemExtensions), new PropertyMetadata(false, UseSingleGroupChanged));

        #endregion // Fields

        #region Methods

        public static void SetUseSingleGroupStyle(DependencyObject element, bool value)
        {
            Guard.ArgumentIsNotNull(element, () => element);

            element.SetValue(UseSingleGroupStyleProperty, value);
        }

        public static bool GetUseSingleGroupStyle(DependencyObject element)
        {
            Guard.ArgumentIsNotNull(element, () => element);

            return (bool)element.GetValue(UseSingleGroupStyleProperty);
        }

        public static void SetFocusFix(DependencyObject element, bool value)
        {
            Guard.ArgumentIsNotNull(element, () => element);

            element.SetValue(FocusFixProperty, value);
        }

        public static bool GetFocusFix(DependencyObject element)
        {
            Guard.ArgumentIsNotNull(element, () => element);

            return (bool)element.GetValue(FocusFixProperty);
        }

        /// <summary>
        /// Gives the GroupItem the parent table's SingleGroupStyle. It then subscribes the header's
        /// mouse press to the table's handler, so that clicking the header selects the group.
        /// </summary>
        private static void UseSingleGroupChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            GroupItem groupItem = sender as GroupItem;
            if (groupItem != null)
            {
                // The GroupItem is expected to be inside a TelvimexSingleGroupSelectionTable,
                // whose SingleGroupStyle is then applied.
                TelvimexSingleGroupSelectionTable parent = groupItem.FindParent<TelvimexSingleGroupSelectionTable>();
                groupItem.Style = parent.SingleGroupStyle;
                // Templates are applied at once so the Expander and its PART_ExpanderHeader exist
                // now, not only after the next layout pass.
                groupItem.ApplyTemplate();

                Expander expander = groupItem.GetDescendants<Expander>().FirstOrDefault();
                if (expander != null)
                {
                    expander.ApplyTemplate();
                    FrameworkElement ep = expander.FindNames("PART_ExpanderHeader").FirstOrDefault() as FrameworkElement;
                    if (ep != null)
                    {
                        ep.MouseLeftButtonDown += parent.RowGroupHeaderMouseLeftButtonUp;
                    }
                }
            }
        }

        private static void FocusFixChanged(
            DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            GroupItem group = dependencyObject as GroupItem;

            if (group != null)
            {
                TelvimexTable table = group.FindParent<TelvimexTable>();
                if (table is TelvimexSingleGroupSelectionTable)
                {
                    SetUseSingleGroupStyle(group, true);
                }

                // A single handler instance is created per GroupItem, so RemoveHandler on Unloaded
                // can remove exactly the delegate that Loaded added.
                var mouseHandler =
                    new MouseButtonEventHandler(
                        (s, a) =>
                        {
                            // Clicking the header moves focus to the GroupItem itself and clears
                            // the table's activated item, so no row stays activated.
                            UITools.Focus(group);
                            table.ActivatedItem = null;
                        });

                // Handlers are added on Loaded and removed on Unloaded. This ties them to the time
                // the item is in the visual tree, and a GroupItem that loads again does not get
                // KeyDown twice.
                group.Loaded += (sender, args) =>
                {
                    group.KeyDown += GroupKeyDown;

                    // set the mouse focus handler to the expander
                    UIElement expanderHeader = TryFindExpander(group);
                    if (expanderHeader != null)
                    {
                        expanderHeader.AddHandler(UIElement.MouseLeftButtonDownEvent, mouseHandler);
                    }
                };

                group.Unloaded += (sender, args) =>
                {
                    group.KeyDown -= GroupKeyDown;

                    UIElement expanderHeader = TryFindExpander(group);
                    if (expanderHeader != null)
                    {
                        expanderHeader.RemoveHandler(UIElement.MouseLeftButtonDownEvent, mouseHandler);
                    }
                };
            }
        }

        /// <summary>
        /// Applies the Expander template so the named header part exists. Returns null when there
        /// is no Expander or no element named PART_ExpanderHeader.
        /// </summary>
        private static UIElement TryFindExpander(GroupItem item)
        {
            Expander expander = item.FindControlType<Expander>();
            if (expander != null)
            {
                expander.ApplyTemplate();
                return expander.FindNames("PART_ExpanderHeader").FirstOrDefault() as FrameworkElement;
            }

            return null;
        }

        /// <summary>
        /// Works in two modes. When the focused element is not exactly a GroupItem, for example a
        /// cell, only Up from the top row of a group is handled, and it moves focus back to the
        /// group header. When the group itself is focused, Right expands it, Left collapses it,
        /// Down goes into it and Up goes to the previous element.
        /// </summary>
        private static void GroupKeyDown(object sender, KeyEventArgs args)
        {
            GroupItem group = sender as GroupItem;
            IInputElement el = group.GetFocusedElement();
            if (group == null || el == null || el.GetType() != typeof(GroupItem))
            {
                // handle key down if focus is on a row inside the first row of the group
                if (args.Key == Key.Up && el != null)
                {
                    var depObj = el as DependencyObject;
                    if (depObj != null)
                    {
                        var row = depObj.FindParent<TelvimexTableRow>();
                        if (row != null && row.IsTopRowInGroup())
                        {
                            args.Handled = true;

                            // move back to group
                            var table = depObj.FindParent<TelvimexTable>();
                            // Clearing FocusedItem first keeps the table from holding the row as
                            // focused while focus moves to the header.
                            table.FocusedItem = null;

                            Dispatching.UIDispatcher.Instance.Invoke(
                                () =>
                                {
                                    var parent = depObj.FindParent<GroupItem>();
                                    UITools.Focus(parent);
                                });
                        }
                    }
                }

                return;
            }

            if (args.Key == Key.Right)
            {
                Expander expander = group.FindControlType<Expander>();
                expander.IsExpanded = true;
                args.Handled = true;
            }
            else if (args.Key == Key.Left)
            {
                Expander expander = group.FindControlType<Expander>();
                expander.IsExpanded = false;
                args.Handled = true;
            }
            else if (args.Key == Key.Down)
            {
                // select next group if present
                GroupItem nextGroup = group.GetDescendants<GroupItem>().FirstOrDefault();
                if (nextGroup != null)
                {
                    args.Handled = true;
                    Dispatching.UIDispatcher.Instance.Invoke(() => UITools.Focus(nextGroup));
                }
                else
                {
                    // if not forward to first row
                    var firstRow = group.GetDescendants<TelvimexTableRow>().FirstOrDefault();
                    if (firstRow != null)
                    {
                        args.Handled = true;
                        var cell = firstRow.GetDescendants<System.Windows.Controls.DataGridCell>().FirstOrDefault();
                        var table = firstRow.FindParent<TelvimexTable>();
                        // Clears all selected items first, so only the first row's item is
                        // selected and activated.
                        table.SelectAllItems(false);
                        table.TrySelectAndActivateItem(firstRow.DataContext, true);
                        Dispatching.UIDispatcher.Instance.Invoke(() => UITools.Focus(cell));
                    }
                }
            }
            else if (args.Key == Key.Up)
            {
                args.Handled = true;
                // The previous element may be a group header or a cell. A cell has its row's item
                // selected alone before focus moves, so keyboard focus and selection agree.
                FrameworkElement grp = group.GetPreviousGroupItem();
                if (grp != null)
                {
                    // if previous group item is a data grid cell select it and focus it
                    if (grp is System.Windows.Controls.DataGridCell)
                    {
                        var table = grp.FindParent<TelvimexTable>();
                        var row = grp.FindParent<TelvimexTableRow>();

                        table.SelectAllItems(false);
                        table.TrySelectAndActivateItem(row.DataContext, true);
                    }

                    Dispatching.UIDispatcher.Instance.Invoke(() => UITools.Focus(grp));
                    grp.FindParent<TelvimexTable>().FocusedItem = grp;
                }
            }
        }

        #endregion // Methods
    }

    /// <summary>
    /// Turns a GroupItem's nesting depth into a left margin. The indent step is the sum of the
    /// mapping instance's M and X.
    /// </summary>
    public class TelvimexTableIndentConverter : System.Windows.Data.IValueConverter
    {
        #region Properties

        public bool IsRowIndent { get; set; }

        #endregion // Properties

        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            GroupItem item = value as GroupItem;
            if (item != null)
            {
                TelvimexTable parent = item.FindParent<TelvimexTable>();
                if (parent != null)
                {
                    double col = LabCore.UI.Parameterization.Mapping.VsgParameterMapping.Instance.M +
                                 LabCore.UI.Parameterization.Mapping.VsgParameterMapping.Instance.X;

                    // Suppose the step is 20 and the group level is 2. A row indent is then (2 +
                    // 1) * 20 = 60. A header indent is 2 * 20 = 40, or 44 when the parameter is
                    // "4".
                    int calc = item.GetGroupLevel(parent);

                    if (this.IsRowIndent)
                    {
                        return new Thickness((calc + 1) * col, 0, 0, 0);
                    }

                    double imp = calc * col;
                    int i;
                    // The extra parameter offset only applies when the base indent is above zero,
                    // so a level-0 header gets 0 whatever the parameter. A parameter that is not
                    // an integer is ignored.
                    if (imp > 0 && parameter != null && int.TryParse(parameter.ToString(), out i))
                    {
                        return new Thickness(imp + i, 0, 0, 0);
                    }

                    return new Thickness(imp, 0, 0, 0);
                }
            }

            // A value that is not a GroupItem, or is not inside a TelvimexTable, gets no indent.
            return new Thickness();
        }

        /// <summary>
        /// The converter only works one way; converting a margin back is not supported and throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion // Methods
    }
}
