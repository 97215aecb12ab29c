/*
 * Hosts one navigation tab rooted at a sitemap node. The constructor gets a panel manager, a panel
 * conductor and a state notifier from the factory. The target then passes the panel manager's
 * content-change event on to its own subscribers and raises a state-loaded event after it. When a
 * request targets the root node, SetContent fills an empty tab with the content of the default
 * child route; any other request adds its content as a new view. Breadcrumb and favorite data are
 * read through the internal panel manager interface, which is null when the manager does not
 * implement it.
 */
namespace Telvimex.LabCore.UI.Renderer.ContentTargetArea
{
    using System;
    using Telvimex.LabCore.ComponentModel;
    using Telvimex.LabCore.UI.Navigation;
    using Telvimex.LabCore.UI.Navigation.Routing;
    using Telvimex.LabCore.UI.Renderer.Favorites;
    using Telvimex.LabCore.UI.Renderer.PanelConduction;
    using Telvimex.LabCore.UI.Renderer.PanelManagement;

    public class TabNavigationTarget : ObservableObject, ITabNavigationTarget
    {
        private readonly IPanelConductor panelConductor;
        private readonly INavigationService navigationService;
        private readonly IInternalPanelManager panelManagerInternal;
        private readonly IPanelStateNotifier stateNotifier;
        private bool isActive;
        private bool disposed;

        /// <summary>
        /// Weak references pairing the last view model with its favorite context, so the cache does
        /// not keep either object alive.
        /// </summary>
        private Telvimex.LabCore.WeakReference<IViewModelWithFavoriteSupport> viewModelCache;
        private Telvimex.LabCore.WeakReference<IFavoriteContext> contextCache;

        public IPanelManager PanelManager { get; private set; }

        public TabNavigationTarget(
            ISitemapNode targetRootNode,
            INavigationService navigationService,
            IPanelManagementFactory panelManagementFactory)
        {
            Guard.ArgumentIsNotNull(targetRootNode, () => targetRootNode);
            Guard.ArgumentIsNotNull(navigationService, () => navigationService);
            Guard.ArgumentIsNotNull(panelManagementFactory, () => panelManagementFactory);
            this.TargetRouteNode = targetRootNode;
            this.navigationService = navigationService;

            //Get the default route for this target
            this.BaseRoute = RouteBuilder.GetDefaultRoute(targetRootNode);

            //Create panel manager
            this.PanelManager = panelManagementFactory.CreatePanelManager();
            // A null result here makes BreadcrumbTrail and FavoriteContext return null instead of
            // throwing.
            this.panelManagerInternal = this.PanelManager as IInternalPanelManager;
            this.PanelManager.PanelContentChanged += this.PanelContentContentChanged;

            //Create panel conductor
            this.panelConductor = panelManagementFactory.CreatePanelConductor(this.PanelManager);

            //Create state notifier
            this.stateNotifier = panelManagementFactory.CreateStateNotifier(this.PanelManager);
        }

        /// <summary>
        /// Passes the original sender, the panel manager, on to subscribers rather than this
        /// target. It then raises StateLoadedEvent on every content change, even when
        /// ContentListChanged has no subscribers.
        /// </summary>
        private void PanelContentContentChanged(object sender, PanelContentChangedEventArgs e)
        {
            // The delegate is copied to a local first, so an unsubscribe between the null check
            // and the call cannot cause a null invocation.
            var handler = this.ContentListChanged;

            if (handler != null)
            {
                handler(sender, e);
            }

            this.OnStateLoadedEvent();
        }

        public IRoute BaseRoute { get; private set; }

        public IBreadcrumbTrail BreadcrumbTrail
        {
            get
            {
                if (this.panelManagerInternal == null)
                    return null;

                return this.panelManagerInternal.Breadcrumbs.ActiveBreadcrumbTrail;
            }
        }

        public IFavoriteContext FavoriteContext
        {
            get
            {
                if (this.panelManagerInternal == null)
                    return null;

                var viewModel = this.panelManagerInternal.FavoriteViewModelSelector.ActiveViewFavoriteModel;
                if (viewModel != null)
                {
                    // The cache is used only when both weak targets are still alive and the active
                    // view model is the same instance that was cached; otherwise the context is
                    // read again from the view model.
                    if (this.viewModelCache != null && this.contextCache != null)
                    {
                        var vymo = this.viewModelCache.Target;
                        var context = this.contextCache.Target;
                        if (vymo != null && context != null && object.ReferenceEquals(viewModel, vymo))
                            return context;
                    }

                    var ctx = viewModel.FavoriteContext;
                    if (ctx != null)
                    {
                        this.viewModelCache = new Telvimex.LabCore.WeakReference<IViewModelWithFavoriteSupport>(viewModel);
                        this.contextCache = new Telvimex.LabCore.WeakReference<IFavoriteContext>(ctx);
                    }
                    else
                    {
                        // A null context clears the cache, so a context from an earlier view model
                        // is never returned for this one.
                        this.viewModelCache = null;
                        this.contextCache = null;
                    }
                    return ctx;
                }
                else
                    return null;
            }
        }

        public bool IsActive
        {
            get { return this.isActive; }

            set
            {
                // Raises PropertyChanged on every assignment, even when the value does not change.
                this.isActive = value;
                this.OnPropertyChanged(() => this.IsActive);
            }
        }

        public event EventHandler<PanelContentChangedEventArgs> ContentListChanged;

        public ISitemapNode TargetRouteNode { get; private set; }

        public void SetContent(IPresentationData presentationData, NavigationContext context)
        {
            Guard.ArgumentIsNotNull(context, () => context);

            //Is this the root route content being set ?
            if (context.Request.Route.TargetNode.SitemapNode == this.TargetRouteNode)
            {
                //Is the root target empty and do we have some kind of initial browse item
                if (this.PanelManager.CurrentList.Count == 0)
                {
                    var rootChildRoute = RouteBuilder.TryGetDefaultChildRoute(RouteBuilder.GetDefaultRoute(this.TargetRouteNode));
                    if (rootChildRoute != null)
                    {
                        var request = Request.For(rootChildRoute);
                        var resource = this.navigationService.GetResource(request);

                        // If the response status is not Ok, nothing is added and no error is
                        // raised.
                        if (resource.MetaData.Status == ResponseStatus.Ok)
                            this.PanelManager.AddView(resource.PresentationData, resource.Context);
                    }
                }
            }
            //Add pushed content to this pane target
            else
                this.PanelManager.AddView(presentationData, context);
        }
        public event EventHandler<EventArgs> StateLoadedEvent;

        private void OnStateLoadedEvent()
        {
            if (this.StateLoadedEvent != null)
            {
                this.StateLoadedEvent(this, new EventArgs());
            }
        }

        public void Reset()
        {
            this.PanelManager.Reset();
        }

        #region IDispose Implementation

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only when disposing is true. The disposed flag stops a second Dispose call from
        /// disposing the conductor and panel manager again.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!this.disposed)
                {
                    //Dispose members
                    this.panelConductor.Dispose();
                    this.PanelManager.Dispose();
                }
                this.disposed = true;
            }
        }
        #endregion
    }
}
