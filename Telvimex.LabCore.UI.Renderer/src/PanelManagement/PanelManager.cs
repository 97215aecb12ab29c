namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;

    using Telvimex.LabCore.Activities;
    using Telvimex.LabCore.Collections;
    using Telvimex.LabCore.ComponentModel;
    using Telvimex.LabCore.Dispatching;
    using Telvimex.LabCore.Tracing;
    using Telvimex.LabCore.UI.ActionRequesters;
    using Telvimex.LabCore.UI.Navigation;
    using Telvimex.LabCore.UI.Navigation.Journaling;
    using Telvimex.LabCore.UI.Navigation.Messaging;
    using Telvimex.LabCore.UI.Navigation.Routing;
    using Telvimex.LabCore.UI.Renderer;
    using Telvimex.LabCore.UI.Renderer.Navigation;
    using Telvimex.LabCore.UI.Renderer.Utils;

    /// <summary>
    /// Provides the default implementation of the <see cref="IPanelManager"/> interface.
    /// </summary>
    public class PanelManager : ObservableObject, IPanelManager, IInternalPanelManager, IDisposable, IPanelSlotVisibilityManager
    {
        private const string ShellIsBeingTornDown = "The navigation was canceled because the shell is being torn down. ";

        private readonly IDispatcher dispatcher;

        private readonly PanelSlotListCreator creator;

        private readonly object syncObj = new object();

        private readonly INavigationService navigationService;

        private readonly ITracer tracer = Tracer.Create(typeof(PanelManager));

        /// <summary>
        /// This event hands control back from the UI thread to the worker that runs
        /// UpdateCurrentList. The UI callbacks signal it. Dispose also signals it so that a blocked
        /// worker is released.
        /// </summary>
        private readonly SecureAutoResetEvent syncUIEvent = new SecureAutoResetEvent();

        private readonly IServiceLocator serviceLocator;

        /// <summary>
        /// This field holds one of the TransactionState constants and is NoTransaction when idle.
        /// The UI variants mark the steps that run on the UI thread, and IsProcessingUI checks for
        /// them.
        /// </summary>
        private int transactionState;

        private PanelSlotList currentList = new PanelSlotList();

        private int capacity = 2;

        private bool disposed;

        /// <summary>
        /// This flag becomes true before Dispose takes syncObj. The worker and queued UI callbacks
        /// can therefore see the teardown while an update still holds the lock.
        /// </summary>
        private bool pendingDisposal;

        /// <summary>
        /// This is only non-null inside UpdateCurrentList, and IsClosingSlot reads it.
        /// </summary>
        private PanelSlotListDelta currentDelta;

        /// <summary>
        /// Weak references keep registration from extending an interceptor's lifetime. Dead entries
        /// are pruned on register and unregister.
        /// </summary>
        private readonly List<Telvimex.LabCore.WeakReference<IPanelManagerInterceptor>> interceptors = 
            new List<Telvimex.LabCore.WeakReference<IPanelManagerInterceptor>>();

        /// <summary>
        /// Occurs on the main UI thread after the panel manager was updated.
        /// </summary>
        public event EventHandler<PanelContentChangedEventArgs> PanelContentChanged;

        /// <summary>
        /// Gets the panel manager's bread crumbs manager.
        /// </summary>
        public IBreadcrumbManager Breadcrumbs { get; private set; }

        /// <summary>
        /// Gets the panel managers favorite view model selector.
        /// </summary>
        public IFavoriteViewModelSelector FavoriteViewModelSelector { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PanelManager"/> class.
        /// This constructor is used by element factory.
        /// </summary>
        /// <param name="serviceLocator">The service locator instance.</param>
        /// <param name="navigationService">The navigation service.</param>
        /// <param name="dispatcher">The dispatcher.</param>
        public PanelManager(IServiceLocator serviceLocator, INavigationService navigationService, IDispatcher dispatcher)
        {
            Guard.ArgumentIsNotNull(serviceLocator, () => serviceLocator);
            Guard.ArgumentIsNotNull(navigationService, () => navigationService);
            Guard.ArgumentIsNotNull(dispatcher, () => dispatcher);

            this.serviceLocator = serviceLocator;
            this.dispatcher = dispatcher;
            this.creator = new PanelSlotListCreator(navigationService, dispatcher);
            this.navigationService = navigationService;
            this.Breadcrumbs = new BreadcrumbManager(this);
            this.FavoriteViewModelSelector = new FavoriteViewModelSelector();
            // Journaling is on by default, and the property setter can turn it off.
            this.IsJournalingEnabled = true;
        }

        /// <summary>
        /// Asynchronously sets the capacity of the panel manager.
        /// </summary>
        /// <param name="newCapacity">The new capacity.</param>
        public void SetCapacityAsync(int newCapacity)
        {
            this.WarnIfDisposed();

            // The setter runs off the UI thread because UpdateCurrentList waits for work it queues
            // to that thread.
            PanelManagerAsyncHelper.RunAsync(() => this.Capacity = newCapacity);
        }

        /// <summary>
        /// Gets or sets the maximum number of panels the panel manager supports.
        /// </summary>
        /// <value>
        /// The capacity.
        /// </value>
        public int Capacity
        {
            get
            {
                this.WarnIfDisposed();
                return this.capacity;
            }

            internal set
            {
                lock (this.syncObj)
                {
                    if (this.capacity != value)
                    {
                        var isReducingCapacity = value < this.capacity;
                        this.capacity = value;
                        // With an empty list only the value is stored, and the next AddView uses
                        // it.
                        if (this.currentList.Count == 0)
                        {
                            return;
                        }

                        if (isReducingCapacity)
                        {
                            // A capacity reduction can lead to missing slots (i.e. content). Remove missing slots
                            // depending on their priority.
                            if (this.currentList.ActiveCount > this.capacity)
                            {
                                // For example, going from capacity 3 to 2 with 3 active slots
                                // drops one slot chosen by priority.
                                var list = PanelSlotListCreator.CreatePanelSlotListWithReducedCapacity(this.currentList, this.capacity);          
                                // A resize overrides the current journal entry instead of adding a
                                // history point.
                                this.UpdateCurrentList(list, false, JournalAction.OverrideCurrentEntry, null, ActionRequester.Unknown);
                            }
                        }
                        else
                        {
                            // Create new panel slots for the additional capacity. 
                            // If there are not enough panel slots available: 
                            // The current content will be added to the list as 'current / first child'
                            // and it will be iterated over all default children in the hierarchy to get more panel slots.
                            if (this.currentList.ActiveCount < this.capacity)
                            {
                                var list = PanelSlotListCreator.CreatePanelSlotListWithEnlargedCapacity(this.currentList, this.capacity);                                
                                
                                // Enlarging may still leave free slots, and default children of
                                // the hierarchy fill them.
                                if (list.ActiveCount < this.capacity)
                                {
                                    list = this.creator.CreatePanelSlotListFromDefaultChildren(list, this.capacity);
                                }

                                this.UpdateCurrentList(list, false, JournalAction.OverrideCurrentEntry, null, ActionRequester.Unknown);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a new content view and morphs the current list.
        /// Action is journaled.
        /// </summary>
        /// <param name="presentationData">The presentation data.</param>
        /// <param name="context">The navigation context.</param>
        public void AddView(IPresentationData presentationData, NavigationContext context)
        {
            Guard.ArgumentIsNotNull(context, () => context);
            Guard.ArgumentIsNotNull(presentationData, () => presentationData);

            PanelSlotList list;

            lock (this.syncObj)
            {
                this.EnsureNotDisposed();

                // This runs under syncObj, so list creation and the update cannot interleave with
                // another change.
                list = this.creator.CreatePanelSlotListFromContent(this.currentList, presentationData, context, this.capacity);

                if (list.ActiveCount < this.capacity)
                {
                    list = this.creator.CreatePanelSlotListFromDefaultChildren(list, this.capacity);
                }

                // Only journaled requests add a history point; the rest replace the current entry.
                this.UpdateCurrentList(
                    list, 
                    false, 
                    context.Request.IsJournaled ? JournalAction.AddHistoryPoint : JournalAction.OverrideCurrentEntry, 
                    null,
                    context.GetActionRequester());
            }
        }

        /// <summary>
        /// Updates the current list.
        /// Creates the delta, executes listeners, reset states, re-inject states,
        /// re-create missing content, insert history point, propagate events.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="injectStates">if set to <c>true</c> injects states.</param>
        /// <param name="journalAction">The journal action.</param>
        /// <param name="targetSlot">The target slot.</param>
        /// <param name="actionRequester">The action requester.</param>
        /// <exception cref="InvalidOperationException">Recursive changing of UI not allowed.</exception>
        private void UpdateCurrentList(PanelSlotList list, bool injectStates, JournalAction journalAction, PanelSlot targetSlot, ActionRequester actionRequester)
        {
            // This only warns. The UI-thread steps are still queued with BeginInvoke and then
            // waited for on the calling thread.
            if (this.dispatcher.CheckAccess())
            {
                this.tracer.Warning("The PanelManager should operate on a thread.");
            }

            PanelManagerUtil.EnforceHomeAndTabConvention(list);       
     
            // The state moves from NoTransaction to Prepare in one step, so a second change that
            // starts while one is running throws here, whether it comes from another worker or
            // from a listener or interceptor. The throw sits before the try so the finally does
            // not reset the state of the change that is already running.
            if (!PanelManagerUtil.TryManagedStateTransition(ref this.transactionState, TransactionState.NoTransaction, TransactionState.Prepare))
            {
                throw new InvalidOperationException("Recursive changing of UI not allowed.");
            }
   
            try
            {
                // The delta compares the list being shown with the new one. currentList stays the
                // old list until the swap further down.
                var delta = new PanelSlotListDelta(this.currentList, list);
                this.currentDelta = delta;

                // The interceptors are copied once, so every phase of this change notifies the
                // same set even if registrations change in the meantime.
                var localInterceptors = this.GetAliveInterceptors().ToList();

                // Interceptors can veto the change before anything is modified. A canceled
                // activity throws NavigationCanceledException, and a failed one throws
                // NavigationException.
                this.ExecuteActivitySyncOnUIAndHandle(localInterceptors.Select(item => item.OnChangingActivity(this.currentList, list, delta, actionRequester)));
                
                this.transactionState = TransactionState.Notifying;

                // Each removed slot's listeners get an OnNavigatingFrom activity and can cancel
                // the change in the same way.
                this.SendOnNavigatingFromEvent(delta);
                                
                // Presentation data for added slots is created on the worker thread and before the
                // commit, so a failed resource request leaves currentList untouched.
                this.RecreateNavigationData(delta);

                this.transactionState = TransactionState.Committing;

                Exception exception = null;  
                    
                // Everything from here to the swap of currentList runs on the UI thread. The
                // worker queues it and then blocks in SecureWaitOne until the finally at the end
                // of this callback signals syncUIEvent.
                this.dispatcher.BeginInvoke(
                        () => 
                        {                            
                        // If disposal started before this callback ran, the event is not signalled
                        // here. Dispose has already signalled it, and the worker then throws in
                        // EnsureValidityOrThrow.
                        if (this.pendingDisposal || this.disposed)
                        {
                            return;
                        }

                        try 
                        { 
                        try
                        {
                        this.SwitchToUITransaction();

                        try 
                        {
                        this.PreparePresentationData(delta);
                        localInterceptors.ForEach(item => item.OnPreparePresentationData(this.currentList, list, delta));

                        PanelManagerUtil.SendOnNavigatingToEvent(delta);

                        // This runs before the swap, so it caches the states of the slots in the
                        // list that is being replaced.
                        this.ExtractStates();

                        if (this.Breadcrumbs is IInternalBreadcrumbManager internalBreadcrumbManager)
                        {
                            internalBreadcrumbManager.UpdateBreadcrumbTrail(list);
                        }

                        PanelManagerUtil.InjectParameters(delta);

                        // This is only true for LoadHistory, which restores the states cached on
                        // the slots.
                        if (injectStates)
                        {
                            PanelManagerUtil.InjectStates(list);
                        }

                        PanelManagerUtil.UpdateAutoChannels(this.currentList, delta);

                        var oldList = this.currentList;
                        // From here on currentList is the new list. The journal entry, breadcrumbs
                        // and events all read the new list.
                        this.currentList = list;

                        try 
                        { 
                        PanelManagerUtil.WirePresentationData(delta); 
                        } 
                        catch (Exception e)
                        {
                            // If wiring fails, the old list is restored before rethrowing, so the
                            // remaining steps are skipped and the old list stays current.
                            this.currentList = oldList;
                            this.tracer.Write(Category.Error, e, "An unhandled error occurred during the wiring of view and view model. ");
                            throw;
                        }

                        PanelManagerUtil.UpdateLifecycleStates(delta);

                        PanelManagerUtil.ApplyInitialSlotSettings(oldList, this.currentList, delta, targetSlot);

                        // The returned presentation data is disposed in the finally below, only
                        // after all events have been sent.
                        var obsoletePresentationData = PanelManagerUtil.TombstoneUncachedSlots(delta);

                        var affectedSlots = delta.Added.Union(delta.Removed).ToArray();
                        // Added and removed slots stay held while listeners run. The finally
                        // releases them.
                        PanelManagerUtil.HoldReferences(affectedSlots);

                        try
                        {
                        // The journal is written after the swap, so CreateJournalEntry captures
                        // the new list.
                        if (this.IsJournalingEnabled)
                        {
                            this.UpdateJournal(journalAction);
                        }

                        this.TraceList(list);

                        // The order is: interceptors OnChanged, then PanelContentChanged, then
                        // post-navigation events, then OnNavigationCompleted.
                        localInterceptors.ForEach(item => item.OnChanged(oldList, this.currentList, delta));
                        this.NotifyChanged(delta);

                        PanelManagerUtil.SendPostNavigationEvents(delta);

                        localInterceptors.ForEach(item => item.OnNavigationCompleted(oldList, this.currentList, delta));

                        }
                        finally
                        {
                        // Obsolete data is unregistered and disposed even when a notification
                        // throws.
                        PanelManagerUtil.UnregisterNavigationListener(obsoletePresentationData);
                        PanelManagerUtil.DisposePresentationData(obsoletePresentationData.Select(s => s.PresentationData));
                        // The new list is held before the old one is released, so slots present in
                        // both lists are never left unheld.
                        PanelManagerUtil.HoldReferences(this.currentList);
                        PanelManagerUtil.UnholdReferences(affectedSlots);
                        PanelManagerUtil.UnholdReferences(oldList);
                        }

                        PanelManagerUtil.SendSurroundingChanged(list);     
                        }
                        finally 
                        { 
                        // The state goes back to Committing before the worker is released.
                        this.SwitchToThreadTransaction(); 
                        }
                        }
                        catch (Exception failure)
                        {
                            // This is stored before the event is signalled, so the worker sees it.
                            exception = failure;
                        }
                        finally
                        {
                            // The event is signalled on success and on failure alike. Without this
                            // the worker would stay blocked in SecureWaitOne for good.
                            this.SecureSetEvent();
                        }
                        }
                        catch (Exception ex)
                        {
                            //// note: exception has to be lost silently otherwise we cannot synchronize this wait handle and the one below
                        }
                        });
                
                // The worker blocks here until the UI part has finished or disposal has signalled
                // the event.
                this.SecureWaitOne();

                if (exception != null)
                {
                    throw exception;
                }

                // This turns a disposal that happened during the wait into a
                // NavigationCanceledException.
                this.EnsureValidityOrThrow();                
            }
            finally
            {
                // These are cleared on success and on failure, so IsClosingSlot is false and a new
                // change can start afterwards.
                this.currentDelta = null;
                this.transactionState = TransactionState.NoTransaction;
            }
        }

        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1629:DocumentationTextMustEndWithAPeriod", Justification =
            "ReSharper documentation text 'summary'.")]
        /// <summary>
        /// Waits for single wait handle, but interrupts if the panel manager is disposed.
        /// </summary>
        private void SecureWaitOne()
        {
            // When the wait completes with true, disposal may be what released it. In that case
            // EnsureValidityOrThrow throws a cancel instead of continuing.
            if (this.syncUIEvent.SecureWaitOne())
            {
                this.EnsureValidityOrThrow();
            }
        }

        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1629:DocumentationTextMustEndWithAPeriod", Justification =
            "ReSharper documentation text 'summary'.")]
        /// <summary>
        /// Signals the wait handle, but interrupts if the panel manager is disposed.
        /// </summary>
        private void SecureSetEvent()
        {
            // A failed set is treated as teardown, for example when Dispose has already disposed
            // the event.
            if (!this.syncUIEvent.SecureSetEvent())
            {
                this.EnsureValidityOrThrow();
            }            
        }

        /// <summary>
        /// Traces the list.
        /// </summary>
        /// <param name="list">The list.</param>
        private void TraceList(PanelSlotList list)
        {
            this.tracer.Write(Category.Debug, "Display state: " + list);
        }

        /// <summary>
        /// Prepares the presentation data, if the model implements <see cref="IPresentationDataAwareViewModel"/>.
        /// </summary>
        /// <param name="delta">The delta.</param>
        private void PreparePresentationData(PanelSlotListDelta delta)
        {
            delta.Added.ForEach(item =>
                PanelContentUtil.PreparePresentationData(this, this.serviceLocator, item.Contents));
        }

        /// <summary>
        /// Recreates the presentation data and model.
        /// </summary>
        /// <param name="delta">The delta.</param>
        private void RecreateNavigationData(PanelSlotListDelta delta)
        {            
            delta.Added.Where(item => item.Contents.PresentationData == null).ForEach(this.CreatePresentationData);
        }

        /// <summary>
        /// Asks x:State type properties to extract the values for future injection.
        /// </summary>
        private void ExtractStates()
        {
            foreach (var item in this.currentList)
            {
                // Only Alive slots have states worth caching. The cached states are reused when a
                // list is loaded from history.
                if (item.Contents.LifecycleState != LifecycleState.Alive)
                {
                    continue;
                }

                var model = item.Contents.PresentationData.Model;

                if (model != null)
                {
                    item.CachedStates = ChannelHelper.ExtractState(model);
                }
            }
        }

        /// <summary>
        /// Executes the activities and handles the result.
        /// Leaves transaction state at <see cref="TransactionState.Notifying"/> because
        /// this method is executed before the transaction state transition of <see cref="UpdateCurrentList"/>.
        /// </summary>
        /// <param name="activities">The activities.</param>
        private void ExecuteActivitySyncOnUIAndHandle(IEnumerable<IActivity> activities)
        {
            var context = this.ExecuteActivitySyncOnUI(activities);
            // A null context means the completion callback skipped storing it because of disposal.
            // EnsureValidityOrThrow below then throws.
            if (context != null)
            {
                if (context.IsExecutionCanceled)
                {
                    PanelManagerUtil.ThrowNavigationCanceledException("Canceling navigation because the running activity has been canceled.");
                }
                
                if (!context.IsSuccess)
                {
                    PanelManagerUtil.ThrowNavigationException("An exception occurred while asking permission to deactivate view.", context.Error);
                }                
            }

            this.EnsureValidityOrThrow();
        }

        /// <summary>
        /// Ensures that the validity of the panel manager.
        /// </summary>
        /// <exception cref="NavigationCanceledException">Throws cancel navigation exception if panel manger is disposed.</exception>
        private void EnsureValidityOrThrow()
        {            
            if (this.pendingDisposal || this.disposed)
            {
                this.tracer.Debug("Canceling navigation because the shell is being torn down (the panel manager was disposed). This is most likely because the shell is being restarted.");
                PanelManagerUtil.ThrowNavigationCanceledException(ShellIsBeingTornDown);
            }
        }

        /// <summary>
        /// Sends the <see cref="INavigationListener.OnNavigatingFrom"/> event.
        /// Hook to start the async model. Leaves transaction state at <see cref="TransactionState.Notifying"/>,
        /// because the method is executed before the transaction state transition of <see cref="UpdateCurrentList"/>.
        /// </summary>
        /// <param name="delta">The delta.</param>
        private void SendOnNavigatingFromEvent(PanelSlotListDelta delta)
        {
            this.ExecuteActivitySyncOnUIAndHandle(from item in delta.Removed select item.Contents.NavigationData.NavigationListeners.GetOnNavigatingFromActivity());
        }

        /// <summary>
        /// Creates the presentation data.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <exception cref="NavigationException"><c>NavigationException</c>.</exception>
        private void CreatePresentationData(PanelSlot item)
        {
            // A stored CreationRequest wins. Otherwise the request is built from the slot's node
            // route. An Uninitialized slot gets the merged parameters of its successors, and any
            // other slot reuses its own parameters.
            var request = item.CreationRequest 
                ?? Request.WithParameters(
                    Request.For(RouteBuilder.ResolveRoute(item.Node)), 
                    item.Contents.LifecycleState == LifecycleState.Uninitialized ? 
                    this.GetMergedSuccessorParameters(item) : item.Contents.NavigationData.Parameters);

            var requestData = request;
            // The request is used once. A later recreation, for example after tombstoning, builds
            // a fresh request from the node.
            item.CreationRequest = null;

            var response = this.navigationService.GetResource(requestData);

            // A failed response throws before any field of the slot is changed.
            if (response.MetaData.Status != ResponseStatus.Success)
            {
                if (response.MetaData.Exception != null)
                {
                    PanelManagerUtil.ThrowNavigationException(response.MetaData.Exception.Message, response.MetaData.Exception);
                }
                else
                {
                    PanelManagerUtil.ThrowNavigationException(string.Format(CultureInfo.InvariantCulture, "An navigation error occurred: {0}", response.MetaData.Status));
                }
            }

            item.Contents.PresentationData = response.PresentationData;

            switch (item.Contents.LifecycleState)
            {
                case LifecycleState.Uninitialized:
                    item.Contents.LifecycleState = LifecycleState.Initializing;
                    // An empty proxy is used when the response has no listeners, so later
                    // OnNavigatingFrom lookups have an object to call.
                    item.Contents.NavigationData.NavigationListeners = response.Context.NavigationListeners ?? new NavigationListenerProxy();
                    break;
                case LifecycleState.Tombstoned:
                    // A tombstoned slot keeps its existing listeners. Other lifecycle states are
                    // left unchanged.
                    item.Contents.LifecycleState = LifecycleState.Reviving;
                    break;
            }
        }

        /// <summary>
        /// Cancels the activity if this instance has been disposed.
        /// </summary>
        /// <returns>
        /// A enumeration of activities.
        /// </returns>
        private IEnumerable<IActivity> CancelActivityIfDisposed()
        {
            // An empty sequence makes the composite a no-op. As an iterator, this check runs only
            // when the runner enumerates it, not when ExecuteActivitySyncOnUI builds the array.
            if (this.pendingDisposal || this.disposed)
            {
                yield return Activity.Cancel();
            }
        }

        /// <summary>
        /// Executes the activities synchronously on UI thread.
        /// </summary>
        /// <param name="activities">The activities.</param>
        /// <returns>The composite activity.</returns>
        private ActivityContext ExecuteActivitySyncOnUI(IEnumerable<IActivity> activities)
        {
            ActivityContext context = null;

            // The order is: cancel if disposed, then mark the UI phase, then run the caller's
            // activities.
            var activity = new[]
                    {
                        this.CancelActivityIfDisposed().AsCompositeActivity(), 
                        new ActionActivity(this.SwitchToUITransaction), 
                        activities.AsCompositeActivity()
                    };


            ActivityRunner.Execute(
                activity,
                a =>
                    {
                        // After disposal the context is not stored and the event is not set. The
                        // worker is released by Dispose's signal instead.
                        if (!this.pendingDisposal && !this.disposed)
                        {
                            this.SwitchToThreadTransaction();
                            context = a;
                            this.SecureSetEvent();
                        }
                    },
                this.dispatcher);

            this.SecureWaitOne();

            return context;
        }

        /// <summary>
        /// Switches to thread transaction state.
        /// <seealso cref="TransactionState"/>
        /// </summary>
        private void SwitchToThreadTransaction()
        {
            // Each UI state maps back to its thread counterpart. Any other state is left as it is.
            switch (this.transactionState)
            {
                case TransactionState.CommittingUI:
                    this.transactionState = TransactionState.Committing;
                    break;
                case TransactionState.PrepareUI:
                    this.transactionState = TransactionState.Prepare;
                    break;
                case TransactionState.NotifyingUI:
                    this.transactionState = TransactionState.Notifying;
                    break;
            }
        }

        /// <summary>
        /// Switches to UI transaction state.
        /// <seealso cref="TransactionState"/>
        /// </summary>
        private void SwitchToUITransaction()
        {            
            // This is a no-op off the UI thread, so the state only changes to a UI variant when
            // the code really is on the UI thread.
            if (!this.dispatcher.CheckAccess())
            {
                return;
            }

            switch (this.transactionState)
            {
                case TransactionState.Notifying:
                        this.transactionState = TransactionState.NotifyingUI;                  
                    break;
                case TransactionState.Prepare:
                    this.transactionState = TransactionState.PrepareUI;
                    break;
                case TransactionState.Committing:
                    this.transactionState = TransactionState.CommittingUI;
                    break;
            }
        }

        /// <summary>
        /// Journal actions.
        /// </summary>
        private enum JournalAction
        {
            /// <summary>
            /// The journal is not changed.
            /// </summary>
            None = 0,

            /// <summary>
            /// The current journal entry is overridden.
            /// </summary>
            OverrideCurrentEntry = 1,

            /// <summary>
            /// A new history point is added.
            /// </summary>
            AddHistoryPoint = 2
        }

        /// <summary>
        /// Transaction states.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1629:DocumentationTextMustEndWithAPeriod", Justification = 
            "ReSharper documentation text 'summary'.")]
        private static class TransactionState
        {
            /// <summary>
            /// Idle state.
            /// </summary>
            public const int NoTransaction = 0;

            /// <summary>
            /// State when preparing the UI.
            /// </summary>
            public const int PrepareUI = 1; 

            /// <summary>
            /// State when preparing the model.
            /// In this state navigation methods can be executed.
            /// </summary>
            public const int Prepare = 2;

            /// <summary>
            /// State when notifying UI.
            /// </summary>
            public const int NotifyingUI = 3; 

            /// <summary>
            /// State when notifying the model.
            /// </summary>
            public const int Notifying = 4;

            /// <summary>
            /// State when committing UI.
            /// </summary>
            public const int CommittingUI = 5; 

            /// <summary>
            /// State when committing.
            /// </summary>
            public const int Committing = 6;
        }

        /// <summary>
        /// Gets the current list.
        /// </summary>
        /// <value>
        /// The current list.
        /// </value>
        public PanelSlotList CurrentList
        {
            get
            {
                this.WarnIfDisposed();
                return this.currentList;
            }
        }

        /// <summary>
        /// Gets a value indicating whether current operation is not fully completed.
        /// </summary>
        /// <exception cref="AccessViolationException">
        /// Exception if the method is accessed from alien than UI thread.
        /// </exception>
        public bool IsProcessingChanges
        {
            get
            {
                this.EnsureUIThread();
                return this.IsProcessingUI;
            }
        }

        /// <summary>
        /// Gets a value indicating whether journaling is enabled or disabled.
        /// </summary>
        public bool IsJournalingEnabled { get; set; }

        /// <summary>
        /// Loads the content from history.
        /// </summary>
        /// <param name="list">The history list.</param>
        /// <param name="actionRequester">The action requester.</param>
        internal void LoadHistory(PanelSlotList list, ActionRequester actionRequester)
        {
            lock (this.syncObj)
            {
                this.UpdateCurrentList(list, true, JournalAction.None, null, actionRequester);
            }
        }

        /// <summary>
        /// Resets the panel manager.
        /// </summary>
        public void Reset()
        {
            lock (this.syncObj)
            {
                this.UpdateCurrentList(new PanelSlotList(), false, JournalAction.None, null, ActionRequester.Unknown);
            }
        }

        /// <summary>
        /// Determines whether the specified slot is going to be closed.
        /// </summary>
        /// <param name="slot">The slot to check.</param>
        /// <returns>
        ///   <c>True</c> if the specified slot is going to be closed; otherwise <c>False</c>.
        /// </returns>
        /// <exception cref="AccessViolationException">Exception if the method is accessed from alien than UI thread.</exception>
        public bool IsClosingSlot(PanelSlot slot)
        {
            this.EnsureUIThread();
            return this.IsProcessingChanges 
                && this.currentDelta != null 
                && this.currentDelta.Removed.Contains(slot);
        }

        /// <summary>
        /// Tries to get the parent of the given panel slot.
        /// </summary>
        /// <param name="slot">The slot.</param>
        /// <returns>The parent slot or <c>null</c> if it does not exist.</returns>
        public PanelSlot TryGetParentOf(PanelSlot slot)
        {
            this.WarnIfDisposed();
            Guard.ArgumentIsNotNull(slot, () => slot);

            var list = this.currentList;
            // A local copy is taken because currentList can be swapped by an update.
            var idx = list.IndexOf(slot, 0);

            // This returns null both when the slot is not found (-1) and when it is the first
            // slot.
            if (idx < 1)
            {
                return null;
            }

            return list[idx - 1];
        }

        /// <summary>
        /// Tries to get the child of the given panel slot.
        /// </summary>
        /// <param name="slot">The slot.</param>
        /// <returns>The child slot or <c>null</c> if it does not exist.</returns>
        public PanelSlot TryGetChildOf(PanelSlot slot)
        {
            this.WarnIfDisposed();
            Guard.ArgumentIsNotNull(slot, () => slot);

            var list = this.currentList;
            var idx = list.IndexOf(slot, 0);

            // This returns null both when the slot is not found and when it is the last slot.
            if (idx == -1 || idx == list.Count - 1)
            {
                return null;
            }

            return list[idx + 1];
        }

        /// <summary>
        /// Gets recursively a merged collection of the named parameter from a start slot.
        /// </summary>
        /// <param name="slot">The start slot.</param>
        /// <returns>A merged parameters collection from all successors.</returns>
        public ParameterCollection GetMergedSuccessorParameters(PanelSlot slot)
        {
            this.WarnIfDisposed();
            var parameters = new ParameterCollection();

            // This walks this.currentList from the slot's child to the end. On a duplicate name
            // and scope the nearest successor wins. For example, if the child has A and the
            // grandchild has A and B, the result holds A from the child and B from the grandchild.
            while ((slot = this.TryGetChildOf(slot)) != null)
            {
                if (slot.Contents.NavigationData != null)
                {
                    var succcessorParameters = slot.Contents.NavigationData.Parameters;

                    foreach (var succcessorParameter in succcessorParameters)
                    {
                        if (!parameters.Contains(succcessorParameter.Name, succcessorParameter.Scope))
                        {
                            parameters.Add(succcessorParameter, false);
                        }
                    }
                }
            }

            return parameters;
        }

        /// <summary>
        /// Updates the history.
        /// </summary>
        /// <param name="journal">The journal action.</param>
        private void UpdateJournal(JournalAction journal)
        {
            // JournalAction.None leaves the journal unchanged.
            switch (journal)
            {
                case JournalAction.AddHistoryPoint:
                    this.navigationService.NavigationSubservices.NavigationJournal.AddHistoryPoint(this.CreateJournalEntry());
                    break;
                case JournalAction.OverrideCurrentEntry:
                    this.navigationService.NavigationSubservices.NavigationJournal.OverrideCurrentEntry(this.CreateJournalEntry());
                    break;
            }
        }

        /// <summary>
        /// Creates a journal entry from the panel manager.
        /// </summary>
        /// <returns>A journal entry.</returns>
        public IJournalEntry CreateJournalEntry()
        {
            return PanelManagerUtil.CreateJournalEntry(this, this.currentList);
        }

        /// <summary>
        /// Ensures that the panel manager is not disposed.
        /// </summary>
        private void EnsureNotDisposed()
        {
            if (this.disposed)
            {
                PanelManagerUtil.ThrowAccessToDisposedPanelManager();
            }
        }

        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1629:DocumentationTextMustEndWithAPeriod", Justification =
            "ReSharper documentation text 'summary'.")]
        /// <summary>
        /// Warns when this instance has alreads been disposed but caller tries accessing the panel manager.
        /// </summary>
        private void WarnIfDisposed()
        {
            if (this.disposed)
            {
                this.tracer.Warning("Access to a disposed panel manager was made. ");
            }
        }

        /// <summary>
        /// Disposes the panel manager.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the panel manager.
        /// </summary>
        /// <param name="disposing">Indicates whether this was called by Dispose.</param>
        private void Dispose(bool disposing)
        {
            if (disposing && !this.disposed)
            {
                // pendingDisposal is set and the event signalled before taking syncObj. A running
                // update holds syncObj while it waits on the event, so taking the lock first would
                // block Dispose behind that wait.
                this.pendingDisposal = true;
                this.syncUIEvent.SecureSetEvent();
                this.syncUIEvent.Dispose();
                lock (this.syncObj)
                {
                    PanelManagerUtil.UnholdReferences(this.currentList);
                    this.currentList = new PanelSlotList();
                    this.disposed = true;

                    // disposed now blocks all later work, so pendingDisposal is only needed during
                    // the window above.
                    this.pendingDisposal = false;
                }
            }
        }

        #region Observable Object Implementation

        /// <summary>
        /// Notifies the observers that the whole panel has been changed.
        /// </summary>
        /// <param name="delta">The delta.</param>
        private void NotifyChanged(PanelSlotListDelta delta = null)
        {
            var list = this.currentList;
            // Visibility-only changes pass no delta, so the list is compared with itself.
            delta = delta ?? new PanelSlotListDelta(list, list);
            PanelManagerUtil.UpdateBreadcrumbTrail(this.Breadcrumbs, this.currentList);
            this.FavoriteViewModelSelector.UpdateBreadcrumbTrail(this.currentList);
            this.PanelContentChanged?.Invoke(this, new PanelContentChangedEventArgs(delta, list));        
        }

        #endregion

        #region Imperative operations

        /// <summary>
        /// Starts the show algorithm for the given target <paramref name="slot"/>.
        /// </summary>
        /// <param name="slot">The target slot to be shown.</param>
        /// <param name="callback">The callback, after the request has been executed.</param>
        /// <exception cref="AccessViolationException">May throw an exception when accessed from alien than UI thread.
        /// </exception>        
        public void BeginShowSlot(PanelSlot slot, AsyncOperationCallback callback = null)
        {
            this.WarnIfDisposed();
            Guard.ArgumentIsNotNull(slot, () => slot);
            
            this.EnsureUIThread();

            // While the UI phase of a change is running, the callback is told about reentrancy
            // instead of starting a new change.
            if (this.IsProcessingUI)
            {
                PanelManagerAsyncHelper.NotifyReentrancyError(callback);
                return;
            }

            // An inactive slot is reached through its breadcrumb action, which also receives the
            // callback.
            if (!slot.IsActive)
            {
                slot.Contents.Breadcrumb.NavigationAction(slot.Contents.Breadcrumb, callback);
                return;
            }

            // In full-screen mode, showing a collapsed slot maximizes it. Otherwise the slot is
            // left as it is.
            if (slot.Contents.SlotSettings.Visibility == PanelSlotVisibility.Collapsed && this.IsFullScreenMode)
            {
                this.Maximize(slot);        
            }

            callback?.Invoke(new AsyncOperationResult());      
        }

        /// <summary>
        /// Gets a value indicating whether full screen mode is on.
        /// </summary>
        private bool IsFullScreenMode
        {
            get
            {
                // Full-screen means exactly one active slot is expanded. For example, with 3
                // active slots of which 1 is expanded, this is true.
                return this.currentList.Count(c => c.IsActive && c.Contents.SlotSettings.Visibility == PanelSlotVisibility.Expanded) == 1;
            }
        }

        /// <summary>
        /// Ensures that this instance is accessed by the GUI thread.
        /// </summary>
        /// <exception cref="AccessViolationException">May throw an exception when accessed from alien than UI thread.
        /// </exception>   
        private void EnsureUIThread()
        {
            if (!this.dispatcher.CheckAccess())
            {
                PanelManagerUtil.ThrowInvalidCrossThreadAccess();
            }
        }

        /// <summary>
        /// Gets a value indicating whether update is running in interleaving mode.
        /// </summary>
        private bool IsProcessingUI
        {
            get
            {
                switch (this.transactionState)
                {
                    case TransactionState.CommittingUI:
                    case TransactionState.PrepareUI:
                    case TransactionState.NotifyingUI:
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Closes the given <paramref name="slot"/>. No event will be dispatched.
        /// </summary>
        /// <param name="slot">The slot to be closed.</param>
        /// <param name="doMoveUp">Indicates whether the next content will be moved up.</param>
        /// <param name="isJournaled">Specifies whether the closing is journaled.</param>
        private void InternalCloseSlot(PanelSlot slot, bool doMoveUp, bool isJournaled)
        {
            lock (this.syncObj)
            {
                // A slot that is no longer in the current list is rejected.
                int idx = this.currentList.IndexOf(slot, 0);
                if (idx < 0)
                {
                    throw new InvalidOperationException("Cannot show this slot because it is stale.");
                }

                var list = PanelSlotListCreator.CreatePanelSlotListWithClosedSlot(this.currentList, idx, doMoveUp);                
                this.UpdateCurrentList(list, false, isJournaled ? JournalAction.AddHistoryPoint : JournalAction.OverrideCurrentEntry, null, ActionRequester.Unknown);
            }
        }        
        
        /// <summary>
        /// Closes the given <paramref name="slot"/>.
        /// </summary>
        /// <param name="slot">The slot to be closed.</param>
        /// <param name="doMoveUp">Indicates whether the next content will be moved up.</param>
        /// <param name="isJournaled">Specifies whether the transition is journaled.</param>
        /// <param name="callback">The callback.</param>
        /// <exception cref="AccessViolationException">May throw an exception when accessed from alien than UI thread.
        /// </exception>        
        public void BeginCloseSlot(PanelSlot slot, bool doMoveUp, bool isJournaled, AsyncOperationCallback callback = null)
        {
            this.WarnIfDisposed();
            Guard.ArgumentIsNotNull(slot, () => slot);

            this.EnsureUIThread();

            if (this.IsProcessingUI)
            {
                PanelManagerAsyncHelper.NotifyReentrancyError(callback);
                return;
            }

            // The close runs on a worker because UpdateCurrentList blocks while the UI thread does
            // its part.
            PanelManagerAsyncHelper.RunAsync(() =>this.InternalCloseSlot(slot, doMoveUp, isJournaled), callback);
        }

        /// <summary>
        /// Collapses the specified slot.
        /// </summary>
        /// <param name="slot">The slot to collapse.</param>
        /// <exception cref="AccessViolationException">May throw an exception when accessed from alien than UI thread.
        /// </exception> 
        public void Collapse(PanelSlot slot)
        {
            this.WarnIfDisposed();
            Guard.ArgumentIsNotNull(slot, () => slot);

            this.EnsureUIThread();
            // Returning early avoids raising PanelContentChanged when nothing changes.
            if (slot.Contents.SlotSettings.Visibility == PanelSlotVisibility.Collapsed)
            {
                return;
            }

            slot.Contents.SlotSettings.Visibility = PanelSlotVisibility.Collapsed;
            this.NotifyChanged();
        }

        /// <summary>
        /// Expands the specified <paramref name="slot"/>.
        /// </summary>
        /// <param name="slot">The slot to expand.</param>
        /// <exception cref="AccessViolationException">May throw an exception when accessed from alien than UI thread.
        /// </exception> 
        public void Expand(PanelSlot slot)
        {               
            this.WarnIfDisposed();
            Guard.ArgumentIsNotNull(slot, () => slot);

            this.EnsureUIThread();
            if (slot.Contents.SlotSettings.Visibility == PanelSlotVisibility.Expanded)
            {
                return;
            }

            slot.Contents.SlotSettings.Visibility = PanelSlotVisibility.Expanded;
            this.NotifyChanged();
        }

        /// <summary>
        /// Maximizes the specified <paramref name="slot"/>.
        /// </summary>
        /// <param name="slot">The slot to maximize.</param>
        /// <exception cref="AccessViolationException">May throw an exception when accessed from alien than UI thread.
        /// </exception> 
        public void Maximize(PanelSlot slot)
        {
            this.WarnIfDisposed();
            Guard.ArgumentIsNotNull(slot, () => slot);

            this.EnsureUIThread();

            // Every active slot, including the target, is collapsed first. Inactive slots are not
            // touched.
            var children = this.currentList.Where(s => s.IsActive).ToList();
            children.ForEach(s => s.Contents.SlotSettings.Visibility = PanelSlotVisibility.Collapsed);
            slot.Contents.SlotSettings.Visibility = PanelSlotVisibility.Expanded;
            this.NotifyChanged();
        }

        /// <summary>
        /// Moves child(ren) to the coordinate of an already opened slot that is returned by the <paramref name="targetRoute"/>.
        /// </summary>
        /// <param name="targetRoute">The target route.</param>
        /// <param name="requestBuilderFunc">The request builder func.</param>
        /// <param name="callback">The callback.</param>
        /// <exception cref="ArgumentNullException">
        /// Is thrown if one of the injected arguments is NULL.
        /// </exception>
        /// <exception cref="AccessViolationException">May throw an exception
        /// when accessed from any thread which is not UI thread.
        /// </exception>
        public void BeginMoveToSlot(IRoute targetRoute, Func<PanelSlot, RequestData> requestBuilderFunc, AsyncOperationCallback callback = null)
        {
            this.WarnIfDisposed();
            Guard.ArgumentIsNotNull(targetRoute, () => targetRoute);
            Guard.ArgumentIsNotNull(requestBuilderFunc, () => requestBuilderFunc);

            this.EnsureUIThread();

            if (this.IsProcessingUI)
            {
                PanelManagerAsyncHelper.NotifyReentrancyError(callback);
                return;
            }

            // This runs on a worker for the same reason as BeginCloseSlot.
            PanelManagerAsyncHelper.RunAsync(() => this.InternalMoveToSlot(targetRoute, requestBuilderFunc), callback);
        }

        /// <summary>
        /// Moves child(ren) to the coordinate of an already opened slot that is returned by the <paramref name="targetRoute"/>.
        /// </summary>
        /// <param name="targetRoute">The target route.</param>
        /// <param name="requestBuilderFunc">The request builder func.</param>
        private void InternalMoveToSlot(IRoute targetRoute, Func<PanelSlot, RequestData> requestBuilderFunc)
        {
            lock (this.syncObj)
            {
                PanelSlot target;
                bool match;

                var list = PanelSlotListCreator.CreatePanelSlotListWithInjectedRequest(this.currentList, targetRoute, requestBuilderFunc, this.capacity, out match, out target);
                // Only a matching route adds a history point; otherwise the journal is left
                // unchanged.
                if (match)
                {
                    this.UpdateCurrentList(list, false, JournalAction.AddHistoryPoint, target, ActionRequester.Unknown);
                }
                else
                {
                    this.UpdateCurrentList(list, false, JournalAction.None, target, ActionRequester.Unknown);
                }
            }
        }

        #endregion

        #region IPanelSlotVisibilityManager Members

        /// <summary>
        /// Collapses the specified slot.
        /// </summary>
        /// <param name="slot">The slot.</param>
        void IPanelSlotVisibilityManager.Collapse(IPanelSlot slot)
        {
            // This cast throws InvalidCastException for IPanelSlot implementations that are not
            // PanelSlot.
            this.Collapse((PanelSlot)slot);
        }

        /// <summary>
        /// Expands the specified slot.
        /// </summary>
        /// <param name="slot">The slot.</param>
        void IPanelSlotVisibilityManager.Expand(IPanelSlot slot)
        {
            this.Expand((PanelSlot)slot);
        }

        #endregion
       
        #region Interceptors

        /// <summary>
        /// Takes all weak references and cleans up the orphan instances.
        /// </summary>
        private void CleanUp()
        {
            // The lock is re-entrant, so calling this while the caller already holds it is
            // allowed.
            lock (this.interceptors) 
            {
                // The loop runs backwards so that RemoveAt does not shift entries that have not
                // been visited yet.
                for (int i = this.interceptors.Count - 1; i >= 0; i--)
                {
                    if (!this.interceptors[i].IsAlive)
                    {
                        this.interceptors.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the alive instances from all weak references.
        /// </summary>
        /// <returns>Enumeration of all interceptors.</returns>
        private IEnumerable<IPanelManagerInterceptor> GetAliveInterceptors()
        {
            // This is lazy and does not take the lock. UpdateCurrentList copies the result with
            // ToList.
            return this.interceptors.Select(listener => listener.Target).Where(target => target != null);
        }

        /// <summary>
        /// Registers the interceptor.
        /// </summary>
        /// <param name="interceptor">The interceptor.</param>
        public void RegisterInterceptor(IPanelManagerInterceptor interceptor)
        {
            this.WarnIfDisposed();
            lock (this.interceptors)
            {
                this.CleanUp();
                this.interceptors.Add(new Telvimex.LabCore.WeakReference<IPanelManagerInterceptor>(interceptor));
            }
        }

        /// <summary>
        /// Unegisters the interceptor.
        /// </summary>
        /// <param name="interceptor">The interceptor.</param>
        public void UnregisterInterceptor(IPanelManagerInterceptor interceptor)
        {
            this.WarnIfDisposed();
            lock (this.interceptors)
            {
                this.CleanUp();
                // Every registration of the same interceptor is removed, not only the first.
                for (int i = this.interceptors.Count - 1; i >= 0; i--)
                {
                    var target = this.interceptors[i].Target; 
                    if (target == interceptor)
                    {
                        this.interceptors.RemoveAt(i);
                    }
                }      
            }
        }
        #endregion
    }
}
