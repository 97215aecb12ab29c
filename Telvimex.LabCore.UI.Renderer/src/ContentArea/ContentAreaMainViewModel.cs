/*
 * Drives a tabbed content area: it builds one tab per sub-target of the forwarding navigation
 * target and keeps the selected tab in step with navigation, with the toolbar's expansion state
 * and with pending edits. Every selection change goes through the SelectedTabIndex setter. The
 * setter updates the active visual, remembers the default tab and starts a journaled navigation.
 * Three counters can hold that navigation back: one while content is being received, one while the
 * last tab is reopened and one while a portlet collapses. Event aggregator messages and the
 * content area model's lock events feed into the setter, and Dispose unhooks them and deactivates
 * every panel view it created.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Data;
using System.Windows.Input;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.Events;
using Telvimex.LabCore.UI.Controls.Controls;
using Telvimex.LabCore.UI.Controls.Converters;
using Telvimex.LabCore.UI.Renderer.Converters;
using Telvimex.LabCore.UI.Controls.Extensions;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Routing;
using Telvimex.LabCore.UI.Renderer.ContentTargetArea;
using Telvimex.LabCore.UI.Renderer.Events;
using Telvimex.LabCore.UI.Renderer.NavigationPanel;
using Telvimex.LabCore.UI.Renderer.PanelConduction;
using Telvimex.LabCore.UI.Renderer.ToolBarArea;
using Telvimex.LabCore.UI.Renderer.UserAssistance;
using Telvimex.LabCore.UI.Renderer.WorkArea;
using Telvimex.LabCore.UI.Services;
using Telvimex.LabCore.UI.Shell;
using System.Diagnostics.CodeAnalysis;
using Telvimex.LabCore.Diagnostics;

namespace Telvimex.LabCore.UI.Renderer.ContentArea {


    [MvvmShellLifetime]
    [ViewModel("ContentAreaMainView")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This is the main view model and therefore uses a lot of other components")]
    public class ContentAreaMainViewModel : ObservableObject, IDisposable {

        /// <summary>
        /// Each panel view created for a tab is kept here so that Dispose can deactivate it.
        /// </summary>
        private readonly List<NavigationPanelView> panelViews = new List<NavigationPanelView>();

        private readonly IEventAggregator eventAggregator;

        private readonly IForwardingNavigationTarget forwardingNavigationTarget;

        private readonly INavigationService navigationService;

        private readonly IToolBarModel toolBarModel;

        private readonly ContextVisual contextVisual;

        private readonly IDispatcher dispatcher;

        private readonly IApplicationTabModelManagement applicationTabModel;

        private readonly IMvvmLookupService lookupService;

        private readonly BoolToVisibilityConverter boolToVisibilityConverter = new BoolToVisibilityConverter();

        private readonly IEditingService editingService;

        /// <summary>
        /// The tab that was selected when the toolbar expanded. The edit-pending check accepts it
        /// without a prompt, and a cancelled navigation falls back to it.
        /// </summary>
        private int lastOpenedTabOnCancel = 0;

        private bool isNavigationBarVisible;

        private bool isLoading;

        private bool isLocked;

        private bool disposed;

        /// <summary>
        /// This and the next two fields are nesting counters rather than flags, so a nested guarded
        /// call cannot clear a guard that an outer call still needs. NavigateIfNecessary reads all
        /// three.
        /// </summary>
        private int portletCollapsing;

        private int receivingContent;

        private int reopeningLastTab;

        private int selectedTabIndex;

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "No reason to split constructor")]
        [ImportingConstructor]
        public ContentAreaMainViewModel(
            IEventAggregator eventAggregator,
            INavigationService navigationService,
            SidebarViewModel sidebarViewModel,
            ContextVisual contextVisual,
            IToolBarModel toolBarModel,
            IApplicationTabModelManagement applicationTabModel,
            IForwardingNavigationTarget forwardingNavigationTarget,
            IMvvmLookupService lookupService,
            IDispatcher dispatcher,
            IEditingService editService,
            ShellConfiguration shellConfiguration) {
                Guard.ArgumentIsNotNull(navigationService, () => navigationService);
                Guard.ArgumentIsNotNull(sidebarViewModel, () => sidebarViewModel);
                Guard.ArgumentIsNotNull(contextVisual, () => contextVisual);
                Guard.ArgumentIsNotNull(toolBarModel, () => toolBarModel);
                Guard.ArgumentIsNotNull(forwardingNavigationTarget, () => forwardingNavigationTarget);
                Guard.ArgumentIsNotNull(eventAggregator, () => eventAggregator);
                Guard.ArgumentIsNotNull(lookupService, () => lookupService);
                Guard.ArgumentIsNotNull(dispatcher, () => dispatcher);
                Guard.ArgumentIsNotNull(applicationTabModel, () => applicationTabModel);
                Guard.ArgumentIsNotNull(editService, () => editService);
                Guard.ArgumentIsNotNull(shellConfiguration, () => shellConfiguration);
                this.eventAggregator = eventAggregator;
                this.navigationService = navigationService;
                this.forwardingNavigationTarget = forwardingNavigationTarget;
                this.toolBarModel = toolBarModel;
                Sidebar = sidebarViewModel;
                this.contextVisual = contextVisual;
                this.lookupService = lookupService;
                this.dispatcher = dispatcher;
                editingService = editService;
                this.applicationTabModel = applicationTabModel;

                SelectionChangedCommand = new DelegateCommand<object>(item => eventAggregator.GetEvent<NavigationTabChangedEvent>().Publish(new NavigationTabChangedEventData() { SelectedTab = item }));

                HideNavigationBarConfigValue = shellConfiguration.HideNavigationBar;
                // The content area counts as expanded exactly when the toolbar is not.
                isContentAreaExpanded = !toolBarModel.IsToolBarExpanded;
                isNavigationBarVisible = CalculateNavigationBarVisibility();

                eventAggregator.GetEvent<ContentAreaChangedEvent>().Subscribe(OnContentReceivedChanged);
                eventAggregator.GetEvent<ContentTabExpansionChangedEvent>().Subscribe(ContentTabExpansionChanged);

                // This runs last, after every field it relies on has been assigned.
                InitializeTabs(forwardingNavigationTarget);
        }

        private void IsLockedChanged(object sender, IsLockedChangedEventArgs e) {
            IsLocked = e.IsLocked;
        }

        private IContentAreaModel contentAreaModel;

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "No reason to split up")]
        [Import("Telvimex.LabCore.UI.Renderer.Internal")]
        public IContentAreaModel ContentAreaModel {
            get {
                return contentAreaModel;
            }
            set {
                // Detaches from the previous model so that a replaced model no longer drives
                // IsLocked.
                if (contentAreaModel != null) {
                    contentAreaModel.IsLockedChanged -= IsLockedChanged;
                }
                contentAreaModel = value;
                if (value != null) {
                    contentAreaModel.IsLockedChanged += IsLockedChanged;
                    IsLocked = contentAreaModel.IsLocked;
                } else {
                    // Without a model the area is treated as locked, which also makes IsEnabled
                    // false.
                    IsLocked = true;
                }
            }
        }

        public SidebarViewModel Sidebar { get; private set; }

        public bool IsLocked {
            get {
                return isLocked;
            }
            private set {
                isLocked = value;
                OnPropertyChanged(() => IsLocked);
                // IsEnabled is derived from IsLocked, so bindings to it must be told of the change
                // as well.
                OnPropertyChanged(() => IsEnabled);
            }
        }

        public bool IsEnabled {
            get {
                // For example, when navigation has started (IsLoading true) but the area is not
                // locked, IsEnabled is false until ResponseListener clears loading.
                return !IsLocked && !IsLoading;
            }
        }

        public bool IsNavigationBarVisible {
            get {
                return isNavigationBarVisible;
            }
            set {
                isNavigationBarVisible = value;
                OnPropertyChanged(() => IsNavigationBarVisible);
            }
        }

        private bool isContentAreaExpanded;

        private bool IsContentAreaExpanded {
            get {
                return isContentAreaExpanded;
            }
            set {
                isContentAreaExpanded = value;
                // Navigation bar visibility is recomputed on every change, so it never lags behind
                // expansion or configuration.
                IsNavigationBarVisible = CalculateNavigationBarVisibility();
            }
        }

        private bool HideNavigationBarConfigValue { get; set; }

        private bool CalculateNavigationBarVisibility() {
            return IsContentAreaExpanded && !HideNavigationBarConfigValue;
        }

        /// <summary>
        /// The index the area falls back to when it re-expands without a pending user choice. It
        /// starts at -1, meaning no tab.
        /// </summary>
        private int defaultSelectedIndex = -1;

        /// <summary>
        /// A tab the user picked while the toolbar stayed expanded; it is applied once on the next
        /// collapse.
        /// </summary>
        private int? restoreToIndex;

        public void ContentTabExpansionChanged(ContentTabExpansionEventData payload) {
            Guard.ArgumentIsNotNull(payload, () => payload);

            if (payload.Expanded) {
                // On expansion the current tab is remembered and the selection is cleared, so no
                // content visual stays active.
                lastOpenedTabOnCancel = SelectedTabIndex;
                SelectedTabIndex = -1;
                IsContentAreaExpanded = false;
            } else {
                IsContentAreaExpanded = true;
                // This suppresses navigation while the restored index is applied, unless the
                // target tab has no breadcrumb trail.
                portletCollapsing++;
                try {
                    if (restoreToIndex.HasValue) {
                        var index = restoreToIndex.Value;
                        restoreToIndex = null;
                        SelectedTabIndex = index;
                    } else {
                        SelectedTabIndex = defaultSelectedIndex;
                    }
                } finally {
                    portletCollapsing--;
                }
            }
        }

        public ICommand UserSelectedIndexChangeCommand {
            get {
                return new DelegateCommand<int>(index => {
                    //if it was already expanded from the current value we want to bring it back, else we collapse
                    toolBarModel.IsToolBarExpanded = false;
                    // If the toolbar is still expanded, the choice is stored and
                    // ContentTabExpansionChanged applies it when the collapse event arrives.
                    if (toolBarModel.IsToolBarExpanded) {
                        //the user selected a new tab (index) but the toolbar was already expanded
                        //we want to remember the new choice and restore it after collapsing
                        restoreToIndex = index;
                        //note: toolbar setter could collapse directly but not necessarily so we have to remember the change here
                    } else {
                        //keep the behavior intact
                        SelectedTabIndex = index;
                    }
                });
            }
        }

        public int SelectedTabIndex {
            get {
                return selectedTabIndex;
            }
            set {

                // Going from no selection back to the default tab counts as reopening. For
                // example, with selectedTabIndex -1 and defaultSelectedIndex 2, setting 2 raises
                // reopeningLastTab, so an existing breadcrumb trail is not navigated again.
                var resetLastOpenedTab = selectedTabIndex == -1 && value == defaultSelectedIndex;
                if (resetLastOpenedTab) {
                    reopeningLastTab++;
                }
                try {
                    // While the navigation bar is hidden and an edit is open, switching to a tab
                    // other than -1 or the remembered tab goes through a journaled navigation
                    // first, so the editing flow can intervene.
                    if (!IsNavigationBarVisible && editingService != null && editingService.IsAnyEditing && value != -1 && value != lastOpenedTabOnCancel) {
                        HandleNavigationOnEditPending(value);
                        // Returning here still runs the finally block, but it leaves the field,
                        // the tab model and the change notification untouched until the navigation
                        // responds.
                        return;
                    }

                    selectedTabIndex = value;
                    UpdateActiveTabVisual();

                    if (value != -1) {
                        // Only real tabs become the default; -1 would otherwise wipe the tab to
                        // restore.
                        defaultSelectedIndex = selectedTabIndex;
                    }

                    NavigateIfNecessary();
                } finally {
                    if (resetLastOpenedTab) {
                        reopeningLastTab--;
                    }
                }
                // The tab model is updated only after the guarded section, so a deferred
                // edit-pending request never reaches it.
                applicationTabModel.SelectedIndex = value;
                OnPropertyChanged(() => SelectedTabIndex);
            }
        }
        private void HandleNavigationOnEditPending(int value) {
            var route = forwardingNavigationTarget.SubTargets[value].BaseRoute;

            //we need to journal the request to be able to restore the state once the edit info box was canceled and we navigated somewhere else
            navigationService.BeginNavigate(Request.For(route).WithJournalingEnabled(true), response => dispatcher.BeginInvoke(() => {
                if (response.Result is CancelResult) {
                    // The field is set directly, bypassing the setter, so reverting the selection
                    // does not trigger another navigation or edit check.
                    selectedTabIndex = lastOpenedTabOnCancel;
                    OnPropertyChanged(() => SelectedTabIndex);
                    //reset selection to inital tab
                } else {
                    // just confirmed the info box, navigation allowed to continue
                    SelectedTabIndex = value;
                }

            }));
        }

        private void NavigateIfNecessary() {
            if (SelectedTabIndex >= 0) {
                var target = forwardingNavigationTarget.SubTargets[SelectedTabIndex];
                var emptyBreadCrumb = target.BreadcrumbTrail == null;
                // The && binds tighter than the ||, so navigation happens when no content is
                // arriving and either no reopen or collapse is under way, or the tab has no
                // breadcrumb. For example, with portletCollapsing 1 and a null breadcrumb trail it
                // still navigates; with receivingContent 1 it never does.
                if (receivingContent == 0 && (reopeningLastTab == 0 && portletCollapsing == 0 || emptyBreadCrumb)) {
                    IsLoading = true;
                    NavigateToActiveTab();
                }

                // This is raised for any valid index, even when no navigation started.
                OnPropertyChanged(() => SelectedTabIndex);
            }
        }


        public ICommand SelectionChangedCommand { get; set; }

        private ObservableCollection<TelvimexTabItem> tabs;

        public IEnumerable<TelvimexTabItem> Tabs {
            get {
                return tabs;
            }
        }

        public bool IsLoading {
            get {
                return isLoading;
            }

            private set {
                isLoading = value;
                OnPropertyChanged(() => IsLoading);
                OnPropertyChanged(() => IsEnabled);
            }
        }

        private void NavigateToActiveTab() {
            var route = forwardingNavigationTarget.SubTargets[SelectedTabIndex].BaseRoute;
            navigationService.BeginNavigate(Request.For(route).WithJournalingEnabled(true), ResponseListener);
        }

        private void ResponseListener(IResourceResponse response) {
            // Navigation responses may come back on another thread, and IsLoading feeds bindings,
            // so the call is marshalled to the dispatcher and re-entered there.
            if (!dispatcher.CheckAccess()) {
                dispatcher.Invoke(() => ResponseListener(response));
                return;
            }

            IsLoading = false;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "No reason to split it up")]
        private void InitializeTabs(IForwardingNavigationTarget target) {
            tabs = new ObservableCollection<TelvimexTabItem>(target.SubTargets.Select(t => CreateTabItem(t, target)));
            //Being in loading by default is necessary for the loading airspace overlay to be shown
            //if the parent navigation target of all tabs may show different airspacers (e.g. Dashboard)

            if (toolBarModel.IsToolBarExpanded) {
                // Nothing is selected while the toolbar is expanded; the active sub-target's index
                // is kept as the default for later.
                selectedTabIndex = -1; // will be reset by the GridSplitter
                defaultSelectedIndex = target.SubTargets.IndexOf(target.ActiveSubTarget);
            } else {
                selectedTabIndex = target.SubTargets.IndexOf(target.ActiveSubTarget);
                defaultSelectedIndex = selectedTabIndex;
                // The backing field is set directly because no view is bound yet during
                // construction.
                isLoading = true; // will only be set during load, but if we restore from Navigation journal no change will be done
                NavigateToActiveTab();
            }

            UpdateActiveTabVisual();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "No way to split it up")]
        private TelvimexTabItem CreateTabItem(ITabNavigationTarget tab, IForwardingNavigationTarget target) {
            var navigationInfo = navigationService.GetNavigationDisplayInfo(Request.For(tab.BaseRoute));

            // all references to extendable UI entities need to use MVVM lookup services. otherwise, Inheritance in a UI extension
            // is impossible
            var headerElement = lookupService.TryResolveView("ContentAreaTabHeader") as FrameworkElement;

            // The lookup service may return no header view, and the tab is then created without a
            // header data context.
            if (headerElement != null) {
                headerElement.DataContext = navigationInfo;
            }

            var item = new TelvimexTabItem {
                Header = headerElement,
                Content = CreatePanelView(target, tab),
            };
            item.MouseLeftButtonDown += ForceExpandIfAlreadyActive;

            // The automation id is set only when the route has a target node, and it comes from
            // that node's segment.
            if (tab.BaseRoute != null && tab.BaseRoute.TargetNode != null) {
                AutomationProperties.SetAutomationId(item, tab.BaseRoute.TargetNode.Segment);
            }

            // Tab visibility and enabled state follow the navigation display info live through
            // bindings, not as values copied once.
            item.SetBinding(TelvimexTabItem.VisibilityProperty, new Binding("IsVisible") {
                Source = navigationInfo,
                Converter = boolToVisibilityConverter
            });
            item.SetBinding(TelvimexTabItem.IsEnabledProperty, new Binding("IsEnabled") {
                Source = navigationInfo
            });

            return item;
        }

        private void ForceExpandIfAlreadyActive(object sender, System.Windows.Input.MouseButtonEventArgs args) {
            // Clicking the tab that is already selected while the toolbar is expanded collapses
            // the toolbar, which brings that tab's content back.
            if (toolBarModel.IsToolBarExpanded && selectedTabIndex >= 0 && tabs[selectedTabIndex] == sender) {
                toolBarModel.IsToolBarExpanded = false;
            }
        }

        private void UpdateActiveTabVisual() {
            // With no selection (-1) the active visual is cleared instead of indexing the tab
            // collection.
            contextVisual.ActiveContentAreaVisual = (selectedTabIndex >= 0) ? tabs[selectedTabIndex].Content : null;
        }

        private NavigationPanelView CreatePanelView(IForwardingNavigationTarget target, ITabNavigationTarget tab) {
            var view = new NavigationPanelView {
                Target = tab,
                NavigationTargetWithDynamicCapacity = target,
            };
            view.Activate();
            // The view is activated before it is tracked, and Dispose later deactivates every
            // tracked view.
            panelViews.Add(view);
            return view;
        }

        public void OnContentReceivedChanged(object payload) {
            // The incoming content comes from a navigation that has already happened, so the
            // selection is only synchronised to the active sub-target and no new navigation
            // starts.
            receivingContent++;
            try {
                SelectedTabIndex = forwardingNavigationTarget.SubTargets.IndexOf(forwardingNavigationTarget.ActiveSubTarget);
            } finally {
                receivingContent--;
            }
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            // Repeated Dispose calls do nothing after the first.
            if (!disposed) {
                if (disposing) {
                    if (contentAreaModel != null) {
                        contentAreaModel.IsLockedChanged -= IsLockedChanged;
                    }

                    eventAggregator.GetEvent<ContentAreaChangedEvent>().Unsubscribe(OnContentReceivedChanged);
                    eventAggregator.GetEvent<ContentTabExpansionChangedEvent>().Unsubscribe(ContentTabExpansionChanged);
                    // This releases the panel views that CreatePanelView activated.
                    panelViews.ForEach(s => s.Deactivate());
                }

                disposed = true;
            }
        }
    }

}
