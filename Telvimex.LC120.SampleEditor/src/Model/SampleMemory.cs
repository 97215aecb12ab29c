/*
 * Keeps a bounded stack of SampleViewMemento snapshots for undo or redo, with the newest at index
 * 0. Push adds at the front. Once the list holds as many entries as the constructor's capacity,
 * Push also drops the oldest entry from the end. Pop removes and returns the front entry. Changed
 * reports the new count after a Pop, a Clear, or a Push that grew the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvimex.LC120.SampleEditor.Model
{
    public class SampleMemory
    {
        #region members
        /// <summary>
        /// The list's Capacity, set once in the constructor, acts as the history limit; inserts
        /// happen only below it or after a removal, so the list never grows past it.
        /// </summary>
        private List<SampleViewMemento> memory;
        #endregion
        public SampleMemory(int capacity)
        {
            this.memory = new List<SampleViewMemento>(capacity);
        }

        #region Public properties

        public int Count { get { return memory.Count; } }
        public bool Any { get { return memory.Any(); } }
        #endregion

        #region Public methods
        public void Push(SampleViewMemento memento)
        {
            if (this.memory.Count < this.memory.Capacity)
            {
                this.memory.Insert(0, memento);
                this.RaiseChangedEvent();
            }
            else // full
            {
                // Full case: with capacity 3 holding [C, B, A], pushing D removes A and gives [D,
                // C, B], so Count stays 3.
                this.memory.RemoveAt(this.memory.Count - 1);
                this.memory.Insert(0, memento);
            }
        }

        public SampleViewMemento Pop()
        {
            SampleViewMemento result = null;
            // On an empty history this returns null and raises no event.
            if (this.memory.Any())
            {
                result = this.memory[0];
                this.memory.RemoveAt(0);
                this.RaiseChangedEvent();
            }

            return result;
        }

        public void Clear()
        {
            // Clearing a history that is already empty raises no event.
            if (this.memory.Any())
            {
                this.memory.Clear();
                this.RaiseChangedEvent();
            }
        }
        #endregion

        #region Private methods
        private void RaiseChangedEvent()
        {
            if (this.Changed != null)
            {
                this.Changed(this, new MemoryChangedEventArgs(this.Count));
            }
        }
        #endregion

        #region events
        public event EventHandler<MemoryChangedEventArgs> Changed;
        #endregion
    }

    public class MemoryChangedEventArgs : EventArgs
    {
        public MemoryChangedEventArgs(int count)
        {
            this.count = count;
        }

        private int count;
        public int Count { get { return this.count;} }
    }
}
