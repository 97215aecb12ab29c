namespace Telvimex.LabCore.UI.Controls.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using Extensions;
    using Interfaces;
    using Tools;

    /// <summary>
    /// TreeViewItem of the <see cref="TelvimexTreeView"/> custom control.
    /// </summary>
    /// <remarks>
    /// <para>Can either be a leaf or group item.</para>
    /// <para>Implements all selection behaviour and expand-collapse behaviour.</para>
    /// </remarks>
    public class TelvimexTreeViewItem : TreeViewItem
    {
        /// <summary>
        /// Shows whether this item should display a leading checkbox
        /// </summary>
        public static readonly DependencyProperty ShowCheckBoxProperty = DependencyProperty.Register(
            "ShowCheckBox", typeof(bool), typeof(TelvimexTreeViewItem), new PropertyMetadata(false));

        /// <summary>
        /// Shows whether this item should display a drilldown button
        /// </summary>
        public static readonly DependencyProperty ShowDrilldownButtonProperty = DependencyProperty.Register(
            "ShowDrilldownButton", typeof(bool), typeof(TelvimexTreeViewItem), new PropertyMetadata(false));

        /// <summary>
        /// Selection propery
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(TelvimexTreeViewItem), new PropertyMetadata(false, IsSelectedChanged));

        /// <summary>
        /// Whethe drilldown button is active
        /// </summary>
        public static readonly DependencyProperty IsActivatedProperty = DependencyProperty.Register("IsActivated", typeof(bool), typeof(TelvimexTreeViewItem), new PropertyMetadata(false));
        private const string ItemsHostPartName = "ItemsHost";
        private int drilldownClickCount;
        private TelvimexTreeView treeView;
        private static readonly MethodInfo EnsureGeneratorMethodInfo;
        private TelvimexTreeViewItemKeyboardHandler keyboardHandler;

        static TelvimexTreeViewItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexTreeViewItem), new FrameworkPropertyMetadata(typeof(TelvimexTreeViewItem)));

            // Looked up once per type through reflection because Panel keeps EnsureGenerator
            // non-public. If the lookup finds nothing, the field stays null and
            // EnsureGeneratorReflection throws when PopulateChildren reaches it.
            EnsureGeneratorMethodInfo = typeof(Panel).GetMethod("EnsureGenerator", BindingFlags.NonPublic | BindingFlags.Instance);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexTreeViewItem"/> class.
        /// </summary>
        public TelvimexTreeViewItem()
        {
            Loaded += OnTreeItemLoaded;
            DataContextChanged += (sender, args) =>
                {
                    var ivtvi = args.NewValue as IVirtualTreeViewItem;
                    // Only a data context that implements IVirtualTreeViewItem drives expansion
                    // and children. The current value is copied before the two-way binding is set,
                    // so the item opens in the model's state whatever the binding pushes first.
                    if (args.NewValue is IVirtualTreeViewItem)
                    {
                        IsExpanded = ivtvi.IsExpanded;

                        this.Bind(IsExpandedProperty, args.NewValue, "IsExpanded", BindingMode.TwoWay);
                        this.Bind(ItemsSourceProperty, args.NewValue, "Children", BindingMode.OneWay);
                    }

                    // Runs on every data context change, not just for virtual items, because a
                    // recycled container has to pick up the selection state of its new data.
                    InitializeSelection();
                };

            Initialize();
        }


        /// <summary>
        /// Gets or sets if this item is activated.
        /// </summary>
        /// <remarks>"Activated" means the drilldown button is active</remarks>
        public bool IsActivated
        {
            get
            {
                return (bool)GetValue(IsActivatedProperty);
            }
            set
            {
                SetValue(IsActivatedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether to show the checkbox of this item.
        /// </summary>
        public bool ShowCheckBox
        {
            get
            {
                return (bool)GetValue(ShowCheckBoxProperty);
            }
            set
            {
                SetValue(ShowCheckBoxProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether to show the drilldown button.
        /// </summary>
        public bool ShowDrilldownButton
        {
            get
            {
                return (bool)GetValue(ShowDrilldownButtonProperty);
            }
            set
            {
                SetValue(ShowDrilldownButtonProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="TelvimexTreeView"/> for this item.
        /// </summary>
        public TelvimexTreeView TreeView
        {
            get
            {
                return treeView ?? (TelvimexTreeView)this.GetParentTreeView();
            }
            set
            {
                treeView = value;
            }
        }

        /// <summary>
        /// Gets or sets whether this item is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }
            set
            {
                SetValue(IsSelectedProperty, value);
            }
        }

        /// <summary>
        /// Gets whether this item is a group item. If not, it is a leaf item.
        /// </summary>
        public bool IsGroupItem
        {
            get
            {
                return Items.Count > 0;
            }
        }

        /// <summary>
        /// Gets the parent item of this item.
        /// </summary>
        public TelvimexTreeViewItem ParentItem
        {
            get
            {
                return this.GetParentTreeViewItem();
            }
        }

        /// <summary>
        /// Gets all children of this item.
        /// </summary>
        public IEnumerable<TelvimexTreeViewItem> Children
        {
            get
            {
                return Items.Cast<object>().Select(item => TreeView.GetContainerFromItem(item)).OfType<TelvimexTreeViewItem>();
            }
        }

        /// <summary>
        /// Gets the drilldown button.
        /// </summary>
        public Button DrilldownButton
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the keyboard handler for this item.
        /// </summary>
        internal TelvimexTreeViewItemKeyboardHandler KeyboardHandler
        {
            get
            {
                return keyboardHandler;
            }
        }

        /// <summary>
        /// Gets or sets the checkbox for this item.
        /// </summary>
        protected internal TelvimexCheckBox GroupCheckBox
        {
            get;
            set;
        }

        /// <summary>
        /// Loads required templates.
        /// </summary>
        public override void OnApplyTemplate()
        {
            if (GroupCheckBox != null)
            {
                GroupCheckBox.Click -= GroupCheckboxOnClick;
            }

            if (DrilldownButton != null)
            {
                // The lambda here is a new delegate instance, so this RemoveHandler does not match
                // the one added below. Each template reapplication leaves the earlier handler
                // attached.
                RemoveHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler((sender, args) => drilldownClickCount = args.ClickCount));
                // The handler is detached from MouseLeftButtonUp but attached to Click below, so
                // detaching does not undo the earlier attachment.
                DrilldownButton.MouseLeftButtonUp -= DrilldownButtonOnClick;
            }

            base.OnApplyTemplate();

            var spacer = GetTemplateChild("RTVRMST") as FrameworkElement;
            GroupCheckBox = GetTemplateChild("PART_GroupCheckbox") as TelvimexCheckBox;
            DrilldownButton = GetTemplateChild("PART_Drilldown") as TelvimexButton;

            if (spacer != null)
            {
                TreeView.AddBindingsToRowHeaderSpacer(spacer);
            }

            if (GroupCheckBox != null)
            {
                GroupCheckBox.Click += GroupCheckboxOnClick;
            }

            if (DrilldownButton != null)
            {
                // handledEventsToo is true because the button marks the mouse-down as handled.
                // Without it the click count would never reach this item, and a double click could
                // not be told from a single one.
                AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler((sender, args) => drilldownClickCount = args.ClickCount), true);
                DrilldownButton.Click += DrilldownButtonOnClick;
            }

            if (GroupCheckBox != null)
            {
                // A freshly templated checkbox starts unchecked, so it is brought in line with the
                // IsSelected value that may have been set before the template existed.
                GroupCheckBox.IsChecked = IsSelected;
            }

            // The binding has no source, so it resolves IsExpanded against the DataContext.
            if (DataContext is ITreeViewItemAware)
            {

                var treeViewItemAwareBinding = new Binding("IsExpanded") { Mode = BindingMode.TwoWay };

                BindingOperations.SetBinding(this, TreeViewItem.IsExpandedProperty, treeViewItemAwareBinding);
            }
        }

        internal void PopulateChildren()
        {
            // An override that returns true takes over population, and the template and container
            // steps are skipped entirely.
            if (!PopulateItems())
            {
                ApplyTemplate();

                var itemsPresenter = (ItemsPresenter)UITools.FindName(this, ItemsHostPartName);
                if (itemsPresenter != null)
                {
                    itemsPresenter.ApplyTemplate();
                }
                else
                {
                    UpdateLayout();
                }

                // Generation is skipped when every item is already its own TelvimexTreeViewItem
                // container, as IsItemItsOwnContainerOverride allows. One data item is enough to
                // force generation for the whole list.
                if (Items.Cast<object>().All(x => x is TelvimexTreeViewItem) == false)
                {
                    // First() throws if the template holds no items-host panel, so this branch
                    // needs a templated host that has already been through ApplyTemplate or
                    // UpdateLayout above.
                    var itemsHost = TelvimexVisualTreeWalker.FindAll(this, x => x is Panel && ((Panel)x).IsItemsHost).First() as Panel;

                    // The panel's generator has to be attached before ContainerFromIndex can
                    // return containers. Until the panel has been measured it may have none.
                    EnsureGeneratorReflection(itemsHost);

                    var v = itemsHost as VirtualizingPanel;
                    for (int i = 0, count = Items.Count; i < count; i++)
                    {
                        if (v != null)
                        {
                            // A virtualizing panel only creates containers for indices it has
                            // realized. Each index is scrolled into view first so that
                            // ContainerFromIndex finds a realized container.
                            v.BringIndexIntoViewPublic(i);
                            ItemContainerGenerator.ContainerFromIndex(i);
                        }
                        else
                        {
                            ItemContainerGenerator.ContainerFromIndex(i);
                        }
                    }

                }
            }
        }

        internal void SingleSelect()
        {
            InternalSetSelectionState(true);
            if (TreeView != null)
            {
                TreeView.SelectedItem = DataContext;
                TreeView.ActivatedItem = DataContext;
            }
        }

        internal void SingleUnselect()
        {
            InternalSetSelectionState(false);
        }

        internal void SetButtonActive()
        {
            if (DrilldownButton != null)
            {
                Focus();
            }

            IsActivated = true;
        }

        internal void SetButtonInactive()
        {
            IsActivated = false;
        }

        internal void RaiseDrilldownButtonClick()
        {
            DrilldownButtonOnClick(this, null);
        }

        internal static void PreventBringIntoView(object sender, RequestBringIntoViewEventArgs args)
        {
            args.Handled = true;
        }

        /// <summary>
        /// (Multi-)Selects this item and its children.
        /// </summary>
        protected internal void Select()
        {
            InternalSetSelectionState(true);
            TreeView.ActivatedItem = DataContext;

            // Descendants are found through the tree's GetNextLevel on the data item, not through
            // generated containers, so collapsed or virtualized children are selected as well.
            if (IsGroupItem)
            {
                SelectChildren(TreeView.GetNextLevel(DataContext));
            }

            // Ancestors are refreshed last so that their tri-state reflects the selection just
            // applied to this subtree.
            if (ParentItem != null)
            {
                ParentItem.UpdateGroupItem();
            }
        }

        /// <summary>
        /// (Multi-)Unselects this item and its children.
        /// </summary>
        protected internal void Unselect()
        {
            InternalSetSelectionState(false);
            TreeView.ActivatedItem = null;
            IsActivated = false;

            if (IsGroupItem)
            {
                UnselectChildren(TreeView.GetNextLevel(DataContext));
            }

            if (ParentItem != null)
            {
                ParentItem.UpdateGroupItem();
            }
        }

        /// <summary>
        /// Populates the items with innner items.
        /// </summary>
        /// <remarks>Can be overridden for lazy-loading items.</remarks>
        protected internal virtual bool PopulateItems()
        {
            return false;
        }

        /// <summary>
        /// Initializes the selection state of the item.
        /// </summary>
        /// <remarks>
        /// <para>Checks whether the item is still selected.</para>
        /// <para>DataGrid cannot guarantee the existence of containers.</para>
        /// <para>Keeping selection between multiselect activation used to not work, this method ensures the selection is always up to date.</para>
        /// </remarks>
        protected virtual void InitializeSelection()
        {
            var tree = TreeView;
            if (tree != null)
            {
                // Both collections are checked because extended mode records selection in
                // SelectedItems and single mode records it in SelectedItem.
                InternalSetSelectionState(tree.SelectedItems.Contains(DataContext) || tree.SelectedItem == DataContext);
            }
        }

        /// <summary>
        /// Handles the <see cref="DependencyProperty"/>-Changed event of the <see cref="IsSelectedProperty"/>.
        /// </summary>
        /// <remarks>Updates the own selection state and the backup selection in the parent <see cref="TreeView"/> or <see cref="TelvimexTreeViewItem"/>.</remarks>
        protected virtual void SelectionChanged()
        {
            // In extended mode the tree's SelectedItems mirrors every IsSelected change. The
            // Contains checks keep duplicates out and skip removals that are not needed. Any other
            // mode falls back to single selection.
            if (TreeView != null && TreeView.SelectionMode == DataGridSelectionMode.Extended)
            {
                if (IsSelected)
                {
                    if (!TreeView.SelectedItems.Contains(DataContext))
                    {
                        TreeView.SelectedItems.Add(DataContext);
                    }
                }
                else if (TreeView.SelectedItems.Contains(DataContext))
                {
                    TreeView.SelectedItems.Remove(DataContext);
                }
            }
            else
            {
                if (IsSelected)
                {
                    // SingleSelect sets IsSelected to true again. The property system raises no
                    // change for an equal value, so this does not recurse.
                    SingleSelect();
                }
                else
                {
                    SingleUnselect();
                }
            }
        }

        /// <summary>
        /// Handles system key down events and forwards other key down events.
        /// </summary>
        /// <param name="e">The key event arguments.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            keyboardHandler.HandleOnKeyDown(e);

            if (e.Handled) return;

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Handles left mouse button clicks and selects or unselects items
        /// and their children if applicable.
        /// </summary>
        /// <param name="e">The mouse event arguments.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            TreeView.UpdateSelection(this, false);
        }

        /// <summary>
        /// Prepares the container for item.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="item">The item.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // Equals is called on item below, so a null item has to be rejected first.
            Guard.ArgumentIsNotNull(item, (() => item));

            // Only in single mode does a newly generated container for the tree's SelectedItem
            // restore its own selection. This matters when virtualization has dropped and rebuilt
            // the container.
            if (item.Equals(TreeView.SelectedItem) && TreeView.SelectionMode == DataGridSelectionMode.Single)
            {
                var treeItem = element as TelvimexTreeViewItem;
                if (treeItem != null)
                {
                    treeItem.SingleSelect();
                }
            }

            base.PrepareContainerForItemOverride(element, item);
        }

        /// <summary>
        /// Gets whether the specified item is its own container.
        /// </summary>
        /// <param name="item">The item to check.</param>
        /// <returns>true if the item is a TelvimexTreeViewItem, otherwise, false.</returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TelvimexTreeViewItem;
        }

        /// <summary>
        /// Returns a new <see cref="TelvimexTreeViewItem"/>.
        /// </summary>
        /// <returns>A new <see cref="TelvimexTreeViewItem"/>.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // New child containers take the checkbox and drill-down visibility from the tree at
            // creation time. A later change on the tree does not reach containers that already
            // exist.
            return new TelvimexTreeViewItem
            {
                ShowCheckBox = TreeView.ShowRowCheckBoxes,
                ShowDrilldownButton = TreeView.ShowDrilldownButton
            };
        }

        /// <summary>
        /// Handles the <see cref="FrameworkElement.Loaded"/> event of the <see cref="TelvimexTreeViewItem"/>.
        /// Restores the selection state.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">arguments</param>
        private void OnTreeItemLoaded(object sender, RoutedEventArgs args)
        {
            InitializeSelection();

            // Reapplying the current IsActivated value gives focus to an item whose button is
            // active once it is loaded.
            if (IsActivated)
            {
                SetButtonActive();
            }
            else
            {
                SetButtonInactive();
            }
        }

        private void SelectChildren(IEnumerable<object> items)
        {
            foreach (var item in items)
            {
                if (!TreeView.SelectedItems.Contains(item))
                {
                    TreeView.SelectedItems.Add(item);
                }

                // Depth-first recursion reaches grandchildren whose containers may not exist.
                // Selection is stored in SelectedItems by data item, and only realized containers
                // are updated visually.
                SelectChildren(TreeView.GetNextLevel(item));

                var itemContainer = TreeView.GetContainerFromItem(item) as TelvimexTreeViewItem;
                if (itemContainer != null)
                {
                    itemContainer.InternalSetSelectionState(true);
                }
            }
        }

        private void UnselectChildren(IEnumerable<object> items)
        {
            foreach (var item in items)
            {
                // Remove on an item that is not in the list is a no-op, so unselected descendants
                // can be passed here safely.
                TreeView.SelectedItems.Remove(item);

                UnselectChildren(TreeView.GetNextLevel(item));

                var itemContainer = TreeView.GetContainerFromItem(item) as TelvimexTreeViewItem;
                if (itemContainer != null)
                {
                    itemContainer.InternalSetSelectionState(false);
                }
            }
        }

        private void UpdateGroupItem()
        {
            if (IsGroupItem)
            {
                bool allSelected = true;
                bool anySelected = false;

                // Three-state rule. All children selected means checked. Some selected, or any
                // child container showing the indeterminate (null) state, means null. None means
                // unchecked. The loop stops as soon as the result is known to be null. For
                // example, two children with one selected gives null.
                foreach (var item in Items)
                {
                    if (!TreeView.IsItemSelected(item))
                    {
                        allSelected = false;
                    }

                    if (TreeView.IsItemSelected(item))
                    {
                        anySelected = true;
                    }
                    else
                    {
                        var itemContainer = TreeView.GetContainerFromItem(item) as TelvimexTreeViewItem;
                        if (itemContainer != null && itemContainer.GroupCheckBox != null)
                        {
                            // Only realized child containers can report an indeterminate state. An
                            // unrealized partial group counts as unselected here.
                            if (itemContainer.GroupCheckBox.IsChecked == null)
                            {
                                anySelected = true;
                            }
                        }
                    }

                    if (!allSelected && anySelected)
                    {
                        break;
                    }
                }

                if (allSelected)
                {
                    UpdateGroupItem(true);
                }
                else if (anySelected)
                {
                    UpdateGroupItem(null);
                }
                else
                {
                    UpdateGroupItem(false);
                }
            }
        }

        private void UpdateGroupItem(bool? state)
        {
            // Sets only the checkbox and leaves IsSelected alone. A group can therefore show
            // checked or partial without being in SelectedItems itself.
            if (GroupCheckBox != null)
            {
                GroupCheckBox.IsChecked = state;
            }

            if (ParentItem != null)
            {
                // The recursion climbs to the root, so every ancestor's tri-state is recomputed
                // after a change deep in the tree.
                ParentItem.UpdateGroupItem();
            }
        }

        private static void IsSelectedChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var treeItem = (TelvimexTreeViewItem)dependencyObject;
            treeItem.SelectionChanged();
        }

        private void DrilldownButtonOnClick(object sender, RoutedEventArgs mouseButtonEventArgs)
        {
            // The second click of a double click only reactivates the button. This is deferred
            // through the dispatcher so it runs after the current input processing, and it skips
            // selection and the command.
            if (drilldownClickCount > 1)
            {
                Dispatcher.BeginInvoke(new Action(SetButtonActive));
                return;
            }

            // Clicking drill-down on an unselected row selects it first, so the command runs
            // against the current selection.
            if (IsSelected == false)
            {
                TreeView.UpdateSelection(this, false);
            }

            IsActivated = true;
            TreeView.SetFocus(this);
            TreeView.ActivatedItem = DataContext;

            var treeCommand = TreeView.DrilldownCommand;
            if (treeCommand != null)
            {
                var treeCommandParameter = TreeView.DrilldownCommandParameter;
                if (treeCommand.CanExecute(treeCommandParameter))
                {
                    // CanExecute is checked with the configured parameter, but when that parameter
                    // is null, Execute receives the item's DataContext instead.
                    treeCommand.Execute(treeCommandParameter ?? DataContext);
                }
            }
        }

        private void GroupCheckboxOnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            TreeView.UpdateSelection(this, true);
        }

        private void OnLoadedRestoreSelectionState(object sender, RoutedEventArgs routedEventArgs)
        {
            var dataContext = DataContext;

            // Only adds selection. An item that is missing from SelectedItems is not cleared here;
            // InitializeSelection handles both directions.
            if (TreeView.SelectedItems.Contains(dataContext))
            {
                IsSelected = true;
            }
        }

        private void InternalSetSelectionState(bool isSelected)
        {
            // Setting IsSelected raises SelectionChanged, which syncs the tree's collections, so
            // this helper is not purely visual.
            IsSelected = isSelected;

            if (GroupCheckBox != null)
            {
                GroupCheckBox.IsChecked = isSelected;
            }
        }

        private void Initialize()
        {
            Loaded += OnLoadedRestoreSelectionState;
            keyboardHandler = new TelvimexTreeViewItemKeyboardHandler(this);
        }

        private static void EnsureGeneratorReflection(Panel host)
        {
            EnsureGeneratorMethodInfo.Invoke(host, null);
        }

        /// <summary>
        /// Simulates a left mouse button on the item.
        /// </summary>
        /// <param name="mouseButtonEventArgs">The mouse button arguments.</param>
        internal void Click(MouseButtonEventArgs mouseButtonEventArgs)
        {
            OnMouseLeftButtonDown(mouseButtonEventArgs);
        }

        internal void ClickCheckbox()
        {
            GroupCheckboxOnClick(this, null);
        }

        internal void ClickDrilldown()
        {
            DrilldownButtonOnClick(this, null);
        }
    }
}
