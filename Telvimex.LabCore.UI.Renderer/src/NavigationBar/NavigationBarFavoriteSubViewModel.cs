/*
 * Toggles whether the navigation bar's active content target is one of the user's favorites, and
 * keeps the favorite button's IsFavorite state current. The active IFavoriteContext comes from the
 * forwarding navigation target's active sub-target. Its TargetChanged event and a listener on the
 * favorites collection both raise IsFavorite notifications. Toggling runs as a chain of yielded
 * activities: validate, add or remove the entry tentatively, save, then commit or roll back
 * through a CompletionAction. A FavoriteTogglingContext ties any open callout to the current
 * toggle request, so closing that context also closes the callout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Renderer.ContentTargetArea;
using Telvimex.LabCore.UI.Renderer.Favorites;
using Telvimex.LabCore.UI.Renderer.Utils;
using Telvimex.LabCore.UI.Services;

namespace Telvimex.LabCore.UI.Renderer.NavigationBar
{
    /// <summary>
    /// Exported as a non-shared part, so each import gets its own instance with its own toggle
    /// state.
    /// </summary>
    [Export]
    [PartCreationPolicy( CreationPolicy.NonShared )]
    public class NavigationBarFavoriteSubViewModel : ObservableObject, IDisposable
    {
        /// <summary>
        /// Callout anchor name shared by the error and deletion-confirmation callouts.
        /// </summary>
        private const string NavigationButtonTarget = "NavigationFavorite";

        /// <summary>
        /// Fallback context used whenever no usable active context exists, so IsFavorite and
        /// toggling never have to handle null.
        /// </summary>
        private readonly UnavailableFavoriteContext defaultFavoriteContext = new UnavailableFavoriteContext();
        private readonly ICalloutService calloutService;
        private readonly IForwardingNavigationTarget forwardingNavigationTarget;
        private readonly Lazy<IFavoriteViewModelFactory> favoriteViewModelFactory;
        private readonly IDispatcher dispatcher;
        private readonly IMvvmLookupService lookupService;
        private readonly CollectionListener<FavoriteViewModel> collectionListener;
        /// <summary>
        /// Fixed at construction from whether the factory import was supplied; when false the
        /// toggle command does nothing.
        /// </summary>
        private readonly bool isFullyConfigured;

        private bool disposed;
        /// <summary>
        /// Holds the context whose TargetChanged handler is attached; replace it only through the
        /// ActiveFavoriteContext setter so the handler is moved with it.
        /// </summary>
        private IFavoriteContext activeFavoriteContext;
        /// <summary>
        /// Non-null while a toggle request is in progress; ToggleFavoriteActivities uses it to
        /// reject a second concurrent request.
        /// </summary>
        private FavoriteTogglingContext currentTogglingContext;
        /// <summary>
        /// Owns the error callout currently shown; it is closed when the next toggle starts or when
        /// the callout itself closes.
        /// </summary>
        private FavoriteTogglingContext transientTogglingContext;

        [ImportingConstructor]
        public NavigationBarFavoriteSubViewModel(
            IUserFavoritesViewModel userFavoritesViewModel,
            IForwardingNavigationTarget forwardingNavigationTarget,
            Lazy<IFavoriteViewModelFactory> favoriteViewModelFactory,
            ICalloutService calloutService,
            IMvvmLookupService lookupService,
            IDispatcher dispatcher )
        {
            Guard.ArgumentIsNotNull( userFavoritesViewModel, () => userFavoritesViewModel );
            // The favorites collection is checked up front because the collection listener and
            // IsFavorite use it directly.
            Guard.ArgumentIsNotNull( userFavoritesViewModel.Favorites, "userFavoritesViewModel.Favorites" );
            Guard.ArgumentIsNotNull( forwardingNavigationTarget, () => forwardingNavigationTarget );
            Guard.ArgumentIsNotNull( calloutService, () => calloutService );
            Guard.ArgumentIsNotNull( lookupService, () => lookupService );
            Guard.ArgumentIsNotNull( dispatcher, () => dispatcher );

            this.forwardingNavigationTarget = forwardingNavigationTarget;
            this.favoriteViewModelFactory = favoriteViewModelFactory;
            this.calloutService = calloutService;

            UserFavorites = userFavoritesViewModel;
            this.lookupService = lookupService;
            this.dispatcher = dispatcher;

            // Any change to the favorites collection raises an IsFavorite notification.
            collectionListener = new CollectionListener<FavoriteViewModel>( UserFavorites.Favorites );
            collectionListener.ContentChanged += CollectionListenerContentChanged;

            // Assigns the field directly rather than through the setter, so no callouts are closed
            // and no notifications are raised while the object is being constructed.
            activeFavoriteContext = forwardingNavigationTarget.ActiveSubTarget != null
                ? forwardingNavigationTarget.ActiveSubTarget.FavoriteContext
                : null;
            if ( activeFavoriteContext != null )
            {
                activeFavoriteContext.TargetChanged += FavoritePropertyChanged;
            }

            isFullyConfigured = this.favoriteViewModelFactory != null;
        }

        private static ITracer Tracer
        {
            get { return Tracing.Tracer.Create<NavigationBarFavoriteSubViewModel>(); }
        }

        /// <summary>
        /// Re-reads the active sub-target's context; going through the setter closes pending
        /// callouts and moves the TargetChanged subscription.
        /// </summary>
        internal void NotifyRefreshNavigationBar()
        {
            ActiveFavoriteContext = forwardingNavigationTarget.ActiveSubTarget != null
                ? forwardingNavigationTarget.ActiveSubTarget.FavoriteContext
                : null;
        }

        public IUserFavoritesViewModel UserFavorites { get; private set; }

        public IFavoriteContext ActiveFavoriteContext
        {
            get { return activeFavoriteContext; }
            private set
            {
                // Open callouts refer to the old context's target, so they are closed before the
                // switch.
                CloseAnyOpenFavoriteContext();

                var oldValue = activeFavoriteContext;
                if ( oldValue != null )
                {
                    oldValue.TargetChanged -= FavoritePropertyChanged;
                }

                var newValue = value;
                if ( newValue != null )
                {
                    newValue.TargetChanged += FavoritePropertyChanged;
                }

                activeFavoriteContext = value;
                OnPropertyChanged( () => ActiveFavoriteContext );
                // ActiveFavoriteContextOrDefault and IsFavorite both derive from this field, so
                // they are notified together with it.
                OnPropertyChanged( () => ActiveFavoriteContextOrDefault );
                OnPropertyChanged( () => IsFavorite );
            }
        }

        private void CloseAnyOpenFavoriteContext()
        {
            CloseCurrentTogglingContext();
            CloseTransientTogglingContext();
        }

        private void CloseTransientTogglingContext()
        {
            if ( transientTogglingContext != null )
            {
                transientTogglingContext.Close();
                transientTogglingContext = null;
            }
        }

        private void CloseCurrentTogglingContext()
        {
            if ( currentTogglingContext != null )
            {
                currentTogglingContext.Close();
                currentTogglingContext = null;
            }
        }

        private void CollectionListenerContentChanged( object sender, EventArgs e )
        {
            FavoriteChanged();
        }

        /// <summary>
        /// When the target changes, the favorite state is re-evaluated and any callout raised for
        /// the previous target is closed.
        /// </summary>
        private void FavoritePropertyChanged( object sender, EventArgs eventArgs )
        {
            FavoriteChanged();
            CloseAnyOpenFavoriteContext();
        }

        private void FavoriteChanged()
        {
            OnPropertyChanged( () => IsFavorite );
        }

        /// <summary>
        /// Entries marked IsDeleting are ignored. While a removal waits for its save, the button
        /// already reads as not favorite; if the save fails, IsDeleting is reset and it reads as
        /// favorite again.
        /// </summary>
        public bool IsFavorite
        {
            get
            {
                var target = ActiveFavoriteContextOrDefault.Target;
                return UserFavorites.Favorites.Any( s => ( !s.IsDeleting ) && Equals( s.Target, target ) );
            }
        }

        public ICommand ToggleFavoriteCommand
        {
            get
            {
                // A new command instance is built on each get, and it runs the yielded activities
                // on the injected dispatcher.
                return new ActivityCommand<UI.Controls.Controls.CheckedChangingEventArgs>(
                    eventArgs =>
                    {
                        if ( !UserFavorites.IsReadOnly && isFullyConfigured )
                        {
                            // Cancelling the checked-change stops the control from applying the
                            // click itself; the returned activities change the favorite state
                            // instead.
                            eventArgs.Cancel = true;
                            return ToggleFavoriteActivities();
                        }
                        else
                        {
                            Tracer.Debug( "The user favorites is read-only or not fully configured.");
                            return Enumerable.Empty<IActivity>();
                        }
                    },
                    activityContextDelegate: HandleUnhandledCommandException,
                    dispatcher: dispatcher );
            }
        }

        /// <summary>
        /// Runs when the activity chain completes. On failure it drops the pending toggle, which
        /// also closes any deletion callout tied to it, and then reports the error.
        /// </summary>
        private void HandleUnhandledCommandException( ActivityContext c )
        {
            if ( c.HasFailed )
            {
                CloseCurrentTogglingContext();

                Tracer.Exception( (Exception)c.Error, "An unhandled exception occurred while toggling a favorite." );
                ShowErrorCallout( Messages.FavoriteErrorTitle, Messages.FavoriteUnhandledExceptionMessage );
            }
        }

        private void ShowErrorCallout( string favoriteErrorTitle, string favoriteUnhandledExceptionMessage )
        {
            // Two-way link: closing the transient context closes the callout, and closing the
            // callout clears the transient context.
            transientTogglingContext = new FavoriteTogglingContext( calloutService );

            var callout = calloutService.ShowErrorCallout( NavigationButtonTarget,
                                                           favoriteErrorTitle,
                                                           favoriteUnhandledExceptionMessage );
            transientTogglingContext.Closed +=
                ( sender, e ) => callout.Close();

            callout.Closed +=
                ( sender, e ) => CloseTransientTogglingContext();
        }

        /// <summary>
        /// Iterator body: the finally block runs when enumeration finishes or is disposed, so the
        /// guard is released even on cancel or error.
        /// </summary>
        private IEnumerable<IActivity> ToggleFavoriteActivities()
        {
            Tracer.Debug( "Received request for toggling the favorite button");

            CloseTransientTogglingContext();

            // Only one toggle may be pending; a second click yields no activities until the first
            // finishes.
            if ( currentTogglingContext != null )
            {
                Tracer.Debug( "Favorite toggling suppressed because there is already a pending toggle request." );
                yield break;
            }

            var favoriteTogglingContext = new FavoriteTogglingContext( calloutService );
            currentTogglingContext = favoriteTogglingContext;

            try
            {
                IFavoriteContext currentViewModel = ActiveFavoriteContextOrDefault;
                // A context that forbids favorites yields a cancel activity, and nothing is added
                // or removed.
                if ( !currentViewModel.AllowCreatingFavorite )
                {
                    Tracer.Warning( "Creation or deletion of favorite was requested on a view model that does not allow creating favorites. Request ignored." );
                    yield return Activity.Cancel();
                    yield break;
                }

                // Filled in by the add or remove branch and run only after the save result is
                // known.
                CompletionAction completionAction = new CompletionAction();
                yield return AddOrRemoveFavoriteOrCancelActivity( currentViewModel, favoriteTogglingContext, completionAction ).AsCompositeActivity();

                AsyncOperationCallbackActivity saveActivity = null;
                // The save runs as its own activity, so HasSucceeded and HasFailed are read only
                // after it completes.
                yield return saveActivity = new AsyncOperationCallbackActivity( callback => UserFavorites.BeginSave( callback ), false );

                if ( saveActivity.HasSucceeded )
                {
                    var successAction = completionAction.SuccessAction;
                    if ( successAction != null )
                    {
                        successAction();
                    }
                }
                else if ( saveActivity.HasFailed )
                {
                    // Rolls back the tentative change, either removing the new entry or clearing
                    // IsDeleting, before the error callout is shown.
                    var failureAction = completionAction.FailureAction;
                    if ( failureAction != null )
                    {
                        failureAction();
                    }

                    Tracer.Exception( saveActivity.Error, "Favorite could not be persisted." );
                    ShowErrorCallout( Messages.FavoriteErrorTitle, Messages.FavoritePersistenceErrorMessage );
                }
            }
            finally
            {
                // The check prevents closing a context that belongs to another request;
                // HandleUnhandledCommandException may already have replaced or cleared the field.
                if ( ReferenceEquals( favoriteTogglingContext, currentTogglingContext ) )
                {
                    CloseCurrentTogglingContext();
                }
            }
        }

        private IEnumerable<IActivity> AddOrRemoveFavoriteOrCancelActivity( IFavoriteContext currentViewModel, FavoriteTogglingContext favoriteTogglingContext, CompletionAction completionAction )
        {
            // A null target cannot be matched against the favorites, so the request is cancelled.
            var currentViewModelTarget = currentViewModel.Target;
            if ( currentViewModelTarget == null )
            {
                Tracer.Warning( "Creation or deletion of favorite was requested on a view model that returned a null target. Request ignored." );
                yield return Activity.Cancel();
                yield break;
            }

            // Unlike IsFavorite, this match includes entries being deleted;
            // RemoveFavoriteOrCancelActivities then cancels for those.
            var favorite = UserFavorites.Favorites.FirstOrDefault( s => Equals( s.Target, currentViewModelTarget ) );
            if ( favorite == null )
            {
                yield return AddFavoriteOrCancelActivities( currentViewModel, currentViewModelTarget, favoriteTogglingContext, completionAction ).AsCompositeActivity();
            }
            else
            {
                yield return RemoveFavoriteOrCancelActivities( currentViewModel, favorite, favoriteTogglingContext, completionAction ).AsCompositeActivity();
            }
        }

        private IEnumerable<IActivity> AddFavoriteOrCancelActivities( IFavoriteContext viewModel, FavoriteTarget target, FavoriteTogglingContext favoriteTogglingContext, CompletionAction completionAction )
        {
            // The context's creating activity receives the toggling context and may close it to
            // abort the request.
            yield return PassThroughOrThrowIfNull( viewModel.OnCreatingFavoriteActivity( favoriteTogglingContext ) );

            if ( favoriteTogglingContext.IsClosed )
            {
                yield return Activity.Cancel();
                yield break;
            }

            // The entry is added before the save with IsCreating set, so the UI shows it at once;
            // the completion action settles it later.
            var favorite = favoriteViewModelFactory.Value.Create();
            favorite.CreationTimestamp = DateTime.Now;
            favorite.Target = target;
            favorite.IsNew = true;
            favorite.IsCreating = true;

            UserFavorites.Favorites.Add( favorite );

            // On success the entry simply stops being in creation; on failure it is taken out of
            // the collection again.
            completionAction.SuccessAction = () => favorite.IsCreating = false;
            completionAction.FailureAction = () => UserFavorites.Favorites.Remove( favorite );
        }

        private IEnumerable<IActivity> RemoveFavoriteOrCancelActivities( IFavoriteContext viewModel, FavoriteViewModel existingFavorite, FavoriteTogglingContext favoriteTogglingContext, CompletionAction completionAction )
        {
            // A deletion already in progress for this entry makes a repeated request a no-op
            // cancel.
            if ( existingFavorite.IsDeleting )
            {
                yield return Activity.Cancel();
                yield break;
            }

            yield return PassThroughOrThrowIfNull( viewModel.OnDeletingFavoriteActivity( favoriteTogglingContext ) );

            // The user must confirm in a callout before the entry is marked for deletion.
            yield return ShowDeletionConfirmationCallout( favoriteTogglingContext );

            existingFavorite.IsDeleting = true;

            // The entry is removed only after a successful save; a failed save restores it by
            // clearing IsDeleting.
            completionAction.SuccessAction = () => UserFavorites.Favorites.Remove( existingFavorite );
            completionAction.FailureAction = () => existingFavorite.IsDeleting = false;
        }

        /// <summary>
        /// Turns a null activity from the favorite context into an exception, so the command's
        /// failure handler reports it.
        /// </summary>
        private static IActivity PassThroughOrThrowIfNull( IActivity activity )
        {
            if ( activity == null )
            {
                throw new InvalidOperationException( "The returned favorite creation or deletion activity was null." );
            }

            return activity;
        }

        private IActivity ShowDeletionConfirmationCallout( FavoriteTogglingContext favoriteTogglingContext )
        {
            return new AsyncOperationCallbackActivity( informCompletedCallback =>
                {
                    var viewModel = new FavoriteDeletionConfirmationCalloutViewModel();

                    // The view is looked up by name and bound to a new confirmation view model
                    // each time.
                    var view = (FrameworkElement)lookupService.TryResolveView( "FavoriteDeletionConfirmation" );
                    view.DataContext = viewModel;

                    var callout = calloutService.ShowCallout( NavigationButtonTarget, view, false );
                    // Closing the callout completes the async operation; if deletion was not
                    // confirmed, the result is a cancel.
                    callout.Closed +=
                        ( sender, a ) =>
                            informCompletedCallback(
                                ToCallbackResult( !viewModel.IsDeletionConfirmed ) );

                    // If the toggle request is closed, for example when the target changes, the
                    // confirmation callout is closed too, which completes the operation.
                    favoriteTogglingContext.Closed +=
                        ( sender, e ) => callout.Close();
                } );
        }

        /// <summary>
        /// Example: cancelOperation true gives an AsyncOperationCanceledResult; false gives a plain
        /// AsyncOperationResult.
        /// </summary>
        private static AsyncOperationResult ToCallbackResult( bool cancelOperation )
        {
            AsyncOperationResult result;
            if ( cancelOperation )
            {
                result = new AsyncOperationCanceledResult();
            }
            else
            {
                result = new AsyncOperationResult();
            }

            return result;
        }

        public IFavoriteContext ActiveFavoriteContextOrDefault
        {
            // An unconfigured favorites model always gives the default context, even when an
            // active context is set; a configured model falls back to it only when the active
            // context is null.
            get { return UserFavorites.IsConfigured ? activeFavoriteContext ?? defaultFavoriteContext : defaultFavoriteContext; }
        }

        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        private void Dispose( bool disposing )
        {
            if ( !disposed )
            {
                if ( disposing )
                {
                    // Callouts are closed before the context is cleared; the setter would also
                    // close them.
                    CloseAnyOpenFavoriteContext();

                    // Assigning null detaches the TargetChanged handler from the current context
                    // and raises the related notifications.
                    ActiveFavoriteContext = null;

                    collectionListener.ContentChanged -= CollectionListenerContentChanged;
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Deferred commit and rollback steps chosen by the add or remove branch; either may stay
        /// null, and the caller checks before invoking.
        /// </summary>
        private class CompletionAction
        {
            public Action SuccessAction { get; set; }
            public Action FailureAction { get; set; }
        }
    }
}
