/*
 * Keeps panel-slot editing in step with panel navigation and the navigation journal. Before the
 * panel list changes, it checks the slots that are leaving: it discards them silently when nothing
 * changed, or asks the user to save, discard or cancel the change. After the list changes, it
 * moves EditingChanged handlers to the new slots, rebuilds its list of edit-aware objects and
 * tells each one the editing state of every slot. When a slot starts editing, a journal save point
 * is recorded, and when it stops, journal history is reverted to that point. Batch save and
 * discard suppress per-event state updates so that one update runs when the outermost batch ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI.ActionRequesters;
using Telvimex.LabCore.UI.Controls.Controls;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Journaling;
using Telvimex.LabCore.UI.Renderer.PanelManagement;

namespace Telvimex.LabCore.UI.Renderer.PanelConduction
{
    /// <summary>
    /// This class conducts a redrawing of the page and calls appropriate methods
    /// on it's children depending on what state the conductor is in.
    /// </summary>
    public sealed class PanelConductor : IEditingSubservice, IPanelConductor, IPanelManagerInterceptor, IDisposable
    {
        private readonly IPanelManager panelManager;
        private readonly IEditingService editingService;
        private readonly INavigationJournal journal;
        /// <summary>
        /// Static and weakly keyed, so every conductor instance shares the lookups. An entry goes
        /// away once its presentation data is collected, and null results are cached as well.
        /// </summary>
        private readonly static ConditionalWeakTable<IPresentationData, IEditAware> CachedEditable = new ConditionalWeakTable<IPresentationData, IEditAware>();
        /// <summary>
        /// Each pair weakly links a slot's contents to the journal save point made when that slot
        /// began editing. HandleEditingChanged keeps at most one entry per contents.
        /// </summary>
        private readonly List<Pair<WeakReference<PanelSlotContents>, JournalSavePoint>> savePoints;
        private readonly ITracer tracer;

        /// <summary>
        /// Initializes a new instance of the <see cref="PanelConductor"/> class.
        /// </summary>
        /// <param name="panelManager">The page cache to use for redrawing.</param>
        /// <param name="service">The <see cref="IEditingService"/>-instance where this <see cref="PanelConductor"/>-instance is to be registered</param>
        /// <param name="journal">Journal that has to be kept aware of editing activities.</param>
        /// <exception cref="ArgumentException">One of the arguments is <see langword="null"/>.</exception>
        public PanelConductor(IPanelManager panelManager, IEditingService service, INavigationJournal journal)
        {
            Guard.ArgumentIsNotNull(panelManager, () => panelManager);
            Guard.ArgumentIsNotNull(service, () => service);
            Guard.ArgumentIsNotNull(journal, () => journal);
            this.panelManager = panelManager;
            this.editingService = service;
            this.journal = journal;
            this.savePoints = new List<Pair<WeakReference<PanelSlotContents>, JournalSavePoint>>();

            // Starts empty, so PanelSlots, the change queries and state updates see no slots until
            // the first OnChanged.
            EditAwarePanelSlots = new List<IEditAware>();
            // Both registrations hold a reference to this instance until Dispose unregisters it.
            editingService.RegisterEditingSubservice(this);
            this.panelManager.RegisterInterceptor(this);

            tracer = Tracer.Create(GetType());
        }

        /// <inheritdoc />
        public void SaveAsync(IEnumerable<IEditable> items, AsyncOperationCallback callback)
        {
            // The callback receives only the error of the finished activity. Any result is
            // dropped.
            ActivityRunner.Execute(SaveActivity(items), s => callback(new AsyncOperationResult(s.Error)));
        }

        /// <inheritdoc />
        public IActivity SaveActivity(IEnumerable<IEditable> items)
        {
            // Only items editing at the time the batch enumerates them are saved, because the
            // Where filter is lazy.
            return BatchSaveAndUpdateStateActivity(items.Where(s => s.IsEditing));
        }

        /// <inheritdoc />
        public void DiscardAsync(IEnumerable<IEditable> items, AsyncOperationCallback callback)
        {
            ActivityRunner.Execute(DiscardActivity(items), s => callback(new AsyncOperationResult(s.Error)));
        }

        /// <inheritdoc />
        public IActivity DiscardActivity(IEnumerable<IEditable> items)
        {
            return BatchDiscardAndUpdateStateActivity(items.Where(s => s.IsEditing));
        }

        /// <inheritdoc />
        public void EnsureNotEditingAsync(IEnumerable<IEditable> items, ActionRequester requester, AsyncQueryCallback<bool> callback)
        {
            ActivityRunner.Execute(EnsureNotEditingActivity(items, requester), s => callback(new AsyncQueryResult<bool>(s.Result, s.Error)));
        }
        
        /// <inheritdoc />
        public IActivity<bool> EnsureNotEditingActivity(IEnumerable<IEditable> items, ActionRequester requester)
        {
            // When nothing is editing, the result is true at once, with no prompt and no discard.
            if (!items.Any(s => s.IsEditing))
            {
                return new FuncActivity<bool>(() => true);
            }
            else
            {
                return EnsureNotEditingActivityInternal(items, requester).AsCompositeActivity<bool>();
            }
        }

        /// <summary>
        /// The iterator reads messageBox.Result after yielding it. This relies on the composite
        /// running each yielded activity before it resumes the iterator. The last Activity.Result
        /// yielded carries the bool outcome.
        /// </summary>
        private IEnumerable<IActivity> EnsureNotEditingActivityInternal(IEnumerable<IEditable> items, ActionRequester requester)
        {
            // Items that are editing but have no changes are discarded without asking the user.
            if (!items.Any(s => s.IsEditing && s.HasChanges))
            {
                yield return BatchDiscardAndUpdateStateActivity(items.Where(s => s.IsEditing));
                yield return Activity.Result(true);
                yield break;
            }

            IActivity<TelvimexMessageBoxReturnValue> messageBox = editingService.DefaultSaveDiscardCancelCalloutActivity(requester);
            yield return messageBox;

            // No discards and returns true, Yes saves and returns true, and Cancel returns false
            // with every edit left in place. Any other answer throws.
            switch (messageBox.Result)
            {
                case TelvimexMessageBoxReturnValue.No:
                    yield return BatchDiscardAndUpdateStateActivity(items.Where(s => s.IsEditing));
                    yield return Activity.Result(true);
                    break;
                case TelvimexMessageBoxReturnValue.Cancel:
                    yield return Activity.Result(false);
                    break;
                case TelvimexMessageBoxReturnValue.Yes:
                    yield return BatchSaveAndUpdateStateActivity(items.Where(s => s.IsEditing));
                    yield return Activity.Result(true);
                    break;
                default:
                    throw new InvalidOperationException("Unknown user response.");
            }
        }

        #region State implementation
        /// <summary>
        /// Gets a collection of <see cref="PanelSlot"/>.
        /// </summary>
        public IEnumerable<IEditable> PanelSlots
        {
            get
            {
                // The cast yields null for entries that are null or only IEditAware, so positions
                // stay aligned with the slot list. EditablePanelSlots drops those nulls.
                return EditAwarePanelSlots.Select(s => s as IEditable);
            }
        }

        /// <summary>
        /// OnChanged sets this to a lazy projection over a slot list, so it is re-evaluated on each
        /// enumeration. The ExtractEditAware cache keeps that cheap.
        /// </summary>
        private IEnumerable<IEditAware> EditAwarePanelSlots { get; set; }

        internal IEnumerable<IEditable> EditablePanelSlots
        {
            get
            {
                return PanelSlots.Where(item => item != null);
            }
        }

        /// <summary>
        /// Returns the index of the panel slot in the current list that holds the given EditAware component, or -1.
        /// </summary>
        /// <param name="editAwareSlot">Component to look for.</param>
        public int IndexOf(IEditAware editAwareSlot)
        {
            Guard.ArgumentIsNotNull(editAwareSlot, () => editAwareSlot);

            // The index is a position in panelManager.CurrentList. A slot matches by reference on
            // its model, content value or any peer, not on an aggregate built by ExtractEditAware.
            // The first match wins.
            var list = panelManager.CurrentList.Select(i => i.Contents.PresentationData).ToList();
            for (int i = 0; i < list.Count; i++)
            {
                IPresentationData presentationData = list[i];
                if (presentationData == null)
                {
                    continue;
                }

                bool equals = object.ReferenceEquals(presentationData.Model, editAwareSlot) ||
                        object.ReferenceEquals(presentationData.Content.Value, editAwareSlot) ||
                        presentationData.Peers.Any(peer => object.ReferenceEquals(peer, editAwareSlot));
                if (!equals)
                {
                    continue;
                }

                return i;
            }

            return -1;
        }
        #endregion

        #region IPanelManagerInterceptor

        IActivity IPanelManagerInterceptor.OnChangingActivity(PanelSlotList currentList, PanelSlotList newList, PanelSlotListDelta delta, ActionRequester actionRequester)
        {
            Guard.ArgumentIsNotNull(currentList, () => currentList);
            Guard.ArgumentIsNotNull(newList, () => newList);
            Guard.ArgumentIsNotNull(delta, () => delta);
            Guard.ArgumentIsNotNull(actionRequester, () => actionRequester);

            // Only the current and new lists and the requester are passed on. The delta is checked
            // but not used.
            return InternalOnChangingActivity(currentList, newList, actionRequester).AsCompositeActivity();
        }

        void IPanelManagerInterceptor.OnChanged(PanelSlotList oldList, PanelSlotList currentList, PanelSlotListDelta delta)
        {
            Guard.ArgumentIsNotNull(oldList, () => oldList);
            Guard.ArgumentIsNotNull(currentList, () => currentList);
            Guard.ArgumentIsNotNull(delta, () => delta);

            // Slots count as added when they are in currentList but not oldList under
            // PanelSlotContentComparer. The query is lazy and runs only at the
            // HandleEditingChanged step.
            var comparer = new PanelSlotContentComparer();
            var addedPageSlotSummaries = currentList.Except(oldList, comparer)
                .Select(item => ExtractEditAware(item.Contents.PresentationData) as IEditable)
                .Where(item => item != null);

            // Handlers are removed from the old list before they are added to the current list. A
            // slot present in both therefore ends with one subscription, not two.
            oldList.Select(item => ExtractEditAware(item.Contents.PresentationData) as IEditable)
                .Where(item => item != null).ForEach(item => item.EditingChanged -= (EditingChangedListener));

            currentList.Select(item => ExtractEditAware(item.Contents.PresentationData) as IEditable)
                .Where(item => item != null).ForEach(item => item.EditingChanged += (EditingChangedListener));

            // Newly shown slots that are already editing raised no event here, so they get their
            // journal save point now.
            addedPageSlotSummaries.Where(item => item.IsEditing).ForEach(HandleEditingChanged);

            // Assigned before UpdateSates so the notifications describe the new list.
            EditAwarePanelSlots = currentList.Select(item => ExtractEditAware(item.Contents.PresentationData));
            UpdateSates();
        }

        /// <inheritdoc />
        public void OnNavigationCompleted(PanelSlotList oldList, PanelSlotList currentList, PanelSlotListDelta delta)
        {
        }

        /// <inheritdoc />
        public void OnPreparePresentationData(PanelSlotList currentList, PanelSlotList newList, PanelSlotListDelta delta)
        {
            Guard.ArgumentIsNotNull(currentList, () => currentList);
            Guard.ArgumentIsNotNull(newList, () => newList);
            Guard.ArgumentIsNotNull(delta, () => delta);

            // Null presentation data is skipped. For the rest, Invoke<IConductorAware> sets
            // Conductor to this instance so those parts can reach this conductor.
            foreach (var presentationData in newList.Select(item => item.Contents.PresentationData).Where(item => item != null))
            {
                presentationData.Invoke<IConductorAware>(s => s.Conductor = this);
            }
        }
        #endregion

        /// <summary>
        /// Removes all dead references from the savepoint registry.
        /// </summary>
        private void CleanupRegistry()
        {
            // Walks backwards so RemoveAt does not shift entries not yet visited.
            for (int i = savePoints.Count - 1; i >= 0; i--)
            {
                if (!savePoints[i].First.IsAlive)
                {
                    savePoints.RemoveAt(i);
                }
            }
        }

        #region edit handling
        private void EditingChangedListener(object sender, EventArgs e)
        {
            // A sender that is not IEditable fails the guard. A null sender throws at GetType.
            Guard.ArgumentTypeIsAssignable(typeof(IEditable), sender.GetType(), "sender");
            IEditable editable = (IEditable)sender;

            // Save-point handling runs even while a batch suppresses events. Only the state
            // broadcast is deferred to EndSuppressListening.
            HandleEditingChanged(editable);

            if (!IsEventSuppressed)
            {
                UpdateSates();
            }
        }

        /// <summary>
        /// Yields at most one contents entry: the first slot whose edit-aware object (the aggregate
        /// of several included), model, content value or peers contain the sender.
        /// </summary>
        private IEnumerable<PanelSlotContents> ContentsByUserObject(object sender)
        {
            // Each slot is checked in a fixed order: the extracted edit-aware object, which may be
            // an aggregate, then the model, the content value and the peers. All comparisons are
            // by reference.
            foreach(PanelSlot panelSlot in panelManager.CurrentList)
            {
                PanelSlotContents contents = panelSlot.Contents;
                if (contents.PresentationData == null)
                {
                    continue;
                }

                if (object.ReferenceEquals(ExtractEditAware(contents.PresentationData), sender))
                {
                    yield return contents;
                    yield break;
                }

                if (contents.PresentationData.Model == sender)
                {
                    yield return contents;
                    yield break;
                }

                if (contents.PresentationData.Content.Value == sender)
                {
                    yield return contents;
                    yield break;
                }

                if (contents.PresentationData.Peers.Contains(sender))
                {
                    yield return contents;
                    yield break;
                }
            }
        }

        private void HandleEditingChanged(IEditable editable)
        {
            // this weak reference is for automatically cleanup savepoints that have not been
            // canceled in the expected fashion
            PanelSlotContents contents = ContentsByUserObject(editable).Single();

            CleanupRegistry();
            // SingleOrDefault would throw on two entries for the same contents. The add branch
            // below only adds when none exists, which keeps this from happening.
            var savePoint = savePoints.SingleOrDefault(item => item.First.Target == contents);

            // There are four cases. With no entry and editing started, a save point is created.
            // With an entry and editing stopped, the entry is removed and the journal is reverted
            // to it. A repeated start or stop, or a stop with no entry, does nothing. For example,
            // a slot that raises true, true, false gets one save point and one revert.
            bool editingBeginning = editable.IsEditing;
            if (savePoint == null && editingBeginning)
            {
                savePoints.Add(new Pair<WeakReference<PanelSlotContents>, JournalSavePoint>(
                    new WeakReference<PanelSlotContents>(contents), journal.CreateSavePoint()));
                return;
            }

            if (savePoint != null && !editingBeginning)
            {
                savePoints.Remove(savePoint);
                journal.RevertHistoryBeforeSavePoint(savePoint.Second);
            }
        }
        #endregion

        private IEnumerable<IActivity> InternalOnChangingActivity(PanelSlotList currentList, PanelSlotList newList, ActionRequester actionRequester)
        {
            // Only slots leaving the list are checked, compared with PanelSlotContentComparer.
            // They are reversed so the last slots are prompted and handled first.
            IEnumerable<IEditable> editablesToCheck = currentList.Except(newList, new PanelSlotContentComparer())
                .Select(item => ExtractEditAware(item.Contents.PresentationData) as IEditable)
                .Where(item => item != null)
                .Reverse();

            var ensureNotEditingResult = EnsureNotEditingActivity(editablesToCheck, actionRequester);
            yield return ensureNotEditingResult;

            // When the user chose Cancel, the step ends with Activity.Cancel instead of finishing
            // normally.
            if (!ensureNotEditingResult.Result)
            {
                yield return Activity.Cancel();
            }
        }

        /// <summary>
        /// Ensure that the Panelconductor is not editing.
        /// </summary>
        public IActivity<bool> EnsureNotEditingActivity(ActionRequester requester)
        {
            // Covers every editable slot, last one first, using the same prompt-or-discard rules
            // as the panel change.
            return this.EnsureNotEditingActivity(EditablePanelSlots.Reverse(), requester);
        }

        #region IEditingSubservice implementation
        /// <inheritdoc />
        public bool HasAnyChanges
        {
            // Counts only slots that are editing and have changes. IsAnyEditing below also counts
            // unchanged editing slots.
            get { return EditablePanelSlots.Any(item => item.IsEditing && item.HasChanges); }
        }

        /// <inheritdoc />
        public bool IsAnyEditing
        {
            get { return EditablePanelSlots.Any(item => item.IsEditing); }
        }

        /// <inheritdoc />
        public IEnumerable<string> ChangeDescriptions
        {
            // Slots with changes that are not editing contribute no descriptions.
            get { return EditablePanelSlots.Where(c => c.HasChanges && c.IsEditing).SelectMany(c => c.ChangeDescriptions); }
        }

        /// <inheritdoc />
        public IActivity SaveAllActivity()
        {
            // Saves editing slots from last to first. The sequence stays lazy until the batch
            // runs.
            return BatchSaveAndUpdateStateActivity(EditablePanelSlots.Where(item => item.IsEditing).Reverse());
        }

        /// <inheritdoc />
        public IActivity DiscardAllActivity()
        {
            return BatchDiscardAndUpdateStateActivity(EditablePanelSlots.Where(item => item.IsEditing).Reverse());
        }
        #endregion

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
        }

        #region Other

#pragma warning disable 414
        private bool disposed;
#pragma warning restore 414

        /// <summary>
        /// Unregistration happens at most once. With disposing false nothing is done, and this
        /// class has no finalizer that would pass false.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!disposed)
                {
                    editingService.UnregisterEditingSubservice(this);
                    panelManager.UnregisterInterceptor(this);
                }

                disposed = true;
            }
        }

        private IActivity BatchDiscardAndUpdateStateActivity(IEnumerable<IEditable> editingEditables)
        {
            // The same lazy sequence is enumerated twice: once to run each item's discard
            // activities, and again afterwards by the trace, which then sees only items still
            // editing.
            return ForEachSupressed(editingEditables, (item) => item.OnDiscardActivities().AsCompositeActivity(), () => TraceStillEditing(editingEditables)).AsCompositeActivity();
        }

        private IActivity BatchSaveAndUpdateStateActivity(IEnumerable<IEditable> editingEditables)
        {
            return ForEachSupressed(editingEditables, (item) => item.OnSaveActivities().AsCompositeActivity(), () => TraceStillEditing(editingEditables)).AsCompositeActivity();
        }

        /// <summary>
        /// Runs after the batch, so any item still IsEditing means its save or discard did not end
        /// editing. The result is only logged.
        /// </summary>
        private void TraceStillEditing(IEnumerable<IEditable> editingEditables)
        {
            if (editingEditables.Any(item => item.IsEditing))
            {
                tracer.Warning("One or more views did not revert IsEditing to false after a Save or Discard.");
            }
        }
        #endregion

        #region event suppression

#pragma warning disable 414
        /// <summary>
        /// Counts nested batches. Each BeginSuppressListening needs a matching
        /// EndSuppressListening.
        /// </summary>
        private long suppressionCount; // non-zero means events are being suppressed
#pragma warning restore 414

        private void BeginSuppressListening()
        {
            Interlocked.Increment(ref suppressionCount);
        }

        private void EndSuppressListening()
        {
            // Only the end of the outermost batch, when the count returns to zero, triggers one
            // state update.
            if (Interlocked.Decrement(ref suppressionCount) == 0)
            {
                UpdateSates();
            }
        }

        private bool IsEventSuppressed
        {
            get { return suppressionCount > 0; }
        }
        #endregion

        /// <summary>
        /// The states are computed lazily and re-evaluated by each recipient. Recipients are
        /// notified from last to first with their own index. For example, a list of an editing
        /// IEditable, a null and an IEditAware that is not IEditable gives Editing, None, None.
        /// Index 2 is notified first, then index 0, and index 1 is skipped.
        /// </summary>
        private void UpdateSates()
        {
            var edtitialbes = EditAwarePanelSlots.ToList();
            var summaryStates = edtitialbes.Select(item => item as IEditable).Select(item => item == null ? EditingState.None : (item.IsEditing ? EditingState.Editing : EditingState.NotEditing));

            for (int i = edtitialbes.Count - 1; i >= 0; i--)
            {
                IEditAware item = edtitialbes[i];
                if (item != null)
                {
                    item.OnEditingChanged(i, summaryStates);
                }
            }
        }

        private IEnumerable<IActivity> ForEachSupressed<T>(IEnumerable<T> items, Func<T, IActivity> activity, Action completedAction)
        {
            // As an iterator, this increments the count only when enumeration starts, not at the
            // call. The finally ends suppression on completion, on an exception or when the
            // enumerator is disposed.
            BeginSuppressListening();
            try
            {
                foreach (T item in items)
                {
                    yield return activity(item);
                }
            }
            finally
            {
                EndSuppressListening();
            }

            // Runs only after every item was yielded and suppression has ended. A failure or an
            // early stop skips the trace.
            if (completedAction != null)
                completedAction();
        }

        /// <summary>
        /// No edit-aware candidate gives null and exactly one gives that object. Two or more give
        /// an aggregate, which is an AggregatedEditable when any candidate is IEditable and an
        /// AggregatedEditAware otherwise. For example, an editable model plus an edit-aware peer
        /// gives AggregatedEditable.
        /// </summary>
        internal static IEditAware ExtractEditAware(IPresentationData presentationData)
        {
            if (presentationData == null)
            {
                return null;
            }

            IEditAware cached;
            if (CachedEditable.TryGetValue(presentationData, out cached))
            {
                return cached;
            }

            // Candidates are gathered in a fixed order: content value, model, then peers. The
            // aggregate receives them in that order.
            var candidates = new List<object>(16);
            candidates.Add(presentationData.Content.Value);
            candidates.Add(presentationData.Model);
            candidates.AddRange(presentationData.Peers);
            IEditAware[] editAwares = candidates.OfType<IEditAware>().ToArray();

            IEditAware result;
            if (editAwares.Length >= 2)
            {
                if (candidates.OfType<IEditable>().Any())
                {
                    result = new AggregatedEditable(editAwares);
                }
                else
                {
                    result = new AggregatedEditAware(editAwares);
                }
            }
            else
            {
                result = editAwares.FirstOrDefault();
            }

            // Later calls for the same presentation data instance return this object, null
            // included, without looking at its parts again.
            CachedEditable.Add(presentationData, result);
            return result;
        }
    }
}
