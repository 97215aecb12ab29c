using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.Events;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Journaling;
using Telvimex.LabCore.UI.Navigation.Routing;
using Telvimex.LabCore.UI.Renderer.Favorites;
using Telvimex.LabCore.UI.Renderer.PanelConduction;
using Telvimex.LabCore.UI.Renderer.PanelManagement;
using Telvimex.LabCore.UI.Renderer.WorkArea;

namespace Telvimex.LabCore.UI.Renderer.ContentTargetArea
{
    /// <summary>A navigation target whose number of panels follows the room it is given.</summary>
    public interface INavigationTargetWithDynamicCapacity
    {
        int Capacity { get; set; }
    }

    /// <summary>A target that tells when its list of panel contents changed.</summary>
    public interface INotifyContentListChanged
    {
        event EventHandler<PanelContentChangedEventArgs> ContentListChanged;
    }

    /// <summary>The navigation target of one work area tab: the panels below one node of the sitemap.</summary>
    public interface ITabNavigationTarget : INavigationTarget, INotifyContentListChanged, INotifyPropertyChanged, IDisposable
    {
        IPanelManager PanelManager { get; }

        /// <summary>The route of the tab's node.</summary>
        IRoute BaseRoute { get; }

        IBreadcrumbTrail BreadcrumbTrail { get; }

        IFavoriteContext FavoriteContext { get; }

        bool IsActive { get; set; }

        ISitemapNode TargetRouteNode { get; }

        event EventHandler<EventArgs> StateLoadedEvent;

        void Reset();
    }

    /// <summary>
    /// The root navigation target of the shell: one tab target (<see cref="SubTargets"/>) for each
    /// child of the sitemap's root; content goes to the tab its route lies in, which becomes the
    /// active one.
    /// </summary>
    public interface IForwardingNavigationTarget : INavigationTarget, INavigationTargetWithDynamicCapacity, INotifyPropertyChanged
    {
        IList<ITabNavigationTarget> SubTargets { get; }

        ITabNavigationTarget ActiveSubTarget { get; }

        /// <summary>The base route of the tab the navigation service shows first.</summary>
        IRoute InitialBaseRoute { get; }
    }

    /// <summary>Tells the panels of one panel manager whether their tab is the one shown.</summary>
    public interface IPanelStateNotifier
    {
        bool IsSelectedTab { get; set; }
    }

    /// <summary>Makes the panel manager of a target with its conductor (editing across panels) and state notifier.</summary>
    public interface IPanelManagementFactory
    {
        IPanelManager CreatePanelManager();

        IPanelManager CreatePanelManager(int capacity);

        IPanelConductor CreatePanelConductor(IPanelManager panelManager);

        IPanelStateNotifier CreateStateNotifier(IPanelManager panelManager);
    }

    /// <summary>The navigation target of a navigation frame: panels in a frame of their own.</summary>
    public interface IFrameNavigationTarget : INavigationTarget, INotifyContentListChanged, IDisposable
    {
        /// <summary>Makes the panel manager, with the given number of panels or the default.</summary>
        void Initialize(int? capacity);
    }

    /// <summary>Makes the panel managers and their helpers from the services of the shell.</summary>
    public class PanelManagementFactory : IPanelManagementFactory
    {
        private const string InternalName = "Telvimex.LabCore.UI.Renderer.Internal";
        private readonly IServiceLocator serviceLocator;

        public PanelManagementFactory(IServiceLocator serviceLocator)
        {
            Guard.ArgumentIsNotNull(serviceLocator, () => serviceLocator);
            this.serviceLocator = serviceLocator;
        }

        public IPanelManager CreatePanelManager()
        {
            return new PanelManager(serviceLocator, serviceLocator.Resolve<INavigationService>(), serviceLocator.Resolve<Telvimex.LabCore.Dispatching.IDispatcher>());
        }

        public IPanelManager CreatePanelManager(int capacity)
        {
            var panelManager = new PanelManager(serviceLocator, serviceLocator.Resolve<INavigationService>(), serviceLocator.Resolve<Telvimex.LabCore.Dispatching.IDispatcher>());
            panelManager.Capacity = capacity;
            return panelManager;
        }

        public IPanelConductor CreatePanelConductor(IPanelManager panelManager)
        {
            return new PanelConductor(panelManager, serviceLocator.Resolve<IEditingService>(), serviceLocator.Resolve<INavigationJournal>());
        }

        public IPanelStateNotifier CreateStateNotifier(IPanelManager panelManager)
        {
            return new PanelStateNotifier(
                panelManager,
                serviceLocator.Resolve<IApplicationTabModel>(InternalName),
                new Lazy<IForwardingNavigationTarget>(() => serviceLocator.Resolve<IForwardingNavigationTarget>()));
        }
    }

    /// <summary>
    /// The root navigation target: takes the content the navigation service serves and hands it to
    /// the tab target whose sitemap node lies on the content's route. That tab becomes the active
    /// one and <see cref="ContentAreaChangedEvent"/> tells the work area.
    /// </summary>
    public class ForwardingNavigationTarget : ObservableObject, IForwardingNavigationTarget, IDisposable
    {
        private readonly INavigationService navigationService;
        private readonly IEventAggregator eventAggregator;
        private readonly List<ITabNavigationTarget> subTargets;
        private ITabNavigationTarget activeSubTarget;
        private int capacity;
        private int suppressTabSwitches;

        public ForwardingNavigationTarget(ISitemap sitemap, INavigationService navigationService, IPanelManagementFactory panelManagementFactory, IEventAggregator eventAggregator)
        {
            Guard.ArgumentIsNotNull(sitemap, () => sitemap);
            Guard.ArgumentIsNotNull(navigationService, () => navigationService);
            Guard.ArgumentIsNotNull(panelManagementFactory, () => panelManagementFactory);
            Guard.ArgumentIsNotNull(eventAggregator, () => eventAggregator);
            this.navigationService = navigationService;
            this.eventAggregator = eventAggregator;

            subTargets = sitemap.RootNode.ChildNodes
                .Select(node => (ITabNavigationTarget)new TabNavigationTarget(node, navigationService, panelManagementFactory))
                .ToList();
            ActiveSubTarget = subTargets.FirstOrDefault();

            navigationService.NavigationSubservices.Targets.Add(this);
        }

        public IList<ITabNavigationTarget> SubTargets
        {
            get { return subTargets; }
        }

        public ITabNavigationTarget ActiveSubTarget
        {
            get { return activeSubTarget; }
            private set
            {
                if (ReferenceEquals(activeSubTarget, value))
                {
                    return;
                }
                if (activeSubTarget != null)
                {
                    activeSubTarget.IsActive = false;
                }
                activeSubTarget = value;
                if (activeSubTarget != null)
                {
                    activeSubTarget.IsActive = true;
                }
                OnPropertyChanged(() => ActiveSubTarget);
            }
        }

        public IRoute InitialBaseRoute
        {
            get
            {
                var initialRoute = navigationService.InitialRoute;
                var nodes = initialRoute == null ? new List<ISitemapNode>() : initialRoute.RouteNodes.Select(n => n.SitemapNode).ToList();
                var target = subTargets.FirstOrDefault(t => nodes.Contains(t.TargetRouteNode)) ?? subTargets.FirstOrDefault();
                return target == null ? initialRoute : target.BaseRoute;
            }
        }

        /// <summary>The number of panels each tab shows side by side.</summary>
        public int Capacity
        {
            get { return capacity; }
            set
            {
                capacity = value;
                foreach (var subTarget in subTargets)
                {
                    subTarget.PanelManager.SetCapacityAsync(value);
                }
            }
        }

        /// <summary>While tab switches are suppressed (the shell resets), content does not change the active tab.</summary>
        public void EnableSuppressTabSwitches()
        {
            suppressTabSwitches++;
        }

        public void DisableSuppressTabSwitches()
        {
            if (suppressTabSwitches > 0)
            {
                suppressTabSwitches--;
            }
        }

        public void SetContent(IPresentationData presentationData, NavigationContext context)
        {
            Guard.ArgumentIsNotNull(context, () => context);
            var route = context.Request.Route;
            var nodes = route == null ? new List<ISitemapNode>() : route.RouteNodes.Select(n => n.SitemapNode).ToList();
            var target = subTargets.FirstOrDefault(t => nodes.Contains(t.TargetRouteNode));
            if (target == null)
            {
                return;
            }
            var switchTab = suppressTabSwitches == 0;
            if (switchTab)
            {
                ActiveSubTarget = target;
            }
            target.SetContent(presentationData, context);
            if (switchTab)
            {
                eventAggregator.GetEvent<ContentAreaChangedEvent>().Publish(target);
            }
        }

        public void Dispose()
        {
            navigationService.NavigationSubservices.Targets.Remove(this);
            foreach (var subTarget in subTargets)
            {
                subTarget.Dispose();
            }
        }
    }
}

namespace Telvimex.LabCore.UI.Renderer.ContentArea
{
    /// <summary>Shows content in the information panel beside the work area.</summary>
    public interface IInformationPanelService
    {
        void OpenInformationPanel(object content);

        void CloseInformationPanel();
    }
}
