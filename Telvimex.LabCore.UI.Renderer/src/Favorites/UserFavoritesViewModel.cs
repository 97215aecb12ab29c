using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Unity;
using Telvimex.LabCore;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.Events;
using Telvimex.LabCore.Tracing;

namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    /// <summary>
    /// Implements a controller that can help to manage favorites.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Specify one or more <see cref="IFavoriteSupplier"/> that implements discovery and persistence of 
    /// favorites.
    /// </para>
    /// <para>
    /// The controller exposes all <see cref="FavoriteModel">favorites</see> defined by the 
    /// supplier. To persist a collection of favorites, call <see cref="BeginSave(AsyncOperationCallback)"/>.
    /// </para>
    /// <para>
    /// Suppliers can be marked as read-only. Favorites falling into the read-only supplier cannot
    /// be persisted.
    /// </para>
    /// <para>
    /// By design, this class does not raise exception when an error occurs. Instead the method 
    /// <see cref="BeginSave(AsyncOperationCallback)"/> reports
    /// via its <see cref="AsyncOperationCallback"/>. Other exceptions might occur if the controller has
    /// not been properly initialized.
    /// </para>
    /// <para>
    /// Not guaranteed to be thread-safe.
    /// </para>
    /// </remarks>
    public class UserFavoritesViewModel : ObservableObject, IUserFavoritesViewModel
    {
        #region Declarations

        private readonly IFavoriteSupplier userFavoriteSupplier;
        private readonly IFavoriteSupplier globalFavoriteSupplier;
        private readonly Queue<Action<CompletedAction>> asyncQueue;
        private readonly BatchUpdatableObservableCollection<FavoriteViewModel> favorites;
        private readonly IFavoriteViewModelFactory favoriteViewModelFactory;
        private readonly List<PendingCall> pendingCalls;

        private bool isReadOnly;
        private bool isProcessing;
        private bool isInitialized;
        private bool isFaulted;
        private bool isDisposing;
        private bool disposed;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes this instance with a dynamic list of <see cref="IFavoriteSupplier"/>.
        /// </summary>
        /// <param name="userFavoriteSupplier"><see cref="IFavoriteSupplier"/> provided by user module </param>
        /// <param name="globalFavoriteSupplier"><see cref="IFavoriteSupplier"/> for Global Favorite </param>
        /// <param name="favoriteViewModelFactory">Factory used to create a ViewModel from a Model.</param>
        /// <param name="eventAggregator">Event aggregator; must not be null.</param>
        /// <param name="dispatcher">Dispatcher used to initialize favorites.</param>
        /// <remarks>
        /// <para>
        /// This constructor attempts to initialize the set of favorites exposed to its consumers
        /// based on the input <paramref name="userFavoriteSupplier"/>. This initialization is performed
        /// asynchronously.
        /// </para>
        /// </remarks>
        public UserFavoritesViewModel(
            [OptionalDependency]IFavoriteSupplier userFavoriteSupplier, 
            [OptionalDependency("GlobalFavoriteSupplier")]IFavoriteSupplier globalFavoriteSupplier, 
            [OptionalDependency]IFavoriteViewModelFactory favoriteViewModelFactory, 
            IEventAggregator eventAggregator, 
            IDispatcher dispatcher)
        {
            Guard.ArgumentIsNotNull(eventAggregator, () => eventAggregator);
            
            this.asyncQueue = new Queue<Action<CompletedAction>>();
            this.pendingCalls = new List<PendingCall>();
            this.userFavoriteSupplier = userFavoriteSupplier;
            this.globalFavoriteSupplier = globalFavoriteSupplier;
            this.favorites = new BatchUpdatableObservableCollection<FavoriteViewModel>();

            this.IsConfigured = (userFavoriteSupplier != null);
            if (IsConfigured)
            {
                this.favoriteViewModelFactory = favoriteViewModelFactory;
                // Subscribing before reading the initial value means a change between the two
                // lines still reaches IsReadOnlyChanged.
                this.userFavoriteSupplier.IsReadOnlyChanged += IsReadOnlyChanged;

                // The field is assigned directly, so no change notification is raised while
                // constructing.
                this.isReadOnly = this.userFavoriteSupplier.IsReadOnly;
                this.isInitialized = false;
                ActivityRunner.Execute(InitializeActivities(), InitializationCompleted, dispatcher);
            }
            else
            {
                // Without a supplier the instance counts as read-only and initialized, so
                // BeginSave and BeginLoad pass the initialization check and report the missing
                // supplier through their callback instead of throwing.
                this.isReadOnly = true;
                this.isInitialized = true;
            }
        }

        private IEnumerable<IActivity> InitializeActivities()
        {
            // A reference type, so the flag set in the load callback is visible to this iterator
            // after the yield.
            LoadStatus loadStatus = new LoadStatus();

            AsyncOperationCallbackActivity loadActivity = new AsyncOperationCallbackActivity(
                c => BeginLoadInternal(c, loadStatus));
            yield return loadActivity;

            // loadStatus is filled inside the supplier callback and read here after the load
            // activity resumes. Defaults are imported only when a global supplier is registered,
            // the read succeeded and the supplier returned null favorites; an empty list counts as
            // existing favorites and is kept as is.
            if (loadActivity.HasSucceeded && loadStatus.IsInitialLoadForUser && this.globalFavoriteSupplier != null)
            {
                yield return ImportDefaultsActivities().AsCompositeActivity();
            }
        }

        private IEnumerable<IActivity> ImportDefaultsActivities()
        {
            AsyncQueryCallbackActivity<UserFavoritesModel> loadFromGlobalSupplierActivity = new AsyncQueryCallbackActivity<UserFavoritesModel>(
                c => globalFavoriteSupplier.BeginReadFavorites(c));
            yield return loadFromGlobalSupplierActivity;

            if (loadFromGlobalSupplierActivity.Result.Favorites != null)
            {
                // ToList copies the global favorites into the model that is written for the user
                // and then shown.
                UserFavoritesModel defaultFavorites = new UserFavoritesModel(loadFromGlobalSupplierActivity.Result.Favorites.ToList());

                AsyncOperationCallbackActivity saveActivity = new AsyncOperationCallbackActivity(
                    c => userFavoriteSupplier.BeginWriteFavorites(defaultFavorites, c));
                yield return saveActivity;

                // The list is refreshed from the defaults rather than re-read from the user
                // supplier.
                RefreshFavoritesInternal(defaultFavorites.Favorites.Select(ToViewModel));
                Tracer.Create<UserFavoritesViewModel>().Debug("The global favorite supplier has successfully loaded the defaults favorites.");
            }
        }

        private void InitializationCompleted(ActivityContext context)
        {
            if (context.IsSuccess)
            {
                Tracer.Create<UserFavoritesViewModel>().Debug("Favorite management has successfully loaded the favorites.");
            }
            else
            {
                Tracer.Create<UserFavoritesViewModel>().Exception(context.Error, "Favorite management could not load the favorites.");
                // IsFaulted is raised before IsInitialized so that anyone reacting to
                // IsInitialized already sees the final fault state.
                IsFaulted = true;
            }

            // Set even on failure. EnsureInitializedSuccessfully then rejects every call because
            // IsFaulted is true.
            IsInitialized = true;
        }
        #endregion

        #region IUserFavoritesViewModel Members

        /// <summary>
        /// Indicates that the loading of the favorites has failed.
        /// </summary>
        /// <value>If true, the externally provided favorites cannot be read from a provider (the provider could
        /// supply favorites but it was not able to read them).</value>
        public bool IsFaulted
        {
            get
            {
                return isFaulted;
            }
            set
            {
                isFaulted = value;
                // Unlike IsReadOnly, notifications are raised even when the value does not change.
                // IsRestricted and RestrictedMessage are derived from this flag, so they are
                // announced too.
                OnPropertyChanged(() => IsFaulted);
                OnPropertyChanged(() => IsRestricted);
                OnPropertyChanged(() => RestrictedMessage);
            }
        }

        private void IsReadOnlyChanged(object sender, EventArgs e)
        {
            this.IsReadOnly = userFavoriteSupplier.IsReadOnly;
        }

        /// <summary>
        /// Gets a collection of <see cref="FavoriteViewModel"/>.
        /// </summary>
        public ObservableCollection<FavoriteViewModel> Favorites
        {
            get
            {
                return favorites;
            }
        }

        /// <summary>
        /// Gets a value that indicates if this instance is properly configured.
        /// </summary>
        /// <value>If false, this instance does not know how to read or save favorites.</value>
        public bool IsConfigured
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value that indicates if the controller has pending asynchronous calls.
        /// </summary>
        public bool IsProcessing
        {
            get
            {
                return isProcessing;
            }
            private set
            {
                isProcessing = value;
                OnPropertyChanged(() => IsProcessing);
            }
        }

        /// <summary>
        /// Gets a value that indicates if the view model is initialized.
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                return isInitialized;
            }
            private set
            {
                isInitialized = value;
                OnPropertyChanged(() => IsInitialized);
            }
        }

        /// <summary>
        /// Gets a value that indicates if the view model is restricted by any given means.
        /// </summary>
        public bool IsRestricted
        {
            get
            {
                return (this.IsReadOnly || this.IsFaulted);
            }
        }

        /// <summary>
        /// Gets a message that can be presented to users when <see cref="IsRestricted"/> is true.
        /// </summary>
        public string RestrictedMessage
        {
            get
            {
                // A fault takes precedence over read-only. Null is returned when neither applies.
                if (this.IsFaulted)
                {
                    return Messages.FavoritesFeatureIsFaulted;
                }
                else if (this.IsReadOnly)
                {
                    return Messages.FavoritesFeatureIsReadOnly;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets a value that indicates if the favorite supplier is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
            private set
            {
                if (this.isReadOnly != value)
                {
                    this.isReadOnly = value;
                    OnPropertyChanged(() => IsReadOnly);
                    OnPropertyChanged(() => IsRestricted);
                    OnPropertyChanged(() => RestrictedMessage);
                }
            }
        }

        /// <summary>
        /// Asynchronously saves the favorites. 
        /// </summary>
        /// <param name="callback">Method to call when operation completes.</param>
        /// <remarks>
        /// <para>
        /// Calling this method causes the method <see cref="IFavoriteSupplier.BeginWriteFavorites"/>
        /// to be invoked.
        /// </para>
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="callback">callback</paramref> is null.
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// The instance has been disposed.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// The instance has not been initialized.
        /// </exception>
        public void BeginSave(AsyncOperationCallback callback)
        {
            Guard.ArgumentIsNotNull(callback, () => callback); 
            EnsureNotDisposed();
            EnsureInitializedSuccessfully();

            BeginSaveInternal(this.Favorites, callback);
        }

        /// <summary>
        /// Asynchronously saves the favorites given as input parameter. Upon success, refreshes the favorites
        /// with the given input.
        /// </summary>
        /// <param name="viewModels">Collection of favorites to persist.</param>
        /// <param name="callback">Method to call when operation completes.</param>
        /// <remarks>
        /// <para>
        /// Calling this method invokes <see cref="BeginSave(AsyncOperationCallback)"/> and refreshes
        /// the internal state of this controller to include the favorites given in parameter. The given view models might be 
        /// cloned, which means that their reference can no longer be used deterministically to track their deletion state.
        /// </para>
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="viewModels">viewModels</paramref> is null.
        /// <br/>
        /// -Or-
        /// <br/>
        /// <paramref name="callback">callback</paramref> is null.
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// The instance has been disposed.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// The instance has not been initialized.
        /// </exception>
        public void BeginSave(IEnumerable<FavoriteViewModel> viewModels, AsyncOperationCallback callback)
        {
            Guard.ArgumentIsNotNull(callback, () => callback);
            Guard.ArgumentIsNotNull(viewModels, () => viewModels);
            EnsureNotDisposed();
            EnsureInitializedSuccessfully();

            // Passing the live Favorites collection skips cloning and the refresh, because the
            // saved items are already the displayed ones.
            if (!ReferenceEquals(viewModels, this.Favorites))
            {
                // Clones are taken now, so later edits to the caller's view models affect neither
                // the write nor the list shown after success. After success Favorites holds the
                // clones, not the caller's instances.
                List<FavoriteViewModel> viewModelsCopy = viewModels.Select(vm => vm.Clone()).ToList();
                
                BeginSaveInternal(viewModelsCopy, result =>
                    {
                        if (result.HasSucceeded)
                        {
                            // On failure Favorites keeps its previous content.
                            RefreshFavoritesInternal(viewModelsCopy);
                        }

                        ExecuteCallback(() => callback(result));
                    });
            }
            else
            {
                BeginSave(callback);
            }
        }

        /// <summary>
        /// Asynchronously loads all favorites from the underlying favorite supplier.
        /// </summary>
        /// <param name="callback">Method to call when operation completes.</param>
        /// <remarks>
        /// <para>
        /// This method consists of a single asynchronous operation: it replaces the internal favorite list 
        /// with the current favorites stored by the underlying provider.
        /// </para>
        /// <para>
        /// Invoking this method will cause the method <see cref="IFavoriteSupplier.BeginReadFavorites"/>
        /// to be invoked.
        /// </para>
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="callback">Callback</paramref> is null.
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// The instance has been disposed.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// The instance has not been initialized.
        /// </exception>
        public void BeginLoad(AsyncOperationCallback callback)
        {
            Guard.ArgumentIsNotNull(callback, () => callback);
            EnsureNotDisposed();
            EnsureInitializedSuccessfully();

            BeginLoadInternal(callback);
        }
        #endregion

        #region Unit testable implementation

        private static AsyncOperationResult CreateUnavailableErrorResult()
        {
            return new AsyncOperationResult(new InvalidOperationException("Favorites cannot be persisted because no favorite supplier is available (most likely the favorite module has not been configured)."));
        }

        private void Queue(Action<CompletedAction> action)
        {
            this.IsProcessing = true;
            this.asyncQueue.Enqueue(action);

            if (this.asyncQueue.Count == 1)
            {
                // Only the head of the queue runs, and it stays in the queue until it completes,
                // so a count of 1 right after enqueueing means nothing was running. Later items
                // wait until DequeueAndRecurse reaches them.
                DispatchQueue();
            }
        }

        private void DispatchQueue()
        {
            if (this.asyncQueue.Any())
            {
                // Peek rather than Dequeue: the running action stays at the head so that Queue
                // sees a non-empty queue and does not start a second call in parallel.
                Action<CompletedAction> action = this.asyncQueue.Peek();
                // The action receives DequeueAndRecurse as its completion and must call it exactly
                // once to release the head and start the next queued call.
                action(DequeueAndRecurse);
            }
            else
            {
                // Cleared only when the queue has drained, so IsProcessing stays true across a
                // chain of queued saves and loads.
                this.IsProcessing = false;
            }
        }

        private void DequeueAndRecurse()
        {
            this.asyncQueue.Dequeue();
            DispatchQueue();
        }

        private void BeginSaveInternal(IEnumerable<FavoriteViewModel> viewModels, AsyncOperationCallback callback)
        {
            if (this.IsConfigured)
            {
                // ToCollection evaluates eagerly, so the write sends a snapshot taken when
                // BeginSave was called, even if it runs later in the queue. Items marked
                // IsDeleting are left out, and each model is cloned.
                var favoriteModels =
                    viewModels.Where(s => s.IsDeleting == false)
                              .Select(ToClonedModel)
                              .ToCollection();

                // Keep track of the pending asynchronous call so that the completion method can remove its state.
                PendingCall call = new PendingCall(callback);
                // The call is registered before it is queued so that Dispose can report it as
                // cancelled whether it is still waiting or already at the supplier.
                this.pendingCalls.Add(call);

                Queue(completedAction =>
                    {
                        // If disposed while pending in the queue, do not proceed.
                        if (this.disposed)
                        {
                            return;
                        }

                        userFavoriteSupplier.BeginWriteFavorites(new UserFavoritesModel(favoriteModels),
                                                                 executedCallback => 
                                                                 {
                                                                     // Callback is called in context of the supplier: it could be disposed.
                                                                     if (this.disposed)
                                                                     {
                                                                         return;
                                                                     }

                                                                     // The call is removed before its callback runs so
                                                                     // that Dispose does not report a completed call a
                                                                     // second time.
                                                                     this.pendingCalls.Remove(call);
                                                                     try
                                                                     {
                                                                         ExecuteCallback(() => callback(executedCallback));
                                                                     }
                                                                     finally
                                                                     {
                                                                         // The next queued call starts only after the
                                                                         // caller's callback has returned or thrown.
                                                                         completedAction();
                                                                     }
                                                                 });
                    });
            }
            else
            {
                // Without a supplier the callback runs synchronously, before BeginSave returns,
                // and nothing is queued.
                callback(CreateUnavailableErrorResult());
            }
        }

        private static void ExecuteCallback(Action action)
        {
            // A failure in a callback is traced before being rethrown.
            try
            {
                action();
            }
            catch (Exception e)
            {
                Tracer.Create<UserFavoritesViewModel>().Exception(e, "An unexpected exception occurred while processing async callback.");
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        private void BeginLoadInternal(AsyncOperationCallback callback)
        {
            BeginLoadInternal(callback, new LoadStatus());
        }

        private void BeginLoadInternal(AsyncOperationCallback callback, LoadStatus loadStatus)
        {
            // loadStatus is written in the callback, so it must be present even for plain loads,
            // which pass a fresh one.
            Guard.ArgumentIsNotNull(loadStatus, () => loadStatus);

            if (this.IsConfigured)
            {
                //  Keep track of the pending asynchronous call as we need to remove the state in the asynchronous callback.
                PendingCall call = new PendingCall(callback);
                this.pendingCalls.Add(call);

                Queue(completedAction =>
                    {
                        // If disposed while in the queue, drop all asynchronous processing.
                        if (this.disposed)
                        {
                            return;
                        }

                        userFavoriteSupplier.BeginReadFavorites(
                            result =>
                                {
                                    // When the supplier takes a while to load, the user could leave and the 
                                    // controller disposed before the supplier returns. In that case, there is
                                    // no need to process the asynchronous call further.
                                    if (this.disposed)
                                    {
                                        return;
                                    }

                                    // Read was successful, so adds favorites
                                    if (result.HasSucceeded)
                                    {
                                        // On success with null favorites the current list is left
                                        // untouched and the caller only learns of it through
                                        // loadStatus. A failed read also leaves the list unchanged
                                        // but still reaches the callback.
                                        if (result.Data.Favorites != null)
                                        {
                                            RefreshFavoritesInternal(result.Data.Favorites.Select(ToViewModel));
                                        }
                                        else
                                        {
                                            // The result was successful, but no favorite were returned.
                                            loadStatus.IsInitialLoadForUser = true;
                                        }
                                    }

                                    // The order matches the save path: unregister, report, then
                                    // release the queue.
                                    this.pendingCalls.Remove(call);
                                    try
                                    {
                                        ExecuteCallback(() => callback(result));
                                    }
                                    finally
                                    {
                                        completedAction();
                                    }
                                });
                    });
            }
            else
            {
                // Reported synchronously, as in BeginSaveInternal.
                callback(CreateUnavailableErrorResult());
            }
        }

        private void RefreshFavoritesInternal(IEnumerable<FavoriteViewModel> viewModels)
        {
            this.favorites.BeginUpdate();
            try
            {
                this.Favorites.Clear();
                this.Favorites.AddRange(viewModels);
            }
            finally
            {
                this.favorites.EndUpdate();
            }
        }

        private void EnsureInitializedSuccessfully()
        {
            if (!this.IsInitialized || this.IsFaulted)
            {
                Tracer.Create<UserFavoritesViewModel>().Error("The user favorites have not initialized successfully.");
                throw new InvalidOperationException("The user favorites have not initialized successfully.");
            }
        }

        private void EnsureNotDisposed()
        {
            // isDisposing is also checked so that callbacks fired by Dispose cannot start new
            // calls. Such a call would add to pendingCalls while Dispose enumerates it.
            if (this.disposed || this.isDisposing)
            {
                throw new ObjectDisposedException("UserFavoritesViewModel");
            }
        }

        private FavoriteModel ToClonedModel(FavoriteViewModel viewModel)
        {
            return viewModel.Model.Clone();
        }

        private FavoriteViewModel ToViewModel(FavoriteModel model)
        {
            return this.favoriteViewModelFactory.Create(model);
        }
        #endregion
        
        #region Pending call tracking

        private class PendingCall
        {
            public PendingCall(AsyncOperationCallback callback)
            {
                // Dispose invokes every stored callback, so a null callback is rejected when the
                // call is registered.
                Guard.ArgumentIsNotNull(callback, () => callback);
                this.Callback = callback;
            }

            public AsyncOperationCallback Callback { get; private set; }
        }

        private class LoadStatus
        {
            public bool IsInitialLoadForUser { get; set; }
        }

        /// <summary>
        /// The completion handed to each queued action.
        /// </summary>
        private delegate void CompletedAction ();
        #endregion

        #region Dispose pattern

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <inheritdoc />
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Set first and never reset, so public methods throw ObjectDisposedException from
                // here on, including during the cancellation callbacks below.
                this.isDisposing = true;

                if (this.userFavoriteSupplier != null)
                {
                    // The supplier may outlive this instance, and the subscription would otherwise
                    // keep this instance reachable.
                    this.userFavoriteSupplier.IsReadOnlyChanged -= IsReadOnlyChanged;
                }

                // Drop all pending async calls.
                this.asyncQueue.Clear();

                // For all other pending asynchronous calls, report them as aborted
                // by running their callback. Clear the list of pending calls.
                foreach (var call in this.pendingCalls)
                {
                    // A local copy gives each lambda its own call.
                    var localCall = call;
                    // Calls still queued and calls already at the supplier all get a cancelled
                    // result here. The supplier callbacks of in-flight calls check disposed and
                    // return, so each caller is notified once.
                    try
                    {
                        ExecuteCallback(() => localCall.Callback(new AsyncOperationCanceledResult()));
                    }
                    catch (Exception)
                    {
                        // Already traced by ExecuteCallback; the remaining calls are still reported.
                    }
                }
                this.pendingCalls.Clear();

                this.IsProcessing = false;

                // disposed is set last, so a second Dispose does nothing, and supplier callbacks
                // arriving from now on are ignored.
                this.disposed = true;
            }
        }
        #endregion
    }
}
