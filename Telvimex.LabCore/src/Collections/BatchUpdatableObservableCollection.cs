/*
 * Gathers changes to an observable collection during a batch and reports them as one reset.
 * BeginUpdate and EndUpdate count nesting levels. While any level is open, both overrides swallow
 * notifications and only record that one happened. The EndUpdate that closes the outermost level
 * raises, once, the notifications an ObservableCollection raises for a reset.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Telvimex.LabCore.Collections
{
    /// <summary>
    /// An observable collection that can be changed in a batch: between <see cref="BeginUpdate"/>
    /// and <see cref="EndUpdate"/> no change is reported, and the end of the batch reports one
    /// reset.
    /// </summary>
    public class BatchUpdatableObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Nesting depth: after two BeginUpdate calls, two EndUpdate calls are needed before
        /// anything is reported.
        /// </summary>
        private int updateLevel;
        private bool changedDuringUpdate;

        public BatchUpdatableObservableCollection()
        {
        }

        public BatchUpdatableObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        public bool IsUpdating
        {
            get { return updateLevel > 0; }
        }

        public void BeginUpdate()
        {
            updateLevel++;
        }

        public void EndUpdate()
        {
            // An EndUpdate with no open batch is ignored, so the level never drops below zero.
            if (updateLevel == 0)
            {
                return;
            }
            updateLevel--;
            if (updateLevel == 0 && changedDuringUpdate)
            {
                // The flag is cleared before raising, so a handler that opens its own batch starts
                // from a clean state.
                changedDuringUpdate = false;
                base.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                base.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                base.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public void AddRange(IEnumerable<T> items)
        {
            Guard.ArgumentIsNotNull(items, "items");
            BeginUpdate();
            try
            {
                foreach (var item in items)
                {
                    Add(item);
                }
            }
            finally
            {
                // EndUpdate is in a finally block so that an exception from the source still
                // closes the batch and reports the items added so far.
                EndUpdate();
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (IsUpdating)
            {
                changedDuringUpdate = true;
                return;
            }
            base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (IsUpdating)
            {
                changedDuringUpdate = true;
                return;
            }
            base.OnPropertyChanged(e);
        }
    }
}
