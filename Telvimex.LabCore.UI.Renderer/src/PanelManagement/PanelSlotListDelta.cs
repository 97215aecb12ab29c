namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
    using Telvimex.LabCore.Collections;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// Represents the difference or <i>delta</i> between two <see cref="PanelSlotList"/> instances.
    /// </summary>
    public class PanelSlotListDelta : IPanelSlotListDelta
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="PanelSlotListDelta"/> class.
        /// </summary>
        public PanelSlotListDelta()
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="PanelSlotListDelta"/> class,
        /// calculating the changes between <paramref name="oldList"/> and <paramref name="newList"/>.
        /// </summary>
        /// <param name="oldList">The old panel slot list.</param>
        /// <param name="newList">The new panel slot list.</param>
        public PanelSlotListDelta(PanelSlotList oldList, PanelSlotList newList)
        {
            Guard.ArgumentIsNotNull(oldList, () => oldList);
            Guard.ArgumentIsNotNull(newList, () => newList);

            // Get the active items only for comparison. Inactive items should not affect 
            // how the delta is calculated.
            List<PanelSlot> activeOldList = oldList.Where(item => item.IsActive).ToList();
            // The index-0 checks below assume both active lists are non-empty whenever Added or
            // Removed is non-empty. An empty active list on one side is a Replace before them.
            List<PanelSlot> activeNewList = newList.Where(item => item.IsActive).ToList();

            // Content equality comes from this comparer, not from instance identity.
            PanelSlotContentComparer comparer = new PanelSlotContentComparer();

            // Added and Removed use the content comparer, so a slot whose content matches an old
            // slot counts as unchanged even when it is a different instance. Except and Intersect
            // also drop duplicates under that comparer.
            this.Added = activeNewList.Except(activeOldList, comparer).ToCollection();
            this.Removed = activeOldList.Except(activeNewList, comparer).ToCollection();
            this.Remaining = activeOldList.Intersect(activeNewList, comparer).ToCollection();

            // This test and the next use the full lists, inactive slots included, while Added and
            // Removed use only the active ones. So an inactive slot shared by both lists still
            // keeps the result away from a full replace here, unless one side has no active slots.
            if (!oldList.Intersect(newList, comparer).Any() || activeOldList.Count == 0 || activeNewList.Count == 0)
            {
                // If there are no items in common between the two lists (e.g. both replaced with 
                // something new), just update the whole lot.
                this.Operation = PanelSlotListDeltaOperation.Replace;
            }
            else if (oldList.Count == newList.Count && oldList.Intersect(newList, comparer).Count() == oldList.Count - 1)
            {
                // If the lists have the same length and differ in exactly one item, 
                // update the whole lot.
                this.Operation = PanelSlotListDeltaOperation.Replace;
            }
            else if (this.Added.Count == 0 && this.Removed.Count == 0)
            {
                // Reordering the same active slots still gives None, since Except ignores order.
                this.Operation = PanelSlotListDeltaOperation.None;
            }
            else if (activeNewList[0].RouteIndex == activeOldList[0].RouteIndex)
            {
                // We're still at the same position in the master detail tree.
                this.Operation = activeNewList.Count < activeOldList.Count ?
                    PanelSlotListDeltaOperation.Pop : PanelSlotListDeltaOperation.Push;
            }
            else
            {
                // We've moved up or down into another subtree of the master/detail hierarchy.
                this.Operation = activeNewList[0].RouteIndex < activeOldList[0].RouteIndex ?
                    PanelSlotListDeltaOperation.Pop : PanelSlotListDeltaOperation.Push;
            }
        }

        /// <summary>
        /// Gets the items in this list that were added.
        /// </summary>
        public Collection<PanelSlot> Added
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the items in this list that were removed.
        /// </summary>
        public Collection<PanelSlot> Removed
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the panel slots in this list that remain after the change.
        /// </summary>
        public Collection<PanelSlot> Remaining
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the operation that this represents.
        /// </summary>
        public PanelSlotListDeltaOperation Operation
        {
            get;
            private set;
        }

        #region IPanelSlotListDelta

        /// <summary>
        /// Gets the items (as <see cref="IPanelSlot"/>) added.
        /// </summary>
        IEnumerable<IPanelSlot> IPanelSlotListDelta.Added
        {
            get { return this.Added; }
        }

        /// <summary>
        /// Gets the items (as <see cref="IPanelSlot"/>) removed.
        /// </summary>
        IEnumerable<IPanelSlot> IPanelSlotListDelta.Removed
        {
            get { return this.Removed; }
        }

        /// <summary>
        /// Gets the items (as <see cref="IPanelSlot"/>) remaining.
        /// </summary>
        IEnumerable<IPanelSlot> IPanelSlotListDelta.Remaining
        {
            get { return this.Remaining; }
        }

        #endregion
    }
}
