#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.UI.Controls.Extensions;
using Telvimex.LabCore.UI.Controls.Interfaces;
using Telvimex.LabCore.UI.Controls.Tools;

#endregion

namespace Telvimex.LabCore.UI.Controls.Controls {
  /// <summary>
  /// A tree view including row checkboxes and virtual loading.
  /// </summary>
  public class TelvimexTreeView : TreeView {
    #region Static Accessors

    /// <summary>
    /// Identifies the <see cref="SelectedItem"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty SelectedItemProperty =
      DependencyProperty.Register("SelectedItem", typeof(object), typeof(TelvimexTreeView), new PropertyMetadata(SelectedItemPropertyChanged));

    /// <summary>
    /// Identifies the <see cref="AutoExpandAll"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty AutoExpandAllProperty = 
      DependencyProperty.Register("AutoExpandAll", typeof(bool), typeof(TelvimexTreeView), new PropertyMetadata(false, AutoExpandAllChanged));

    /// <summary>
    /// Identifies the <see cref="ShowDrilldownButton"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty ShowDrilldownButtonProperty =
      DependencyProperty.Register("ShowDrilldownButton", typeof(bool), typeof(TelvimexTreeView), new PropertyMetadata(true));

    /// <summary>
    /// Identifies the <see cref="SelectedItems"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty SelectedItemsProperty =
      DependencyProperty.Register("SelectedItems", typeof(IList), typeof(TelvimexTreeView), new PropertyMetadata(null));

    /// <summary>
    /// Identifies the <see cref="SelectionMode"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty SelectionModeProperty =
      DependencyProperty.Register("SelectionMode", typeof(DataGridSelectionMode), typeof(TelvimexTreeView), new PropertyMetadata(DataGridSelectionMode.Single));

    /// <summary>
    /// Identifies the <see cref="ShowRowCheckBoxes"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty ShowRowCheckBoxesProperty = 
      DependencyProperty.Register("ShowRowCheckBoxes", typeof(bool), typeof(TelvimexTreeView), new PropertyMetadata(false));

    /// <summary>
    /// Identifies the <see cref="FocusedItem"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty FocusedItemProperty = 
      DependencyProperty.Register("FocusedItem", typeof(object), typeof(TelvimexTreeView), new PropertyMetadata(null, FocusedItemChanged));

    /// <summary>
    /// Identifies the <see cref="DrilldownCommand"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty DrilldownCommandProperty =
      DependencyProperty.Register("DrilldownCommand", typeof(ICommand), typeof(TelvimexTreeView), new PropertyMetadata(null));

    /// <summary>
    /// Identifies the <see cref="DrilldownCommandParameter"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty DrilldownCommandParameterProperty =
      DependencyProperty.Register("DrilldownCommandParameter", typeof(object), typeof(TelvimexTreeView), new PropertyMetadata(null));

    /// <summary>
    /// Identifies the <see cref="ActivatedItem"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty ActivatedItemProperty =
      DependencyProperty.Register("ActivatedItem", typeof(object), typeof(TelvimexTreeView), new PropertyMetadata(null, ActivatedItemChanged));

    /// <summary>
    /// Identifies the <see cref="ActivatedItemChangedCommand"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty ActivatedItemChangedCommandProperty =
      DependencyProperty.Register("ActivatedItemChangedCommand", typeof(ICommand), typeof(TelvimexTreeView), new PropertyMetadata(null));

    /// <summary>
    /// Identifies the <see cref="ActivatedItemChangedCommandParameter"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty ActivatedItemChangedCommandParameterProperty =
      DependencyProperty.Register("ActivatedItemChangedCommandParameter", typeof(object), typeof(TelvimexTreeView), new PropertyMetadata(null));

    /// <summary>
    /// Identifies the <see cref="UseVirtualization"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty UseVirtualizationProperty = 
      DependencyProperty.Register("UseVirtualization", typeof(bool), typeof(TelvimexTreeView), new PropertyMetadata(false, UseVirtualizationChanged));

    #endregion

    #region Accessors

    /// <summary>
    /// Gets or sets the use virtualization.
    /// </summary>
    /// <value>
    /// The use virtualization.
    /// </value>
    public bool UseVirtualization {
      // Setting this to true switches the tree's panel to standard virtualization. Setting it back
      // to false leaves virtualization on.
      get { return (bool)GetValue(UseVirtualizationProperty); }
      set { SetValue(UseVirtualizationProperty, value); }
    }

    /// <summary>
    /// Gets or sets the activated item command parameter.
    /// </summary>
    /// <value>
    /// The activated item command parameter.
    /// </value>
    public object ActivatedItemChangedCommandParameter {
      get { return GetValue(ActivatedItemChangedCommandParameterProperty); }
      set { SetValue(ActivatedItemChangedCommandParameterProperty, value); }
    }

    /// <summary>
    /// Gets or sets the activated item command.
    /// </summary>
    /// <value>
    /// The activated item command.
    /// </value>
    public ICommand ActivatedItemChangedCommand {
      get { return (ICommand)GetValue(ActivatedItemChangedCommandProperty); }
      set { SetValue(ActivatedItemChangedCommandProperty, value); }
    }

    /// <summary>
    /// Gets or sets the currently activated item, that is the item for which the triangle has been toggled.
    /// </summary>
    /// <value>
    /// The activated item.
    /// </value>
    public object ActivatedItem {
      get { return GetValue(ActivatedItemProperty); }
      set { SetValue(ActivatedItemProperty, value); }
    }

    /// <summary>
    /// Gets or sets the drilldown command parameter.
    /// </summary>
    /// <value>
    /// The drilldown command parameter.
    /// </value>
    public object DrilldownCommandParameter {
      get { return GetValue(DrilldownCommandParameterProperty); }
      set { SetValue(DrilldownCommandParameterProperty, value); }
    }

    /// <summary>
    /// Gets or sets the drilldown command.
    /// </summary>
    /// <value>
    /// The drilldown command.
    /// </value>
    public ICommand DrilldownCommand {
      get { return (ICommand)GetValue(DrilldownCommandProperty); }
      set { SetValue(DrilldownCommandProperty, value); }
    }

    /// <summary>
    /// Gets or sets the focused item, that it the item which has been clicked most recently.
    /// </summary>
    /// <value>
    /// The focused item.
    /// </value>
    public object FocusedItem {
      get { return GetValue(FocusedItemProperty); }
      set { SetValue(FocusedItemProperty, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether row checkboxes shall be shown.
    /// </summary>
    /// <value>
    /// <c>true</c> if [show row check boxes]; otherwise, <c>false</c>.
    /// </value>
    public bool ShowRowCheckBoxes {
      get { return (bool)GetValue(ShowRowCheckBoxesProperty); }
      set { SetValue(ShowRowCheckBoxesProperty, value); }
    }

    ///<summary>
    /// Gets or sets the selected items.
    /// </summary>
    /// <value>
    /// The selected items.
    /// </value>
    public IList SelectedItems {
      get { return (IList)GetValue(SelectedItemsProperty); }
      set { SetValue(SelectedItemsProperty, value); }
    }

    /// <summary>
    /// Gets or sets the selection mode
    /// </summary>
    /// <value>
    /// The selection mode.
    /// </value>
    public DataGridSelectionMode SelectionMode {
      get { return (DataGridSelectionMode)GetValue(SelectionModeProperty); }
      set { SetValue(SelectionModeProperty, value); }
    }

    /// <summary>
    /// Gets or sets the currently selected item.
    /// </summary>
    /// <value>
    /// The selected item.
    /// </value>
    public new object SelectedItem {
      // This hides the read-only TreeView.SelectedItem. Code that holds the control as a TreeView
      // reads the base value, not this property.
      get { return GetValue(SelectedItemProperty); }
      set { SetValue(SelectedItemProperty, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether all tree view nodes shall be expanded.
    /// </summary>
    /// <value>
    /// <c>true</c> if [auto expand all]; otherwise, <c>false</c>.
    /// </value>
    public bool AutoExpandAll {
      get { return (bool)GetValue(AutoExpandAllProperty); }
      set { SetValue(AutoExpandAllProperty, value); }
    }

    /// <summary>
    /// Gets or sets the show drilldown button dependecy property.
    /// </summary>
    /// <value>
    /// The show drilldown button dependecy property.
    /// </value>
    public bool ShowDrilldownButton {
      get { return (bool)GetValue(ShowDrilldownButtonProperty); }
      set { SetValue(ShowDrilldownButtonProperty, value); }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes the <see cref="TelvimexTreeView"/> class.
    /// </summary>
    static TelvimexTreeView() {
      // Without this key the theme style for TelvimexTreeView would not be picked up, and the base
      // TreeView style would apply instead.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexTreeView), new FrameworkPropertyMetadata(typeof(TelvimexTreeView)));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TelvimexTreeView"/> class.
    /// </summary>
    public TelvimexTreeView() {
      SelectedItemChanged += TelvimexTreeViewSelectedItemChanged;
      Loaded += TelvimexTreeViewLoaded;
      bindingProperties = new TelvimexTreeViewBindingProperties(this);
      SetCurrentValue(SelectedItemsProperty, new ObservableCollection<object>());
    }

    #endregion

    #region Fields

    /// <summary>
    /// Sets the binding properties.
    /// </summary>
    /// <param name="rowHeaderSpacer">The row header spacer.</param>
    internal void AddBindingsToRowHeaderSpacer(FrameworkElement rowHeaderSpacer) {
      // The spacer's width follows DrilldownOffset, which is clamped to be zero or more.
      rowHeaderSpacer.Bind(WidthProperty, bindingProperties, "DrilldownOffset");
    }

    #endregion

    #region Binding Properties

    /// <summary>
    /// Represents the binding properties of the <see cref="TelvimexTreeView" />.
    /// </summary>
    public class TelvimexTreeViewBindingProperties : DependencyObject, INotifyPropertyChanged {
      #region Fields

      private double drilldownOffset;

      #endregion

      #region Static Accessors

      /// <summary>
      /// Identifies the dependency property
      /// </summary>
      public static readonly DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(TelvimexTreeViewBindingProperties), new PropertyMetadata(ItemsSourcePropertyChanged));

      /// <summary>
      /// Identifies the dependency property
      /// </summary>
      public static readonly DependencyProperty VerticalScrollBarVisibilityProperty =
        DependencyProperty.Register("VerticalScrollBarVisibility", typeof(Visibility), typeof(TelvimexTreeViewBindingProperties), new PropertyMetadata(Visibility.Visible));

      #endregion

      #region Accessors

      /// <summary>
      /// Gets the tree view the binding properties belong to.
      /// </summary>
      /// <value>
      /// The tree view.
      /// </value>
      public TelvimexTreeView OwnerTree {
        get;
        private set;
      }

      /// <summary>
      /// Gets or sets the drilldown offset.
      /// </summary>
      /// <value>
      /// The drilldown offset.
      /// </value>
      public double DrilldownOffset {
        get { return drilldownOffset; }
        set {
          // The new value is compared with the stored value before clamping. Setting -12 stores 0
          // and raises the change; setting -12 again compares -12 with 0, so the change is raised
          // again.
          if (value != DrilldownOffset) {
            drilldownOffset = Math.Max(value, 0);
            RaisePropertyChanged("DrilldownOffset");
          }
        }
      }

      /// <summary>
      /// Gets or sets the items source.
      /// </summary>
      /// <value>
      /// The items source.
      /// </value>
      public IEnumerable ItemsSource {
        get { return (IEnumerable)GetValue(ItemsSourceProperty); }
        set { SetValue(ItemsSourceProperty, value); }
      }

      /// <summary>
      /// Gets or sets the visibility of the vertical scroll bar.
      /// </summary>
      /// <value>
      /// The visibility of the vertical scroll bar.
      /// </value>
      public Visibility VerticalScrollBarVisibility {
        get { return (Visibility)GetValue(VerticalScrollBarVisibilityProperty); }
        set { SetValue(VerticalScrollBarVisibilityProperty, value); }
      }

      #endregion

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="TelvimexTreeViewBindingProperties"/> class.
      /// </summary>
      /// <param name="ownerTree">The owner tree.</param>
      public TelvimexTreeViewBindingProperties(TelvimexTreeView ownerTree) {
        OwnerTree = ownerTree;
        // This binding is what lets ItemsSourcePropertyChanged notice a new items source on the
        // owner tree.
        this.Bind(ItemsControl.ItemsSourceProperty, ownerTree, ItemsSourceProperty, BindingMode.OneWay);
      }

      #endregion

      #region INotifyPropertyChanged Members

      /// <summary>
      /// Occurs when a property value changes.
      /// </summary>
      public event PropertyChangedEventHandler PropertyChanged;

      /// <summary>
      /// Raises the property changed event.
      /// </summary>
      /// <param name="propertyName">Name of the property.</param>
      protected void RaisePropertyChanged(string propertyName) {
        PropertyChangedEventHandler tmp = PropertyChanged;
        if (tmp != null) {
          tmp(this, new PropertyChangedEventArgs(propertyName));
        }
      }
      
      /// <summary>
      /// Items the source property changed.
      /// </summary>
      /// <param name="obj">The OBJ.</param>
      /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
      private static void ItemsSourcePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
        TelvimexTreeViewBindingProperties props = obj as TelvimexTreeViewBindingProperties;
        if (props != null) {
          // Only a flag is set here. The re-expansion of the selected node waits until the next
          // container is generated.
          props.OwnerTree.itemsSourceChanged = true;
        }
      }

      #endregion

    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Expands the node represented by the specified item.
    /// </summary>
    /// <param name="item">The item.</param>
    public void ExpandNode(object item) {
      // The node is expanded as a side effect of the search, and the found container is discarded.
      // If the item sits under no realized container, nothing changes.
      FindItemNode(item);
    }

    /// <summary>
    /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
    /// </summary>
    public override void OnApplyTemplate() {
      base.OnApplyTemplate();
      // This is null when the template has no part named "ScrollViewer". Scrolling the selected
      // node into view depends on it.
      scrollViewer = GetTemplateChild("ScrollViewer") as ScrollViewer;
    }
    #endregion

    #region Protected Methods

    /// <summary>
    /// Updates the selection with the specified item.
    /// </summary>
    /// <param name="newItem">The new item.</param>
    /// <param name="toggle">if set to <c>true</c> the selection state of the item is toggled.</param>
    protected internal virtual void UpdateSelection(TelvimexTreeViewItem newItem, bool toggle) {
      Guard.ArgumentIsNotNull(newItem, () => newItem);
      SetFocus(newItem);
      if (SelectionMode == DataGridSelectionMode.Single) {
        if (SelectedItem != null) {
          // SelectedItem may hold either a container or a data item, so it is resolved to a
          // container first. If the old item has no realized container, nothing is unselected.
          TelvimexTreeViewItem currSelectedItem = (SelectedItem is TelvimexTreeViewItem) ? (TelvimexTreeViewItem)SelectedItem : (TelvimexTreeViewItem)this.GetContainerFromItem(SelectedItem);
          if (currSelectedItem != null) {
            currSelectedItem.SingleUnselect();
          }
        }
        newItem.SingleSelect();
      }

      if (SelectionMode == DataGridSelectionMode.Extended) {
        // Ctrl, Shift or an explicit toggle flips only the clicked item, and the rest of the
        // selection stays. The key checks need an exact match, so Ctrl+Shift together counts as
        // neither.
        if (IsCtrlPressed || toggle || IsShiftPressed) {
          if (newItem.IsSelected) {
            newItem.Unselect();
          } else {
            newItem.Select();
          }
        } else {
          // This is evaluated before the selection is cleared. A plain click on the activated item
          // clears everything and leaves that item unselected as well.
          bool remainSelection = ActivatedItem != null && ActivatedItem.Equals(newItem.DataContext);
          // The loop works on a copy, because removing from SelectedItems while enumerating it
          // would invalidate the enumerator.
          List<object> removableItems = new List<object>(SelectedItems.Cast<object>());
          foreach (object removableItem in removableItems) {

            SelectedItems.Remove(removableItem);
            TelvimexTreeViewItem container = this.GetContainerFromItem(removableItem) as TelvimexTreeViewItem;
            if (container != null) {
              container.Unselect();
            }
          }
          if (!remainSelection && !SelectedItems.Contains(newItem.DataContext)) {
            newItem.Select();
          }
        }
      }
    }

    /// <summary>
    /// Sets focus to the specified item.
    /// </summary>
    /// <param name="newItem">The new item.</param>
    protected internal void SetFocus(TelvimexTreeViewItem newItem) {
      Guard.ArgumentIsNotNull(newItem, () => newItem);
      FocusedItem = newItem.DataContext;
    }

    /// <summary>
    /// Sets focus to the specified item.
    /// </summary>
    /// <param name="newDataContext">The new data context.</param>
    protected internal void SetFocus(object newDataContext) {
      FocusedItem = newDataContext;
    }

    /// <summary>
    /// Called when the <see cref="P:System.Windows.Controls.ItemsControl.Items"/> property changes.
    /// </summary>
    /// <param name="e">Information about the event.</param>
    protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e) {
      base.OnItemsChanged(e);

      if (AutoExpandAll) {
        // ExpandAll is queued on the dispatcher so it runs after this items change has been fully
        // processed, not in the middle of it.
        Dispatcher.BeginInvoke((Action)this.ExpandAll);
      }
    }

    /// <summary>
    /// Determines if the specified item is (or is eligible to be) its own container.
    /// </summary>
    /// <param name="item">The item to check.</param>
    /// <returns>
    /// true if the item is (or is eligible to be) its own container; otherwise, false.
    /// </returns>
    protected override bool IsItemItsOwnContainerOverride(object item) {
      return item is TelvimexTreeViewItem;
    }

    /// <summary>
    /// When implemented in a derived class, returns class-specific <see cref="T:System.Windows.DependencyObject"/> instances for the <see cref="T:System.Windows.Controls.ItemsControl"/> to use.
    /// </summary>
    /// <returns>
    /// A new container instance.
    /// </returns>
    protected override DependencyObject GetContainerForItemOverride() {
      // The first container generated after a new items source schedules one re-expansion of the
      // selected node. The flag is reset so later containers for the same source do not schedule
      // it again.
      if (itemsSourceChanged) {
        if (SelectedItem != null) {
          ((IUIDispatcher)UIDispatcher.Instance).BeginInvoke(UpdateAndExpandSelectedNode);
        }
        itemsSourceChanged = false;
      }
      // Containers copy ShowRowCheckBoxes and ShowDrilldownButton when they are created. Changing
      // these properties later does not reach containers that already exist.
      return new TelvimexTreeViewItem {
        ShowCheckBox = ShowRowCheckBoxes,
        ShowDrilldownButton = ShowDrilldownButton
      };
    }

    /// <summary>
    /// Called before the <see cref="E:System.Windows.Controls.TreeView.SelectedItemChanged"/> routed event occurs.
    /// </summary>
    /// <param name="e">Information about the event.</param>
    protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e) {
      Guard.ArgumentIsNotNull(e, () => e);
      // While the tree has no height, the new value is not adopted, and focus is put back on the
      // current SelectedItem.
      if (IsTreeViewNotVisible()) {
        OmitSelectionChanged();
      } else {
        if (SelectionMode == DataGridSelectionMode.Single) {
          SelectedItem = e.NewValue;
        } else {
          SetFocus(e.NewValue);
        }
        SetFocus(e.NewValue);
      }
    }

    #endregion

    #region Properties

    private bool IsCtrlPressed {
      get {
        return this.Keyboard.Modifiers == ModifierKeys.Control;
      }
    }

    private bool IsShiftPressed {
      get {
        return this.Keyboard.Modifiers == ModifierKeys.Shift;
      }
    }

    private IKeyboard keyboard;
    /// <summary>
    /// This is resolved once and cached. An IKeyboard registered with the service locator takes
    /// precedence, and a new Keyboard is the fallback.
    /// </summary>
    private IKeyboard Keyboard {
      get {
        if (keyboard == null) {
          if (ServiceLocator.Current != null) {
            keyboard = ServiceLocator.Current.TryResolve<IKeyboard>();
          }
          if (keyboard == null)
            keyboard = new Keyboard();
        }

        return keyboard;
      }
    }

    private readonly TelvimexTreeViewBindingProperties bindingProperties;
    private ScrollViewer scrollViewer;
    private HierarchicalDataTemplate template;
    private bool itemsSourceChanged;
    #endregion

    #region Methods

    private bool IsTreeViewNotVisible() {
      return ActualHeight == 0 && ActualHeight == 0;
    }

    private void OmitSelectionChanged() {
      SetFocus(SelectedItem);
    }

    /// <summary>
    /// Only containers that are currently realized in the visual tree are collapsed.
    /// </summary>
    private void CollapseAllVisibleItems() {
      var items = UITools.GetVisualDescendants<TreeViewItem>(this);
      foreach (var item in items) {
        item.IsExpanded = false;
      }
    }

    private TelvimexTreeViewItem FindItemNodeInChildren(TelvimexTreeViewItem parent, object item, IList<object> visitedItems) {
      Guard.ArgumentIsNotNull(parent, "parent");
      Guard.ArgumentIsNotNull(parent.ItemContainerGenerator, "parent.ItemContainerGenerator");

      TelvimexTreeViewItem foundItem = null;
      // This is called before the loop so the children are present in Items when they are walked.
      parent.PopulateChildren();
      foreach (object child in parent.Items) {
        // A child is either its own container or looked up through the generator. Children without
        // a realized container are skipped, together with their whole subtree.
        var childTreeviewItem = child is TelvimexTreeViewItem ? (TelvimexTreeViewItem)child : parent.ItemContainerGenerator.ContainerFromItem(child) as TelvimexTreeViewItem;
        // visitedItems makes sure each item is descended into at most once, which stops repeated
        // or cyclic items from recursing forever.
        if (childTreeviewItem != null && (child != null && !visitedItems.Contains(child))) {
          // Nested matches require the same instance. The top level in FindItemNode uses Equals,
          // so an equal but distinct object is found only among root items.
          if (ReferenceEquals(child, item)) {
            foundItem = childTreeviewItem;
            break;
          }
          visitedItems.Add(child);
          foundItem = FindItemNodeInChildren(childTreeviewItem, item, visitedItems);
          if (foundItem != null) {
            break;
          }
        }
      }
      if (foundItem != null) {
        // Each ancestor is expanded on the way back up, so the whole path to the found node ends
        // up open.
        parent.IsExpanded = true;
      }
      return foundItem;
    }

    private ScrollBar FindScrollBar(Orientation orientation) {
      return UITools.GetDescendants<ScrollBar>(this).FirstOrDefault(s => {
        return s.Orientation == orientation;
      });
    }

    #endregion

    #region Event handlers

    private void TelvimexTreeViewLoaded(object sender, RoutedEventArgs routedEventArgs) {
      template = ItemTemplate as HierarchicalDataTemplate;
      // This is queued so it runs after loading has finished, once the layout exists.
      Dispatcher.BeginInvoke((Action)ResetSelectedItemBinding);
      // In single selection mode checkboxes are forced off on every Loaded, overriding any value
      // set before.
      if (SelectionMode == DataGridSelectionMode.Single) {
        ShowRowCheckBoxes = false;
      }
    }

    private void ResetSelectedItemBinding() {
      // reset the selected item - a resize may have occurred
      // meanwhile and the click target does not fit anymore.
      object selectedItem = SelectedItem;
      // Assigning the same value raises no change notification. Setting null first forces
      // SelectedItemPropertyChanged to run again for the original item.
      SelectedItem = null;
      SelectedItem = selectedItem;
    }

    #endregion

    #region Utility functions

    private TelvimexTreeViewItem FindItemNode(object item) {
      if (item != null) {
        var visitedItems = new List<object>();

        foreach (object child in Items) {
          var childTreeviewItem = child is TelvimexTreeViewItem ? (TelvimexTreeViewItem)child : ItemContainerGenerator.ContainerFromItem(child) as TelvimexTreeViewItem;

          // Null children are skipped, and a root item matches by Equals.
          if (child != null && childTreeviewItem != null) {
            if (child.Equals(item)) {
              return childTreeviewItem;
            }
            visitedItems.Add(child);
            childTreeviewItem = FindItemNodeInChildren(childTreeviewItem, item, visitedItems);
            if (childTreeviewItem != null) {
              return childTreeviewItem;
            }
          }
        }
      }
      return null;
    }

    private void UpdateAndExpandSelectedNode() {
      if (SelectedItem == null) {
        return;
      }
      // Virtual items expand themselves, because their containers may not exist yet.
      var recursiveTreeViewItem = SelectedItem as IVirtualTreeViewItem;
      if (recursiveTreeViewItem != null) {
        TelvimexTreeViewItem container = GetContainer(SelectedItem, this);

        // Visible items are collapsed and the item re-expands its own path when it has no
        // container, is a root item, or has a collapsed ancestor.
        if (container == null || (container.ParentItem == null || !IsPathExpanded(container))) {
          CollapseAllVisibleItems();
          // This is queued so the collapse above takes effect before the item expands its path.
          Dispatcher.BeginInvoke((Action)(() => recursiveTreeViewItem.Expand()));
        }
      } else {
        // The search also expands the path to the node. Scrolling is queued so the layout of the
        // newly expanded nodes is in place first.
        TelvimexTreeViewItem treeViewItem = FindItemNode(SelectedItem);
        if (treeViewItem != null) {
          ((IUIDispatcher)UIDispatcher.Instance).BeginInvoke(() => UITools.ScrollIntoView(scrollViewer, treeViewItem, 0, 0));
        }
      }
    }

    #endregion

    #region More event handlers

    private void TelvimexTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
      // In single mode the base event's new value is copied into this control's SelectedItem
      // property.
      if (SelectionMode == DataGridSelectionMode.Single) {
        SelectedItem = e.NewValue;
      }
    }

    private static void FocusedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      TelvimexTreeView tree = d as TelvimexTreeView;
      if (tree != null) {
        // Keyboard focus moves only when the focused item has a realized container.
        TelvimexTreeViewItem container = GetContainer(e.NewValue, tree);
        if (container != null) {
          container.Focus();
        }
      }
    }

    private static TelvimexTreeViewItem GetContainer(object element, TreeView treeView) {
      // The element may already be a container. Otherwise its container is looked up from the data
      // item.
      return element is TelvimexTreeViewItem ? (TelvimexTreeViewItem)element : (TelvimexTreeViewItem)treeView.GetContainerFromItem(element);
    }

    private static void ActivatedItemChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs) {
      TelvimexTreeView tree = (TelvimexTreeView)dependencyObject;
      if (tree.ActivatedItemChangedCommand != null) {
        // Without an explicit parameter, the command receives the newly activated item.
        object parameter = tree.ActivatedItemChangedCommandParameter ?? eventArgs.NewValue;
        if (tree.ActivatedItemChangedCommand.CanExecute(parameter)) {
          tree.ActivatedItemChangedCommand.Execute(parameter);
        }
      }
      // The button of the new container is set active before the old one is set inactive.
      TelvimexTreeViewItem newItemContainer = GetContainer(eventArgs.NewValue, tree);
      TelvimexTreeViewItem oldItemContainer = GetContainer(eventArgs.OldValue, tree);
      if (newItemContainer != null) {
        newItemContainer.SetButtonActive();
      }
      if (oldItemContainer != null) {
        oldItemContainer.SetButtonInactive();
      }
    }

    private static void AutoExpandAllChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
      var tree = dependencyObject as TelvimexTreeView;
      // Expand-all runs synchronously, and only when virtualization is off. Setting the property
      // to false does not collapse anything.
      if (tree != null && (bool)args.NewValue && (!tree.UseVirtualization)) {
        ((IUIDispatcher)UIDispatcher.Instance).Invoke(() => tree.ExpandAll());
      }
    }

    private static void SelectedItemPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
      var tree = obj as TelvimexTreeView;
      if (tree != null) {
        // Applying the template first assigns scrollViewer, which UpdateAndExpandSelectedNode uses
        // for scrolling. The selection can change before the template has been applied.
        tree.ApplyTemplate();
        if (tree.SelectionMode == DataGridSelectionMode.Single) {
          tree.UpdateAndExpandSelectedNode();

          TelvimexTreeViewItem container = GetContainer(e.NewValue, tree);
          if (container != null) {
            container.SingleSelect();
          }
          // The old container is unselected only if the old value does not equal the new one.
          if (e.OldValue != null && !e.OldValue.Equals(e.NewValue)) {
            TelvimexTreeViewItem oldContainer = GetContainer(e.OldValue, tree);
            if (oldContainer != null) {
              oldContainer.SingleUnselect();
            }
          }
        }
      }
    }

    private static void UseVirtualizationChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
      var tree = dependencyObject as TelvimexTreeView;
      if (tree != null) {
        if ((bool)args.NewValue) {
          VirtualizingPanel.SetVirtualizationMode(tree, VirtualizationMode.Standard);
          VirtualizingPanel.SetIsVirtualizing(tree, true);
        }
      }
    }

    private static MouseButtonEventArgs GetFakeMouseButtonEventArgs() {
      // This builds a synthetic left-button-down event with timestamp 0, so code can click a
      // container without real mouse input.
      return new MouseButtonEventArgs(InputManager.Current.PrimaryMouseDevice, 0, MouseButton.Left) { RoutedEvent = MouseLeftButtonDownEvent };
    }

    private static bool IsPathExpanded(TreeViewItem item) {
      bool isFound = true;
      // The check starts at the parent, so the item's own IsExpanded does not count. An item
      // without ancestors returns true.
      item = FindParentItem(item);

      while (item != null && isFound != false) {
        isFound = item.IsExpanded;
        item = FindParentItem(item);
      }
      return isFound;
    }

    private static TreeViewItem FindParentItem(DependencyObject item) {
      // The search starts one level above the item.
      DependencyObject parent = VisualTreeHelper.GetParent(item);
      return UITools.FindParent<TreeViewItem>(parent);
    }

    #endregion

    #region Code  behind functions

    /// <summary>
    /// The return value says whether a container was found. When it is false, nothing was clicked.
    /// </summary>
    internal bool ClickItem(object item) {
      var container = this.GetContainerFromItem(item) as TelvimexTreeViewItem;
      if (container != null) {
        container.Click(GetFakeMouseButtonEventArgs());
      }
      return container != null;
    }

    internal bool ClickCheckbox(object item) {
      var container = this.GetContainerFromItem(item) as TelvimexTreeViewItem;
      if (container != null) {
        container.ClickCheckbox();
      }
      return container != null;
    }

    internal bool ClickDrilldown(object item) {
      var container = this.GetContainerFromItem(item) as TelvimexTreeViewItem;
      if (container != null) {
        container.ClickDrilldown();
      }
      return container != null;
    }

    internal IEnumerable<object> GetNextLevel(object item) {
      try {
      // The child collection is read through reflection, using the path of the ItemsSource binding
      // in the hierarchical template. Any failure falls through to the container lookup below: no
      // template captured at Loaded, a non-Binding ItemsSource, a missing property, or a value
      // that is not IEnumerable<object>.
      PropertyPath path = ((Binding)template.ItemsSource).Path;
        var prop = item.GetType().GetProperty(path.Path, BindingFlags.Public | BindingFlags.Instance);
        var value = (IEnumerable<object>)prop.GetValue(item, null);
        return value ?? Enumerable.Empty<object>();
      } catch (Exception) {
        //ignore, weiter im code
      }

      TelvimexTreeViewItem container = FindItemNode(item);
      // The fallback returns only the children of a realized container, and the lookup also
      // expands the path to the item.
      return container == null ? Enumerable.Empty<object>() : container.Items.Cast<object>();
    }

    internal bool IsItemSelected(object item) {
      if (SelectionMode == DataGridSelectionMode.Extended) {
        // In extended mode membership in SelectedItems decides. Otherwise the item must equal
        // SelectedItem.
        return SelectedItems.Contains(item);
      } else {
        return SelectedItem != null && SelectedItem.Equals(item);
      }
    }

    #endregion
  }
}
