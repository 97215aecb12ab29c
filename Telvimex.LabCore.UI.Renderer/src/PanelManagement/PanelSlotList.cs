/*
 * Holds the slots of a panel chain in order from the root outwards and offers the operations the
 * list builders use: truncating from an index, appending, cloning and counting active slots.
 * ToString draws the chain for the debugger, with runs of active slots bracketed and a lifecycle
 * marker on each segment.
 */
namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    using Telvimex.LabCore.UI.Navigation.Routing;

    [DebuggerDisplay("{ToString()}")]
    public class PanelSlotList : IEnumerable<PanelSlot>
    {
        private readonly List<PanelSlot> slots = new List<PanelSlot>();

        public void Insert(int index, PanelSlot slot)
        {
            // Insert also truncates: everything after the inserted slot is removed, so inserting x
            // at 1 into a > b > c > d leaves a > x.
            this.slots.Insert(index, slot);

            if (index < int.MaxValue)
            {
                this.RemoveItemAndDescendants(index + 1);
            }
        }

        public void Append(PanelSlot slot)
        {
            this.slots.Add(slot);
        }

        public void RemoveItemAndDescendants(int index)
        {
            // Removes from index to the end; an index equal to Count removes nothing.
            this.slots.RemoveRange(index, this.slots.Count - index);
        }

        public PanelSlot this[int index]
        {
            get { return this.slots[index]; }
        }

        public int Count
        {
            get { return this.slots.Count; }
        }

        public IEnumerator<PanelSlot> GetEnumerator()
        {
            return this.slots.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public int ActiveCount
        {
            get { return this.slots.Count(item => item.IsActive); }
        }

        public PanelSlotList Clone()
        {
            var list = new PanelSlotList();
            foreach (var slot in this.slots)
            {
                // Each slot is copied so callers can change Node and IsActive on the clone without
                // touching this list, while the contents objects stay shared.
                list.slots.Add(slot.CreateCopy());
            }

            return list;
        }

        public override string ToString()
        {
            var s = new List<string>();

            // Tracks whether a " [ " has been written without its closing " ] ", so each run of
            // adjacent active slots gets exactly one pair of brackets.
            var isActiveSegmentOpen = false;
            for (var i = 0; i < this.Count; i++)
            {
                var item = this[i];
                var nextItem = i + 1 < this.Count ? this[i + 1] : null;

                var prefix = string.Empty;
                var suffix = string.Empty;
                if (item.IsActive && !isActiveSegmentOpen)
                {
                    prefix = " [ ";
                    isActiveSegmentOpen = true;
                }

                if (nextItem == null || !nextItem.IsActive)
                {
                    if (isActiveSegmentOpen)
                    {
                        suffix = " ] ";
                        isActiveSegmentOpen = false;
                    }
                }

                // Markers are † for tombstoned, ⚠ for dismissed and parentheses for uninitialized;
                // an inactive, uninitialized a followed by active b and c renders roughly as "(a)
                // > [ b > c ]".
                switch (item.Contents.LifecycleState)
                {
                    case LifecycleState.Tombstoned:
                        suffix = "†" + suffix;
                        break;
                    case LifecycleState.Dismissed:
                        suffix = "⚠" + suffix;
                        break;
                    case LifecycleState.Uninitialized:
                        prefix += "(";
                        suffix = ")" + suffix;
                        break;
                }

                s.Add(prefix + item.Node.Segment + suffix);
            }
            
            return string.Join(" > ", s);
        }
    }
}
