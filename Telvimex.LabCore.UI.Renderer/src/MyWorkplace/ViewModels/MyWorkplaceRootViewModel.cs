/*
 * Drives a workplace view that lists the user's favorites, opens them and switches into an editing
 * mode. The constructor stores the services and computes IsAnyNew, HasFavorites and CanEdit from
 * the favorites collection, then recomputes them whenever a collection listener reports a content
 * change. DrilldownCommand navigates to a favorite's target. The callback moves itself onto the UI
 * dispatcher, then either clears the IsNew flags or shows an error callout, for some statuses as
 * an activity sequence that offers to delete the favorite. Turning IsEditing on creates a
 * personalization view model whose EditingContext can turn editing off again. OnSurroundingChanged
 * follows the child panel's favorite context and mirrors its target into ChildViewTarget.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI.Controls;
using Telvimex.LabCore.UI.Controls.Activities;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Controls.ViewModels;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.Favorites;
using Telvimex.LabCore.UI.Renderer.MyWorkplace.Views;
using Telvimex.LabCore.UI.Renderer.PanelManagement;
using Telvimex.LabCore.UI.Renderer.Utils;
using Telvimex.LabCore.UI.Renderer.ViewModels;
using Telvimex.LabCore.UI.Services;

namespace Telvimex.LabCore.UI.Renderer.MyWorkplace.ViewModels
{
    public class MyWorkplaceRootViewModel
        : EditableViewModelBase, IDisposable
    {
        /// <summary>
        /// Watches UserFavoritesViewModel.Favorites. Its ContentChanged handler is detached in
        /// Dispose.
        /// </summary>
        private readonly CollectionListener<FavoriteViewModel> collectionListener;
        private readonly ICalloutService calloutService;
        private readonly Func<IMyWorkplacePersonalizationViewModel> personalizationViewModelFactory;
        private readonly IMvvmLookupService lookupService;
        private readonly IDispatcher dispatcher;
        private readonly IFavoriteNavigationRequestFactory requestFactory;
        /// <summary>
        /// Favorite context of the view model shown in the child slot. It is kept so its
        /// TargetChanged handler can be detached when the surrounding changes or on dispose.
        /// </summary>
        private IFavoriteContext currentChildContext;

        public MyWorkplaceRootViewModel(IUserFavoritesViewModel userFavoritesViewModel, IMvvmLookupService lookupService, ICalloutService calloutService, IDispatcher dispatcher, IFavoriteNavigationRequestFactory requestFactory, Func<IMyWorkplacePersonalizationViewModel> personalizationViewModelFactory)
        {
            Guard.ArgumentIsNotNull(userFavoritesViewModel, () => userFavoritesViewModel);
            Guard.ArgumentIsNotNull(lookupService, () => lookupService);
            Guard.ArgumentIsNotNull(calloutService, () => calloutService);
            Guard.ArgumentIsNotNull(dispatcher, () => dispatcher);
            Guard.ArgumentIsNotNull(requestFactory, () => requestFactory);
            Guard.ArgumentIsNotNull(personalizationViewModelFactory, () => personalizationViewModelFactory);

            UserFavoritesViewModel = userFavoritesViewModel;
            this.lookupService = lookupService;
            this.calloutService = calloutService;
            this.dispatcher = dispatcher;
            this.requestFactory = requestFactory;
            this.personalizationViewModelFactory = personalizationViewModelFactory;

            // The flags are computed before subscribing, so they already hold correct values
            // before the first change notification.
            InitializeCollectionDependentFields();

            collectionListener = new CollectionListener<FavoriteViewModel>(UserFavoritesViewModel.Favorites);
            collectionListener.ContentChanged += CollectionListenerContentChanged;
        }

        private void CollectionListenerContentChanged(object sender, EventArgs e)
        {
            // The three flags have private setters that raise no notification, so the handler
            // raises PropertyChanged for each one after recomputing.
            InitializeCollectionDependentFields();
            OnPropertyChanged(() => IsAnyNew);
            OnPropertyChanged(() => HasFavorites);
            OnPropertyChanged(() => CanEdit);
        }

        private void InitializeCollectionDependentFields()
        {
            IsAnyNew = UserFavoritesViewModel.Favorites.Any(s => s.IsNew);
            HasFavorites = UserFavoritesViewModel.Favorites.Any();
            // Example: with two favorites, one of them IsCreating, CanEdit is false. With an empty
            // collection it is false because HasFavorites is false, even though All would return
            // true.
            CanEdit = HasFavorites && UserFavoritesViewModel.Favorites.All(f => f.IsCreating == false && f.IsDeleting == false);
        }


        /// <summary>
        /// Only forwards to the base property. The TwoWay Parameter attribute carries the same name
        /// as the "IsEditing" parameter that ManageMyWorkplace puts on its request.
        /// </summary>
        [Parameter(Mode = ParameterBindingMode.TwoWay)]
        public override bool IsEditing
        {
            get { return base.IsEditing; }
            set { base.IsEditing = value; }
        }

        public bool IsAnyNew { get; private set; }

        public bool HasFavorites { get; private set; }

        public override bool HasChanges
        {
            // Outside edit mode PersonalizationViewModel is null, so HasChanges reads false.
            get { return PersonalizationViewModel != null && PersonalizationViewModel.HasChanges; }
        }

        public bool CanEdit { get; private set; }

        public IUserFavoritesViewModel UserFavoritesViewModel { get; private set; }

        private IMyWorkplacePersonalizationViewModel personalizationViewModel;

        public IMyWorkplacePersonalizationViewModel PersonalizationViewModel
        {
            get { return personalizationViewModel; }
            set
            {
                personalizationViewModel = value;
                OnPropertyChanged(() => PersonalizationViewModel);
            }
        }

        private void ManageMyWorkplace()
        {
            // Precondition: the view model must be hosted in a panel and have a node route,
            // because both are used below.
            if (Panel == null || NavigationData == null || NavigationData.NodeRoute == null)
            {
                throw new InvalidOperationException("This view model cannot operate without a panel or navigation environment.");
            }

            // With a child slot open, the child is closed first. In the close callback a request
            // for this same node route is sent that replaces the content, skips the journal and
            // passes IsEditing true. Without a child, edit mode is switched on in place. The close
            // result is ignored.
            if (Panel.HasChild)
            {
                Panel.BeginCloseChildSlot(false, true, result =>
                    BeginSend(Request.For(NavigationData.NodeRoute).WhichReplacesExistingContent().WithJournalingEnabled(false).WithParameter("IsEditing", true)));
            }
            else
            {
                IsEditing = true;
            }
        }

        private FavoriteTarget childViewTarget;
        public FavoriteTarget ChildViewTarget
        {
            get { return childViewTarget; }
            private set
            {
                childViewTarget = value;
                OnPropertyChanged(() => ChildViewTarget);
            }
        }

        public override void OnSurroundingChanged()
        {
            // The handler is detached from the old context before a new one is resolved, so a
            // stale context no longer updates ChildViewTarget.
            if (currentChildContext != null)
            {
                currentChildContext.TargetChanged -= ChildContextTargetChanged;
            }

            var target = GetViewModelSupport();
            if (target != null)
            {
                currentChildContext = target.FavoriteContext;
            }
            else
            {
                currentChildContext = null;
            }

            if (currentChildContext != null)
            {
                currentChildContext.TargetChanged += ChildContextTargetChanged;
                ChildViewTarget = currentChildContext.Target;
            }
            else
            {
                ChildViewTarget = null;
            }
        }

        /// <summary>
        /// Returns null when the panel has no child contents. Panel itself is dereferenced without
        /// a check.
        /// </summary>
        private IViewModelWithFavoriteSupport GetViewModelSupport()
        {
            if (Panel.ChildContents != null)
            {
                return FavoriteViewModelSelector
                        .ExtractViewModelSupportInstance(Panel.ChildContents.PresentationData);
            }

            return null;
        }

        /// <summary>
        /// Reads the target from currentChildContext rather than from sender.
        /// </summary>
        private void ChildContextTargetChanged(object sender, EventArgs e)
        {
            ChildViewTarget = currentChildContext.Target;
        }

        public System.Windows.Input.ICommand ManageMyWorkplaceCommand
        {
            // A new DelegateCommand is built on every read of the property.
            get { return new DelegateCommand(ManageMyWorkplace); }
        }

        public System.Windows.Input.ICommand DrilldownCommand
        {
            get
            {
                return new DelegateCommand<FavoriteViewModel>(favoriteViewModel => 
                {
                    // Any callout left from an earlier failed drilldown is closed before the next
                    // navigation starts.
                    ClosePreviousNavigationErrorCallouts();
                    NavigationService.BeginNavigate(requestFactory.CreateRequest(favoriteViewModel.Target), result => NavigationCallback(favoriteViewModel, result));
                });
            }
        }

        /// <summary>
        /// The most recent error or deletion callout. It is kept so the next drilldown can close
        /// it.
        /// </summary>
        private ICallout navigationErrorCallout;

        private void ClosePreviousNavigationErrorCallouts()
        {
            if (navigationErrorCallout != null)
            {
                navigationErrorCallout.Close();
                navigationErrorCallout = null;
            }
        }
       
        private void NavigationCallback(FavoriteViewModel favoriteViewModel, IResourceResponse response)
        {
            // The navigation result can arrive off the UI thread. The method re-enters itself
            // through the UI dispatcher and returns, so the rest runs only on the UI thread. Note
            // that this uses the inherited Dispatcher property, not the injected dispatcher field.
            if (!((IUIDispatcher)Dispatcher).CheckAccess())
            {
                ((IUIDispatcher)Dispatcher).Invoke(() => NavigationCallback(favoriteViewModel, response));
                return;
            }

            // A null response or null metadata yields None. It is handled as a failure and reaches
            // the default branch of DisplayNavigationErrorCallout.
            if (ExtractStatusOrDefault(response, ResponseStatus.None) == ResponseStatus.OK)
            {
                RemoveIsNewFlagFromFavoritesAsync();
                return;
            }
            
            DisplayNavigationErrorCallout(response, favoriteViewModel); 
        }

        private void DisplayNavigationErrorCallout(IResourceResponse result, FavoriteViewModel favoriteViewModel)
        {
            // NotFound with the FilterNotFound reason code gets a filter-specific deletion
            // message. NotFound with any other reason, and InternalError, share the generic
            // deletion message. Forbidden has its own message. Every other status, None included,
            // shows a plain error callout with no deletion offer. The activities run on the
            // injected dispatcher.
            switch (ExtractStatusOrDefault(result, ResponseStatus.None))
            {
                case ResponseStatus.NotFound:
                    if (result.MetaData.StatusReasonCode == StatusReasonCodes.FilterNotFound)
                    {
                        ActivityRunner.Execute(SuggestDeletionActivities(favoriteViewModel, UIResources.FavoriteNavigationFilterErrorNotFoundDeletionSuggestion), SuggestDeletionCompletionHandler, dispatcher);
                    }
                    else
                    {
                        ActivityRunner.Execute(SuggestDeletionActivities(favoriteViewModel, UIResources.FavoriteNavigationErrorDeletionSuggestion), SuggestDeletionCompletionHandler, dispatcher);
                    }
                    break;
                case ResponseStatus.Forbidden:
                    ActivityRunner.Execute(SuggestDeletionActivities(favoriteViewModel, UIResources.FavoriteNavigationErrorForbiddenDeletionSuggestion), SuggestDeletionCompletionHandler, dispatcher);
                    break;
                case ResponseStatus.InternalError:
                    ActivityRunner.Execute(SuggestDeletionActivities(favoriteViewModel, UIResources.FavoriteNavigationErrorDeletionSuggestion), SuggestDeletionCompletionHandler, dispatcher);
                    break;
                default:
                    navigationErrorCallout = calloutService.ShowErrorCallout(favoriteViewModel.HotspotId, Resources.MyWorkplaceErrorTitle, Resources.MyWorkplaceErrorNavigation);
                    break;
            }
        }

        /// <summary>
        /// Iterator: nothing runs until ActivityRunner enumerates it, and each yielded activity
        /// pauses the sequence until that activity completes.
        /// </summary>
        private IEnumerable<IActivity> SuggestDeletionActivities(FavoriteViewModel favoriteViewModel, string message)
        {
            // A favorite whose deletion is already in progress gets a Cancel activity, and no
            // second callout is shown.
            if (favoriteViewModel.IsDeleting)
            {
                yield return Activity.Cancel();
                yield break;
            }

            var favoriteNavigationErrorCalloutViewModel = new FavoriteNavigationErrorCalloutViewModel();
            favoriteNavigationErrorCalloutViewModel.Message = message;
            var favoriteNavigationErrorCalloutView =
                (System.Windows.FrameworkElement)lookupService.TryResolveView(FavoriteNavigationErrorCalloutView.LookupName);
            // The callout view model becomes the view's DataContext, so the view can set
            // IsDeletionConfirmed on it.
            favoriteNavigationErrorCalloutView.DataContext = favoriteNavigationErrorCalloutViewModel;

            var callout = calloutService.ShowCallout(favoriteViewModel.HotspotId, favoriteNavigationErrorCalloutView, false);
            // Stored so that the next drilldown closes this callout.
            navigationErrorCallout = callout;

            // Waits until the callout is closed. IsDeletionConfirmed is read only after that
            // point.
            yield return new CalloutClosedWaiterActivity(callout);

            if (!favoriteNavigationErrorCalloutViewModel.IsDeletionConfirmed)
            {
                yield break;
            }

            // Set before saving. A later failed drilldown on the same favorite then hits the
            // Cancel branch above.
            favoriteViewModel.IsDeleting = true;
            var asyncOperationCallbackActivity =
                new AsyncOperationCallbackActivity(UserFavoritesViewModel.BeginSave);
            yield return asyncOperationCallbackActivity;

            // The favorite leaves the collection only after a successful save. After a failed save
            // the flag is reset and an error callout replaces the callout reference.
            if (asyncOperationCallbackActivity.HasSucceeded)
            {
                UserFavoritesViewModel.Favorites.Remove(favoriteViewModel);
            }
            else if (asyncOperationCallbackActivity.HasFailed)
            {
                favoriteViewModel.IsDeleting = false;
                navigationErrorCallout = calloutService.ShowErrorCallout(favoriteViewModel.HotspotId, Resources.MyWorkplaceErrorTitle, Resources.MyWorkplaceDeletionFailed);
            }
        }

        /// <summary>
        /// Completion handler for the deletion sequence. A failure is only traced and nothing is
        /// shown to the user.
        /// </summary>
        private void SuggestDeletionCompletionHandler(ActivityContext context)
        {
            if (context.HasFailed)
            {
                Tracer.Create<MyWorkplaceRootViewModel>().Exception(context.Error,
                                                                    "An unexpected error occurred while processing the " +
                                                                    "deletion of an favorite pointing to an unavailable resource.");
            }
        }

        /// <summary>
        /// Runs after a successful navigation. It clears IsNew on every favorite and starts a save.
        /// The Any check skips the save when no favorite is new. A failed save is only traced, and
        /// the flags stay cleared locally.
        /// </summary>
        private void RemoveIsNewFlagFromFavoritesAsync()
        {
            if (UserFavoritesViewModel.Favorites.Any(s => s.IsNew))
            {
                UserFavoritesViewModel.Favorites.ForEach(s => s.IsNew = false);

                UserFavoritesViewModel.BeginSave(saveOperationResult =>
                    {
                        if (saveOperationResult.HasFailed)
                        {
                            Tracer.Create<MyWorkplaceRootViewModel>().Exception(saveOperationResult.Error,
                                                                                "Could not update the 'new' state of the favorites due to an unexpected error.");
                        }
                    });
            }
        }

        /// <summary>
        /// Returns defaultStatus when either the response or its metadata is null.
        /// </summary>
        private static ResponseStatus ExtractStatusOrDefault(IResourceResponse response, ResponseStatus defaultStatus)
        {
            return response != null && response.MetaData != null ? response.MetaData.Status : defaultStatus;
        }

        /// <summary>
        /// Entering edit mode creates a fresh personalization view model through the factory each
        /// time. It is handed an EditingContext, through which it can end edit mode. Leaving edit
        /// mode disposes that view model. The base hook runs only after this setup or teardown.
        /// </summary>
        protected override void OnIsEditingChanged()
        {
            if (IsEditing)
            {
                PersonalizationViewModel = personalizationViewModelFactory();

                PersonalizationViewModel.EditingContext = new EditingContext(this);
            }
            else
            {
                DisposePersonalizationViewModel();
            }

            base.OnIsEditingChanged();
        }

        /// <summary>
        /// Returns no activities when not editing, because there is no personalization view model
        /// then.
        /// </summary>
        public override IEnumerable<IActivity> OnDiscardActivities()
        {
            var personalizationViewModel = PersonalizationViewModel;
            return personalizationViewModel != null ? personalizationViewModel.OnDiscardActivities() : Enumerable.Empty<IActivity>();
        }

        public override IEnumerable<IActivity> OnSaveActivities()
        {
            var personalizationViewModel = PersonalizationViewModel;
            return personalizationViewModel != null ? personalizationViewModel.OnSaveActivities() : Enumerable.Empty<IActivity>();
        }

        /// <summary>
        /// The property is cleared before the old view model is detached and disposed. Observers
        /// see null first, and a reentrant call finds null and does nothing.
        /// </summary>
        private void DisposePersonalizationViewModel()
        {
            if (PersonalizationViewModel != null)
            {
                var vm = PersonalizationViewModel;
                PersonalizationViewModel = null;
                vm.EditingContext = null;
                vm.Dispose();
            }
        }

        public override IFavoriteContext FavoriteContext
        {
            // A new UnavailableFavoriteContext is returned on every read.
            get { return new UnavailableFavoriteContext(); }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The collection listener and child-context handlers are detached, and any
            // personalization view model is disposed. With disposing false, nothing is done.
            if (disposing)
            {
                collectionListener.ContentChanged -= CollectionListenerContentChanged;
                if (currentChildContext != null)
                {
                    currentChildContext.TargetChanged -= ChildContextTargetChanged;
                    currentChildContext = null;
                }

                DisposePersonalizationViewModel();
            }
        }

        #endregion

        /// <summary>
        /// Handed to the personalization view model. Disposing it turns edit mode off on the owning
        /// root view model, and the disposed flag makes repeated Dispose calls no-ops.
        /// </summary>
        private class EditingContext : IDisposable
        {
            private readonly MyWorkplaceRootViewModel viewModel;
            private bool disposed;

            public EditingContext(MyWorkplaceRootViewModel viewModel)
            {
                Guard.ArgumentIsNotNull(viewModel, () => viewModel);

                this.viewModel = viewModel;
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                if (!disposed)
                {
                    if (disposing)
                    {
                        // Turns edit mode off on the root view model, which in turn leads to
                        // OnIsEditingChanged.
                        viewModel.IsEditing = false;
                    }

                    disposed = true;
                }
            }
        }
    }
}
