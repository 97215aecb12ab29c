/*
 * Static helpers the panel manager uses during a panel transition: throwing its navigation,
 * cancellation and disposal exceptions, and applying a PanelSlotListDelta (slots added, removed
 * and remaining) to slot contents. The delta helpers wire presentation data, inject parameters and
 * cached states, move new contents to Alive, link auto channels between neighbouring slots, set
 * slot visibility and raise navigation listener events. Removed uncached contents are tombstoned.
 * Journal entries and HoldReferences share one static reference counter, so contents are dismissed
 * when their last holder releases them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI.ActionRequesters;
using Telvimex.LabCore.UI.Controls.ActionRequesters;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Journaling;
using Telvimex.LabCore.UI.Navigation.Messaging;
using Telvimex.LabCore.UI.Navigation.Routing;
using GenericDictionary = System.Collections.Generic.Dictionary<string, object>;

namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
    internal static class PanelManagerUtil
    {
        #region TombstoneException Handling

        private const string ShellIsBeingTornDown = "The navigation was canceled because the shell is being torn down. ";

        public static void ThrowCancelNavigationDisposedPanelManager()
        {
            // Logs at debug level before throwing, so a teardown cancellation leaves a trace even
            // if a caller swallows the exception.
            Tracer.Create(typeof (PanelManagerUtil)).Debug("Canceling navigation because the shell is being torn down (the panel manager was disposed). This is most likely because the shell is being restarted.");
            throw new NavigationCanceledException(ShellIsBeingTornDown);
        }

        public static void ThrowAccessToDisposedPanelManager()
        {
            throw new ObjectDisposedException(typeof (PanelManager).ToString(), "An attempt was made to access a disposed panel manager. ");
        }

        public static void ThrowNavigationException(ResponseData metaData)
        {
            Guard.ArgumentIsNotNull(metaData, () => metaData);
            // The response's own exception is wrapped when present, keeping its message and inner
            // exception; only when none is set does the message fall back to the response status.
            if (metaData.Exception != null)
            {
                throw new NavigationException(metaData.Exception.Message, metaData.Exception);
            }
            throw new NavigationException(string.Format(CultureInfo.InvariantCulture, "An navigation error occurred: {0}", metaData.Status));
        }

        /// <summary>
        /// Maps a deactivation activity's outcome to exceptions: cancellation is checked first, so
        /// a canceled run is never reported as a failure; any other unsuccessful run becomes a
        /// NavigationException wrapping context.Error, and success returns normally.
        /// </summary>
        public static void HandleActivityExceptions(ActivityContext context)
        {
            Guard.ArgumentIsNotNull(context, () => context);
            if (context.IsExecutionCanceled)
            {
                throw new NavigationCanceledException();
            }
            if (!context.IsSuccess)
            {
                throw new NavigationException("An exception occurred while asking permission to deactivate view.", context.Error);
            }
        }

        #endregion

        #region Exception Throwing Methods

        /// <exception cref="MethodAccessException">The current thread is not the WPF thread (Application.Current.Dispatcher).</exception>
        public static void ThrowInvalidCrossThreadAccess()
        {
            throw new MethodAccessException("This call is only allowed from the UI thread.");
        }

        public static void ThrowNavigationException([Localizable(false)] string message, Exception inner)
        {
            throw new NavigationException(message, inner);
        }

        /// <exception cref="NavigationCanceledException">Always thrown.</exception>
        public static void ThrowNavigationCanceledException([Localizable(false)] string message)
        {
            throw new NavigationCanceledException(message);
        }

        /// <exception cref="NavigationException">Always thrown.</exception>
        public static void ThrowNavigationException([Localizable(false)] string message)
        {
            throw new NavigationException(message);
        }

        #endregion

        #region Utility Methods

        /// <returns><see langword="true"/>, if the transition was successful; otherwise, <see langword="false"/>.</returns>
        public static bool TryManagedStateTransition(ref int state, int fromState, int toState)
        {
            // Atomic compare-and-swap: state becomes toState only if it currently equals
            // fromState. Example: with state 1, a call with (1, 2) stores 2 and returns true; a
            // second identical call finds 2, leaves it and returns false, so only one caller wins
            // a given transition.
            return Interlocked.CompareExchange(ref state, toState, fromState) == fromState;
        }

        /// <summary>
        /// Counts the holders of each PanelSlotContents (journal entries and HoldReferences calls).
        /// Callers treat true from Remove as the last reference being gone and then dismiss the
        /// contents. Being static, the counts are shared across every panel manager instance.
        /// </summary>
        private static ObjectReferenceCounter<PanelSlotContents> referenceCounter = new ObjectReferenceCounter<PanelSlotContents>();

        /// <summary>
        /// Builds an ordered list of slots and then links auto channels between each adjacent pair.
        /// When slots remain, the boundary slot leads the list: the last remaining slot for
        /// Drilldown and Replace, the first for MoveUp, where the added slots are reversed.
        /// Example: Drilldown with remaining [A,B] and added [C,D] gives [B,C,D] and the pairs B-C
        /// and C-D.
        /// </summary>
        public static void UpdateAutoChannels(PanelSlotList currentList, PanelSlotListDelta delta)
        {
            var affectedSlots = new List<PanelSlot>();

            if (delta.Remaining.Count > 0)
            {
                switch (delta.Operation)
                {
                    case PanelSlotListDeltaOperation.Drilldown:
                    case PanelSlotListDeltaOperation.Replace:
                        affectedSlots.Add(delta.Remaining.Last());
                        affectedSlots.AddRange(delta.Added);
                        break;
                    case PanelSlotListDeltaOperation.MoveUp:
                        affectedSlots.Add(delta.Remaining.First());
                        affectedSlots.AddRange(delta.Added.Reverse());
                        break;
                }
            }
            else if (delta.Added.Count > 0)
            {
                // With nothing remaining, a removed slot joins the list only when IsLeftOf holds.
                // For Drilldown it must be one level above the first added slot; for MoveUp, the
                // last added slot must be one level above it. Replace links only the added slots
                // among themselves.
                switch (delta.Operation)
                {
                    case PanelSlotListDeltaOperation.Drilldown:
                        if (delta.Removed.Any() && IsLeftOf(delta.Removed.Last(), delta.Added.First()))
                        {
                            affectedSlots.Add(delta.Removed.Last());
                        }
                        affectedSlots.AddRange(delta.Added);
                        break;
                    case PanelSlotListDeltaOperation.MoveUp:
                        if (delta.Removed.Any() && IsLeftOf(delta.Added.Last(), delta.Removed.First()))
                        {
                            affectedSlots.Add(delta.Removed.First());
                        }
                        affectedSlots.AddRange(delta.Added.Reverse());
                        break;
                    case PanelSlotListDeltaOperation.Replace:
                        affectedSlots.AddRange(delta.Added);
                        break;
                }
            }

            // A pair is linked only when its right slot is initializing or reviving, or alive but
            // not found in currentList by PanelSlotContentComparer, so slots already in the list
            // are not re-linked. With fewer than two affected slots the loop body never runs.
            var emptySettingsComparer = new PanelSlotContentComparer();
            for (int i = 0; i < affectedSlots.Count - 1; ++i)
            {
                PanelSlot left = affectedSlots[i];
                PanelSlot right = affectedSlots[i + 1];

                if (right.Contents.LifecycleState == LifecycleState.Initializing ||
                    right.Contents.LifecycleState == LifecycleState.Reviving ||
                    (right.Contents.LifecycleState == LifecycleState.Alive && !currentList.Contains(right, emptySettingsComparer)))
                {
                    //make sure we don't pass null to UpdateAutoChannels below.
                    if (left.Contents.PresentationData.Model != null && right.Contents.PresentationData.Model != null)
                    {
                        ChannelHelper.UpdateAutoChannels(left.Contents.PresentationData.Model, right.Contents.PresentationData.Model);
                    }
                }
            }
        }

        /// <summary>
        /// Only depths are compared, counting ancestors including self: the result is true when
        /// slot1's node is exactly one level shallower, for example depths 2 and 3. Whether one
        /// node is the other's ancestor is not checked.
        /// </summary>
        private static bool IsLeftOf(PanelSlot slot1, PanelSlot slot2)
        {
            return slot1.Node.GetAncestorsOrSelf().Count() == slot2.Node.GetAncestorsOrSelf().Count() - 1;
        }

        /// <summary>
        /// Set the owner of the model (or view model) of each slot when a new panel is added.
        /// </summary>
        /// <param name="delta">The difference between current PanelSlotList and new proposed PanelSlotList</param>
        public static void WirePresentationData(PanelSlotListDelta delta)
        {
            delta.Added.ForEach(item => PanelContentUtil.WirePresentationData(item.Contents));
        }

        public static void UpdateLifecycleStates(PanelSlotListDelta delta)
        {
            // Only contents that were initializing or reviving become Alive; InjectParameters
            // filters on the same states, so it has to run before this.
            delta.Added.Where(item => item.Contents.LifecycleState == LifecycleState.Initializing || item.Contents.LifecycleState == LifecycleState.Reviving).
                ForEach(item => item.Contents.LifecycleState = LifecycleState.Alive);
        }

        /// <summary>
        /// Removed slots with cached presentation data keep it untouched. Uncached ones have their
        /// parameters updated from the model, are copied into a TombstonedItem, and then lose their
        /// presentation data and are marked Tombstoned. The returned list is the only remaining
        /// holder of that presentation data.
        /// </summary>
        public static IEnumerable<TombstonedItem> TombstoneUncachedSlots(PanelSlotListDelta delta)
        {
            Guard.ArgumentIsNotNull(delta, () => delta);
            var tombstonedItems = new List<TombstonedItem>();

            foreach (var item in delta.Removed)
            {
                if (!item.Contents.PresentationData.IsCached)
                {
                    var parameters = item.Contents.NavigationData.Parameters;
                    var pdata = item.Contents.PresentationData;
                    // UpdateParameters needs the model, so this call must come before
                    // PresentationData is set to null two lines below.
                    pdata.Invoke<object>(model => ChannelHelper.UpdateParameters(model, parameters));
                    tombstonedItems.Add(new TombstonedItem(pdata, item.Contents.NavigationData));
                    item.Contents.PresentationData = null;
                    item.Contents.LifecycleState = LifecycleState.Tombstoned;
                }
            }

            return tombstonedItems;
        }

        public static void UnregisterNavigationListener(IEnumerable<TombstonedItem> tombstonedItems)
        {
            Guard.ArgumentIsNotNull(tombstonedItems, () => tombstonedItems);

            // For each tombstoned item, the lambda given to Invoke<INavigationListener> removes
            // that listener from the item's kept NavigationListeners.
            tombstonedItems.ForEach(item => item.PresentationData.Invoke<INavigationListener>(nl => item.NavigationData.NavigationListeners.Remove(nl)));
        }

        public static void DisposePresentationData(IEnumerable<IPresentationData> presentationData)
        {
            Guard.ArgumentIsNotNull(presentationData, () => presentationData);

            presentationData.ForEach(PresentationLifetimeContext.RequestDisposal);
        }

        /// <summary>
        /// Sets visibility on the new list's active slots in passes: a repair when slots were
        /// added, each slot's ScreenMode parameter, then either expanding targetSlot or
        /// un-collapsing a fully collapsed screen. Later passes override earlier ones, so Maximized
        /// beats the repair and targetSlot beats both.
        /// </summary>
        public static void ApplyInitialSlotSettings(PanelSlotList oldList, PanelSlotList newList, PanelSlotListDelta delta, PanelSlot targetSlot)
        {
            var oldActiveList = oldList.Where(item => item.IsActive).ToList();

            var newActiveList = newList.Where(item => item.IsActive).ToList();

            int expandedCount = oldActiveList.Count(item => item.Contents.SlotSettings.Visibility == PanelSlotVisibility.Expanded);
            int collapsedCount = oldActiveList.Count(item => item.Contents.SlotSettings.Visibility == PanelSlotVisibility.Collapsed);


            // This repair code is making sure that all slots (beside 2 tabs) are collapsed, if the first slot was added.
            if (expandedCount == 1 && collapsedCount > 0 && newActiveList.Count >= 2)
            {
                if (delta.Added.Count > 0) // NOTE: Loading from journal needs no repair code, since the PanelSlotList is complete
                {
                    newActiveList.ForEach(item => item.Contents.SlotSettings.Visibility = PanelSlotVisibility.Collapsed);
                    newActiveList.Last().Contents.SlotSettings.Visibility = PanelSlotVisibility.Expanded;
                }
            }

            foreach (var item in newActiveList)
            {
                var contents = item.Contents;
                var screenMode = contents.NavigationData.Parameters.WellKnown().ScreenMode;
                
                // Slots whose screen mode is neither Collapsed nor Maximized keep the visibility
                // set so far.
                switch (screenMode)
                {
                    case ScreenMode.Collapsed:
                        {
                            contents.SlotSettings.Visibility = PanelSlotVisibility.Collapsed;
                            break;
                        }
                    case ScreenMode.Maximized:
                        {
                            Maximize(newActiveList, item);
                            break;
                        }
                }
                //Remove the wellknown parameter ScreenMode which is not to be transmitted to a channel.
                contents.NavigationData.Parameters.Remove("WellKnown_ScreenMode");
            }

            // Returning here skips the blank-screen check, since the target slot is now expanded
            // anyway.
            if (targetSlot != null)
            {
                targetSlot.Contents.SlotSettings.Visibility = PanelSlotVisibility.Expanded;
                return;
            }

            ResetScreenIfBlankScreen(newActiveList);
        }

        private static void ResetScreenIfBlankScreen(List<PanelSlot> newActiveList)
        {
            // Checking, if maximized exists (only possible, if a maximized slot exists)
            bool completeCollapse = newActiveList.Count(item => item.Contents.SlotSettings.Visibility == PanelSlotVisibility.Expanded) == 0 &&
                                    newActiveList.Count(item => item.Contents.SlotSettings.Visibility == PanelSlotVisibility.Collapsed) > 0;

            if (completeCollapse)
            {
                newActiveList.ForEach(item => item.Contents.SlotSettings.Visibility = PanelSlotVisibility.Expanded);
            }
        }

        /// <summary>
        /// Maximizes the slot.
        /// </summary>
        /// <param name="activeSlots">The collection of slots to be iterated, in order to disable the other slots.</param>
        /// <param name="slot">The slot to be maximized.</param>
        private static void Maximize(IEnumerable<PanelSlot> activeSlots, PanelSlot slot)
        {
            // Collapsing every slot, including the target, before expanding it leaves it the only
            // expanded slot among activeSlots.
            activeSlots.ForEach(s => s.Contents.SlotSettings.Visibility = PanelSlotVisibility.Collapsed);

            slot.Contents.SlotSettings.Visibility = PanelSlotVisibility.Expanded;
        }

        public static void SendOnNavigatingToEvent(PanelSlotListDelta delta)
        {
            delta.Added.ForEach(item => item.Contents.NavigationData.NavigationListeners.OnNavigatingTo());
        }

        public static void InjectParameters(PanelSlotListDelta delta)
        {
            // firstTime is true for Initializing and false for Reviving contents, which lets
            // ChannelHelper treat a fresh model differently from a revived one.
            var newItems = delta.Added.Where(item => item.Contents.LifecycleState == LifecycleState.Initializing || item.Contents.LifecycleState == LifecycleState.Reviving);

            foreach (var item in newItems)
            {
                var parameters = item.Contents.NavigationData.Parameters;
                bool firstTime = item.Contents.LifecycleState == LifecycleState.Initializing;
                item.Contents.PresentationData.Invoke<object>(i => ChannelHelper.InjectParameters(i, parameters, firstTime));
            }
        }

        public static void InjectStates(PanelSlotList list)
        {
            // Runs over the whole list, not just the delta; slots without a model or without
            // cached states are skipped.
            var panelsToProcess = list.Where(s => s.Contents.LifecycleState == LifecycleState.Alive || s.Contents.LifecycleState == LifecycleState.Reviving);

            foreach (var item in panelsToProcess)
            {
                var model = item.Contents.PresentationData.Model;
                if (model != null && item.CachedStates != null)
                {
                    ChannelHelper.InjectState(item.CachedStates, model);
                }
            }
        }

        public static void SendPostNavigationEvents(PanelSlotListDelta delta)
        {
            // Removed slots hear OnNavigatedFrom before added slots hear OnNavigatedTo.
            delta.Removed.ForEach(item => item.Contents.NavigationData.NavigationListeners.OnNavigatedFrom());
            delta.Added.ForEach(item => item.Contents.NavigationData.NavigationListeners.OnNavigatedTo());
        }

        /// <summary>
        /// Sets the first two slots to passive, if the list holds at least 2 items.
        /// </summary>
        /// <param name="list">The list.</param>
        public static void EnforceHomeAndTabConvention(PanelSlotList list)
        {
            if (list.Count >= 2)
            {
                list[0].IsActive = false;
                list[1].IsActive = false;
            }
        }

  
        public static void SendSurroundingChanged(PanelSlotList list)
        {
            // Passive slots, such as the first two after EnforceHomeAndTabConvention, receive no
            // OnSurroundingChanged.
            foreach (PanelSlot item in list.Where(s => s.IsActive))
            {
                item.Contents.NavigationData.NavigationListeners.OnSurroundingChanged();
            }
        }

        public static IJournalEntry CreateJournalEntry(PanelManager panelManager, PanelSlotList state)
        {
            // One reference is taken per slot now and released when the entry is disposed; until
            // then the contents survive even after they leave the live list.
            state.Where(item => item.Contents != null).ForEach(item => referenceCounter.Add(item.Contents));

            Func<JournalDirection, IJournalExecutionResult> func = direction =>
                                                                        {
                                                                            try
                                                                            {
                                                                                ActionRequester actionRequester;
                                                                                // The journal direction selects the requester passed
                                                                                // to LoadHistory: back and forward get hotspot
                                                                                // requesters, and any other direction gets
                                                                                // ActionRequester.Unknown.
                                                                                switch (direction)
                                                                                {
                                                                                    case JournalDirection.Backward:
                                                                                        {
                                                                                            actionRequester = new HotspotActionRequester("NavigationBack");
                                                                                            break;
                                                                                        }
                                                                                    case JournalDirection.Forward:
                                                                                        {
                                                                                            actionRequester = new HotspotActionRequester("NavigationForward");
                                                                                            break;
                                                                                        }
                                                                                    default:
                                                                                        {
                                                                                            actionRequester = ActionRequester.Unknown;
                                                                                            break;
                                                                                        }
                                                                                }
                                                                                panelManager.LoadHistory(state, actionRequester);
                                                                            }
                                                                            catch (NavigationCanceledException ex)
                                                                            {
                                                                                return new JournalExecutionResult(JournalExecutionStatus.Canceled) { CausingException = ex };
                                                                            }
                                                                            catch (Exception ex)
                                                                            {
                                                                                return new JournalExecutionResult(JournalExecutionStatus.Fail) { CausingException = ex };
                                                                            }
                                                                            return new JournalExecutionResult(JournalExecutionStatus.Success);
                                                                        };
            var journalEntry = new DisposableDelegateJournalEntry(func,
                                                   disposing =>
                                                   {
                                                       // Only an explicit dispose releases the references.
                                                       // Remove runs inside the filter, so each slot's
                                                       // reference is dropped as ForEach enumerates it, and
                                                       // only slots where Remove returns true are
                                                       // dismissed.
                                                       if (disposing)
                                                       {
                                                           state.Where(item => item.Contents != null && referenceCounter.Remove(item.Contents)).ForEach(Dismiss);
                                                       }
                                                   }) { DebuggerSummary = state.ToString() };
            return journalEntry;
        }

        /// <summary>
        /// Contents whose presentation data is already null, such as tombstoned ones, are only
        /// marked Dismissed. Otherwise the listener is unregistered and disposal is requested
        /// before the reference is cleared.
        /// </summary>
        private static void Dismiss(PanelSlot item)
        {
            Guard.ArgumentIsNotNull(item, () => item);

            if (item.Contents.PresentationData != null)
            {
                item.Contents.PresentationData.Invoke<INavigationListener>(nl => item.Contents.NavigationData.NavigationListeners.Remove(nl));

                PresentationLifetimeContext.RequestDisposal(item.Contents.PresentationData);
                item.Contents.PresentationData = null;
            }
            item.Contents.LifecycleState = LifecycleState.Dismissed;
        }

        public static void HoldReferences(IEnumerable<PanelSlot> items)
        {
            Guard.ArgumentIsNotNull(items, () => items);

            // Each call adds one reference per non-null slot and should be balanced by
            // UnholdReferences on the same slots.
            items.Where(s => s != null).ForEach(item => referenceCounter.Add(item.Contents));
        }

        public static void UnholdReferences(IEnumerable<PanelSlot> items)
        {
            Guard.ArgumentIsNotNull(items, () => items);

            items.Where(s => s != null).ForEach(item =>
            {
                if (referenceCounter.Remove(item.Contents))
                {
                    //if there are no more refs to this contents, dismiss it.
                    Dismiss(item);
                }
            });
        }

        public static void UpdateBreadcrumbTrail(IBreadcrumbManager breadcrumbs, PanelSlotList currentList)
        {
            // Only managers that also implement IInternalBreadcrumbManager are updated; any other
            // manager, or null, is ignored without error.
            var i = breadcrumbs as IInternalBreadcrumbManager;
            if (i != null)
            {
                i.UpdateBreadcrumbTrail(currentList);
            }
        }
        #endregion
    }
}
