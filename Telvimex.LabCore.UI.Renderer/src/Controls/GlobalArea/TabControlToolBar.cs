/*
 * A TabControl that builds one GlobalAreaItem tab per IToolBarItem in ToolBarItemsSource, ordered
 * by category, with a HorizontalPositioning value that GlobalAreaPanel uses for placement. Tabs
 * are rebuilt whenever the source list or either template is replaced. Selection is kept in step
 * with SelectedToolBarItem. After Loaded, a selection change that does not come through
 * SelectedToolBarItem is undone, using the tabChangeable and tabChanging flags. IsLocked disables
 * tabs whose item is lockable. An ApplicationResetEvent subscription clears the tabs once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telvimex.LabCore.Events;
using Telvimex.LabCore.UI.Parameterization.Mapping;
using Telvimex.LabCore.UI.Renderer.ContentArea;
using Telvimex.LabCore.UI.Controls.ShellControls;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Renderer.Controls.GlobalArea
{
    /// <summary>
    /// Provides the tool bar app header renderer
    ///  
    /// The content is populated with the objects returned by the 
    /// toolbar <see cref="IToolBarContributor"/> for this app instance.
    /// The toolbar contributors are slot based and set up by the core app framework.
    ///  
    /// The tabcontrol is rendered with the control template defined 
    /// by <see cref="TabControlToolBar"/> in the default <see cref="IRenderingTheme"/> 
    /// definition and may be overridden.
    /// </summary>
    public class TabControlToolBar : TabControl
    {
        /// <summary>
        /// Set while this control restores the previous selection, so the nested OnSelectionChanged
        /// call does not try to restore again.
        /// </summary>
        private bool tabChanging;
        /// <summary>
        /// Set only while SetSelectedToolBarItem changes SelectedItem, marking that change as
        /// allowed.
        /// </summary>
        private bool tabChangeable;
        /// <summary>
        /// Until Loaded fires, selection changes only run the base handler and are neither undone
        /// nor synced.
        /// </summary>
        private bool loaded;

        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
            "IsExpanded", typeof(bool), typeof(TabControlToolBar), new PropertyMetadata(true));

        public bool IsExpanded
        {
            get
            {
                return (bool)GetValue(IsExpandedProperty);
            }
            set
            {
                SetValue(IsExpandedProperty, value);
            }
        }

        /// <summary>
        /// The callback fires only when a different list is assigned. Adding to or removing from
        /// the same list does not rebuild the tabs.
        /// </summary>
        public static readonly DependencyProperty ToolBarItemsSourceProperty =
            DependencyProperty.Register(
                "ToolBarItemsSource",
                typeof(IList<IToolBarItem>),
                typeof(TabControlToolBar),
                new PropertyMetadata((sender, e) => ((TabControlToolBar)sender).InitTabs()));

        public IList<IToolBarItem> ToolBarItemsSource
        {
            get { return (IList<IToolBarItem>)GetValue(ToolBarItemsSourceProperty); }

            set { SetValue(ToolBarItemsSourceProperty, value); }
        }

        public static readonly DependencyProperty SelectedToolBarItemProperty =
            DependencyProperty.Register(
                "SelectedToolBarItem",
                typeof(IToolBarItem),
                typeof(TabControlToolBar),
                new PropertyMetadata((sender, e) => ((TabControlToolBar)sender).SetSelectedToolBarItem(e))
            );

        public IToolBarItem SelectedToolBarItem
        {
            get { return (IToolBarItem)GetValue(SelectedToolBarItemProperty); }

            set { SetValue(SelectedToolBarItemProperty, value); }
        }

        /// <summary>
        /// Matches by reference against each tab's DataContext and stops at the first match. If
        /// nothing matches, for example for null, the current tab stays selected.
        /// </summary>
        private void SetSelectedToolBarItem(DependencyPropertyChangedEventArgs e)
        {
            var value = (IToolBarItem)e.NewValue;
            foreach (var itemObj in Items)
            {
                var item = itemObj as TabItem;
                if (item != null)
                {
                    var toolBarItem = item.DataContext as IToolBarItem;
                    if (value == toolBarItem)
                    {
                        tabChangeable = true;
                        try
                        {
                            // Setting SelectedItem raises OnSelectionChanged synchronously while
                            // the flag is set, so the change is accepted and not undone. The
                            // finally clears the flag even if a handler throws.
                            SelectedItem = item;
                        }
                        finally
                        {
                            tabChangeable = false;
                        }

                        break;
                    }
                }
            }
        }

        public static readonly DependencyProperty TabHeaderItemTemplateProperty =
            DependencyProperty.Register(
                "TabHeaderItemTemplate",
                typeof(DataTemplate),
                typeof(TabControlToolBar),
                new PropertyMetadata((sender, e) => ((TabControlToolBar)sender).InitTabs()));

        public DataTemplate TabHeaderItemTemplate
        {
            get { return (DataTemplate)GetValue(TabHeaderItemTemplateProperty); }
            set { SetValue(TabHeaderItemTemplateProperty, value); }
        }

        public static readonly DependencyProperty TabItemTemplateProperty =
            DependencyProperty.Register(
                "TabItemTemplate",
                typeof(DataTemplate),
                typeof(TabControlToolBar),
                new PropertyMetadata((sender, e) => ((TabControlToolBar)sender).InitTabs()));

        public DataTemplate TabItemTemplate
        {
            get { return (DataTemplate)GetValue(TabItemTemplateProperty); }

            set { SetValue(TabItemTemplateProperty, value); }
        }

        public static readonly DependencyProperty IsLockedProperty = DependencyProperty.Register(
            "IsLocked", typeof(bool), typeof(TabControlToolBar), new PropertyMetadata(false, (sender, e) => ((TabControlToolBar)sender).LockedChanged((bool)e.NewValue)));

        public bool IsLocked
        {
            get { return (bool)GetValue(IsLockedProperty); }

            set { SetValue(IsLockedProperty, value); }
        }

        /// <summary>
        /// Only runs when IsLocked actually changes. InitTabs applies the same rule to tabs it
        /// creates while locked.
        /// </summary>
        private void LockedChanged(bool newValue)
        {
            if (newValue)
            {
                // The foreach casts each item to TabItem, so any other kind of entry in Items
                // would throw here.
                foreach (TabItem item in Items)
                {
                    var toolBarItem = item.DataContext as IToolBarItem;
                    if (toolBarItem != null)
                    {
                        // When locked, lockable items are disabled and the rest stay enabled. Tabs
                        // without an IToolBarItem are always disabled.
                        item.IsEnabled = !toolBarItem.IsLockable;
                    }
                    else
                    {
                        item.IsEnabled = false;
                    }
                }
            }
            else
            {
                foreach (TabItem item in Items)
                {
                    // Unlocking re-enables every tab, including tabs that had no IToolBarItem.
                    item.IsEnabled = true;
                }
            }
        }

        static TabControlToolBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TabControlToolBar), new FrameworkPropertyMetadata(typeof(TabControlToolBar)));
        }

        public TabControlToolBar()
        {
            // Without a ServiceLocator nothing subscribes, so ApplicationReset is never triggered
            // by the event.
            if (ServiceLocator.Current != null)
            {
                ServiceLocator.Current.Resolve<IEventAggregator>().GetEvent<ApplicationResetEvent>().Subscribe(this.ApplicationReset);
            }

            Loaded += TabControlToolBarLoaded;
        }

        private void TabControlToolBarLoaded(object sender, RoutedEventArgs e)
        {
            loaded = true;
        }

        public void ApplicationReset(object payload)
        {
            // Unsubscribing here means only the first reset clears the tabs through the event.
            ServiceLocator.Current.Resolve<IEventAggregator>().GetEvent<ApplicationResetEvent>().Unsubscribe(this.ApplicationReset);
            this.Items.Clear();
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            Guard.ArgumentIsNotNull(e, () => e);

            base.OnSelectionChanged(e);

            if (!loaded)
            {
                return;
            }

            // A change that came neither from SelectedToolBarItem nor from a restore is undone.
            // Setting SelectedItem below re-enters this method with tabChanging set, so that
            // nested call takes the sync branch instead.
            if (!tabChangeable && !tabChanging)
            {
                tabChanging = true;
                try
                {
                    // Example: if a click moves from tab A to tab B, A is the single removed item
                    // and is selected again. With no previous tab, the selection is cleared.
                    if (e.RemovedItems.Count == 1)
                    {
                        SelectedItem = e.RemovedItems[0];
                    }
                    else
                    {
                        SelectedItem = null;
                    }
                }
                finally
                {
                    tabChanging = false;
                }
            }
            else
            {
                // Reached for accepted changes and for the nested restore call. A cleared
                // selection adds no tab, so SelectedToolBarItem keeps its value.
                var tabItem = e.AddedItems.OfType<TabItem>().FirstOrDefault();
                if (tabItem != null)
                {
                    var tb = tabItem.DataContext as IToolBarItem;
                    if (tb != null)
                    {
                        SelectedToolBarItem = tb;
                    }
                }
            }
        }

        internal void InitTabs()
        {
            // Every rebuild discards the old tabs, and a null source leaves the control empty.
            Items.Clear();

            if (ToolBarItemsSource != null)
            {
                // OrderBy is stable, so items in the same category keep their source order. This
                // order is also the child order GlobalAreaPanel uses for separators and padding.
                var sortedList = ToolBarItemsSource.OrderBy(x => x.Category).ToList();

                foreach (var toolBarItem in sortedList)
                {
                    var item = new GlobalAreaItem();

                    var uiElement = toolBarItem.Name;
                    if (!string.IsNullOrEmpty(uiElement))
                    {
                        // Only set for a non-empty name; the id is the name with a fixed prefix.
                        AutomationProperties.SetAutomationId(item, "Portlet_" + uiElement);
                    }

                    // LoadContent gives each tab its own copy of the template content. On a
                    // compact touch screen that content is also wrapped in a scroll viewer.
                    if (TabItemTemplate != null)
                    {
                        if (InteractionModeMapping.Instance.IsCompactTouchScreen)
                        {
                            item.Content = new CompactTouchScrollViewer
                            {
                                Content = new TelvimexCalloutContainerContentPresenter
                                {
                                    Content = TabItemTemplate.LoadContent()
                                }
                            };
                        }
                        else
                        {
                            item.Content = new TelvimexCalloutContainerContentPresenter
                            {
                                Content = TabItemTemplate.LoadContent()
                            };
                        }
                    }

                    if (TabHeaderItemTemplate != null)
                    {
                        item.Header = TabHeaderItemTemplate.LoadContent();
                    }

                    item.Category = toolBarItem.Category;

                    // Primary goes to the left group; Secondary, Tertiary and Branding go to the
                    // right group.
                    switch (toolBarItem.Category)
                    {
                    case ToolBarItemCategory.Primary:
                        GlobalAreaPanel.SetHorizontalPositioning(item, ToolBarItemPositioning.Left);
                        break;
                    case ToolBarItemCategory.Secondary:
                    case ToolBarItemCategory.Tertiary:
                        GlobalAreaPanel.SetHorizontalPositioning(item, ToolBarItemPositioning.Right);
                        break;
                    case ToolBarItemCategory.Branding:
                        GlobalAreaPanel.SetHorizontalPositioning(item, ToolBarItemPositioning.Right);
                        break;

                    default:
                        // An unmapped category stops the rebuild partway, and the tabs added so
                        // far stay in Items.
                        throw new NotSupportedException();
                    }

                    // This DataContext is what SetSelectedToolBarItem, LockedChanged and
                    // GlobalAreaPanel match and read.
                    item.DataContext = toolBarItem;

                    var frameworkElement = toolBarItem.HeaderContent as FrameworkElement;
                    if (frameworkElement != null)
                    {
                        // Only the first ToolBarItemHeading inside the header content decides
                        // ShowExpander. Without one, the tab keeps its default.
                        var heading = frameworkElement.GetDescendants<ToolBarItemHeading>().FirstOrDefault();
                        if (heading != null)
                        {
                            item.ShowExpander = heading.ShowExpander;
                        }
                    }

                    // New tabs get the current lock state here, because LockedChanged only runs
                    // when IsLocked changes.
                    if (IsLocked)
                    {
                        item.IsEnabled = !toolBarItem.IsLockable;
                    }

                    Items.Add(item);
                }

                // A rebuild leaves no tab selected. The current SelectedToolBarItem is not applied
                // to the new tabs.
                SelectedIndex = -1;
            }
        }
    }
}
