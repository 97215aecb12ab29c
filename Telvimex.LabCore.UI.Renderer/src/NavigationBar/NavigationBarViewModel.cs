using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;

using Telvimex.LabCore;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.Events;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.ContentTargetArea;
using Telvimex.LabCore.UI.Renderer.PanelManagement;

namespace Telvimex.LabCore.UI.Renderer.NavigationBar
{
    /// <summary>
    /// View model for the navigation bar. It subscribes to the journal's JournalChanged event and
    /// to ContentAreaChangedEvent, and only Dispose releases both subscriptions.
    /// </summary>
    [ViewModel("NavigationBar")]
    [MvvmShellLifetime]
    public class NavigationBarViewModel : ObservableObject, IDisposable
    {
        private readonly IExceptionHandler exceptionHandler;
        private readonly IForwardingNavigationTarget forwardingNavigationTarget;
        private readonly INavigationService navigationService;
        private readonly ContentAreaChangedEvent contentAreaChangedEvent;
        private readonly SubscriptionToken contentAreaChangedEventSubscriptionToken;
        private readonly IShellService shellService;

        private bool canGoBack;
        private bool canGoForward;
        private IBreadcrumbTrail activeBreadcrumbTrail;
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationBarViewModel"/> class.
        /// </summary>
        /// <param name="navigationService">The navigation service.</param>
        /// <param name="forwardingNavigationTarget">The forwarding navigation target.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="shellService">The shell service.</param>
        /// <param name="exceptionHandler">The exception handler.</param>
        [ImportingConstructor]
        public NavigationBarViewModel(INavigationService navigationService, IForwardingNavigationTarget forwardingNavigationTarget, IEventAggregator eventAggregator, IShellService shellService, IExceptionHandler exceptionHandler)
        {
                                                                                Guard.ArgumentIsNotNull(navigationService, () => navigationService);
                                                                    Guard.ArgumentIsNotNull(forwardingNavigationTarget, () => forwardingNavigationTarget);
                                                                    Guard.ArgumentIsNotNull(eventAggregator, () => eventAggregator);
                                                                    Guard.ArgumentIsNotNull(shellService, () => shellService);
                                                                    Guard.ArgumentIsNotNull(exceptionHandler, () => exceptionHandler);
        
            this.forwardingNavigationTarget = forwardingNavigationTarget;
            this.navigationService = navigationService;
            this.shellService = shellService;
            this.exceptionHandler = exceptionHandler;
            // The handler is attached before the initial flags are read below, so a journal change
            // during construction still updates them.
            this.navigationService.JournalChanged += OnJournalChanged;

            // The fields are assigned directly rather than through the properties, so no change
            // notification is raised before anything is bound.
            this.canGoForward = this.navigationService.CanGoForward;
            this.canGoBack = this.navigationService.CanGoBack;

            // This seeds the trail so that a breadcrumb shows before the first
            // ContentAreaChangedEvent; with no active sub target yet the trail stays null.
            this.activeBreadcrumbTrail = forwardingNavigationTarget.ActiveSubTarget != null
                ? forwardingNavigationTarget.ActiveSubTarget.BreadcrumbTrail
                : null;
            this.contentAreaChangedEvent = eventAggregator.GetEvent<ContentAreaChangedEvent>();
            // The token is kept because Dispose needs it to unsubscribe.
            this.contentAreaChangedEventSubscriptionToken = contentAreaChangedEvent.Subscribe(RefreshNavigationBar);
        }
        
        /// <summary>
        /// Handles the JournalChanged event of the NavigationService control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnJournalChanged(object sender, EventArgs e)
        {
            RefreshCommandsStates();
        }

        /// <summary>
        /// Gets or sets the favorite sub view model.
        /// </summary>
        /// <value>The favorite sub view model.</value>
        [Import]
        public NavigationBarFavoriteSubViewModel FavoriteSubViewModel { get; set; }

        /// <summary>
        /// Gets the navigate back command.
        /// </summary>       
        public ICommand BackCommand
        {
            // Each read builds a new command, and no can-execute delegate is passed. Whether back
            // or forward is available reaches the view through CanGoBack and CanGoForward instead.
            get { return new DelegateCommand(() => navigationService.BeginGoBack()); }
        }

        /// <summary>
        /// Gets the navigate forward command.
        /// </summary>        
        public ICommand ForwardCommand
        {
            get { return new DelegateCommand(() => navigationService.BeginGoForward()); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can go back.
        /// </summary>
        /// <value><c>true</c> if this instance can go back; otherwise, <c>false</c>.</value>
        public bool CanGoBack
        {
            get { return this.canGoBack; }

            set
            {
                // Notification is raised only on an actual change, so repeated journal events with
                // the same state stay silent.
                if (value != this.canGoBack)
                {
                    this.canGoBack = value;
                    OnPropertyChanged(() => CanGoBack);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance can go forward.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance can go forward; otherwise, <c>false</c>.
        /// </value>
        public bool CanGoForward
        {
            get { return this.canGoForward; }

            set
            {
                if (value != this.canGoForward)
                {
                    this.canGoForward = value;
                    OnPropertyChanged(() => CanGoForward);
                }
            }
        }

        /// <summary>
        /// Gets the breadcrumb command.
        /// </summary>
        public ICommand BreadcrumbCommand
        {
            get { return new DelegateCommand<IBreadcrumbNode>(NavigateToBreadcrumb); }
        }

        /// <summary>
        /// Refreshes the navigation bar.
        /// </summary>
        public void RefreshNavigationBar(object payload)
        {
            // The payload is ignored. The trail is always re-read from the current active
            // sub-target.
            ActiveBreadcrumbTrail = this.forwardingNavigationTarget != null ? forwardingNavigationTarget.ActiveSubTarget.BreadcrumbTrail : null;

            // FavoriteSubViewModel arrives through a MEF property import after construction, so it
            // can be null here.
            if (FavoriteSubViewModel != null)
            {
                FavoriteSubViewModel.NotifyRefreshNavigationBar();
            }
        }

        /// <summary>
        /// Permet de récupérer les breadcrumbs
        /// </summary>
        public IBreadcrumbTrail ActiveBreadcrumbTrail
        {
            get { return this.activeBreadcrumbTrail; }

            private set
            {
                // There is no equality check, so every assignment raises both notifications.
                // ActiveBreadcrumb is derived from the trail and has no setter, so its
                // notification must be raised here.
                this.activeBreadcrumbTrail = value;
                this.OnPropertyChanged(() => this.ActiveBreadcrumbTrail);
                this.OnPropertyChanged(() => this.ActiveBreadcrumb);
            }
        }

        /// <summary>
        /// Gets the active breadcrumb.
        /// </summary>
        public IBreadcrumbNode ActiveBreadcrumb
        {
            // The last node of the trail is the current location. A null or empty trail gives
            // null.
            get { return (this.ActiveBreadcrumbTrail != null) ? this.ActiveBreadcrumbTrail.LastOrDefault() : null; }
        }

        /// <summary>
        /// Gets the navigation menu command.
        /// </summary>
        public ICommand NavigationMenuCommand
        {
            get { return new DelegateCommand(() => shellService.OpenNavigationMenu()); }
        }
        
        /// <summary>
        /// Handles the completion of navigation action.
        /// </summary>
        /// <param name="result">The result.</param>
        private void NavigationActionCompleted(AsyncOperationResult result)
        {
            // A failed breadcrumb navigation goes to the exception handler. Only when the handler
            // reports it as not handled is the error rethrown, on whatever thread invokes this
            // callback.
            if (result.HasFailed)
            {
                var tracer = Tracer.Create<NavigationBarViewModel>();
                tracer.Warning("An exception occurred during breadcrumb navigation. Passing exception to exception handler.");

                if (!exceptionHandler.HandleException(result.Error))
                {
                    tracer.Exception(result.Error, "Exception was not handled by the exception handler. Throwing.");
                    throw result.Error;
                }
            }
        }

        /// <summary>
        /// Refreshes the state of the navigation commands
        /// </summary>
        private void RefreshCommandsStates()
        {
            // Both flags are re-read on every journal change. The setters suppress notifications
            // that do not change anything.
            this.CanGoForward = this.navigationService.CanGoForward;
            this.CanGoBack = this.navigationService.CanGoBack;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The flag makes a second Dispose skip the unsubscribe and the disposal of the sub
                // view model.
                if (!this.disposed)
                {
                    this.navigationService.JournalChanged -= OnJournalChanged;
                    this.contentAreaChangedEvent.Unsubscribe(contentAreaChangedEventSubscriptionToken);

                    if (FavoriteSubViewModel != null)
                    {
                        FavoriteSubViewModel.Dispose();
                    }
                }
             
                this.disposed = true;
            }
        }

        /// <summary>
        /// Navigates to breadcrumb.
        /// </summary>
        /// <param name="breadcrumbNode">The breadcrumb node.</param>
        private void NavigateToBreadcrumb(IBreadcrumbNode breadcrumbNode)
        {
            Guard.ArgumentIsNotNull(breadcrumbNode, () => breadcrumbNode);

            // Clicking the node that is already active does nothing; this is a reference
            // comparison, not an equality comparison. Nodes without a NavigationAction are also
            // ignored.
            if (!ReferenceEquals(breadcrumbNode, ActiveBreadcrumb) && breadcrumbNode.NavigationAction != null)
            {
                breadcrumbNode.NavigationAction(breadcrumbNode, NavigationActionCompleted);
            }
        }
    }
}
