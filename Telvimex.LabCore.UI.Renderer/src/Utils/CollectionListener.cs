/*
 * Raises one ContentChanged event whenever an observable collection adds, removes, replaces or
 * resets items, or when any item raises PropertyChanged. Subscriptions to the collection and its
 * items exist only while ContentChanged has a handler: the first handler attaches them and
 * removing the last one detaches them. observedItems mirrors the items currently hooked, so a
 * Reset that reports no old items can still unhook them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Telvimex.LabCore.Collections;

namespace Telvimex.LabCore.UI.Renderer.Utils
{
    internal class CollectionListener<T> where T : INotifyPropertyChanged
    {
        /// <summary>
        /// Items whose PropertyChanged is currently hooked by this listener.
        /// </summary>
        private readonly List<T> observedItems;
        private readonly System.Collections.ObjectModel.ObservableCollection<T> items;
        private EventHandler contentChanged;

        public CollectionListener(System.Collections.ObjectModel.ObservableCollection<T> items)
        {
            Guard.ArgumentIsNotNull(items, () => items);
            this.items = items;
            this.observedItems = new List<T>(items);
        }

        public event EventHandler ContentChanged
        {
            add
            {
                // On the first subscriber, observedItems is resynchronized, because the collection
                // may have changed while nobody was listening.
                if (this.contentChanged == null)
                {
                    items.CollectionChanged += this.ItemsCollectionChanged;
                    observedItems.Clear();
                    observedItems.AddRange(items);
                    items.ForEach(s => s.PropertyChanged += this.PropertyChanged);
                }
                this.contentChanged += value;
            }

            remove
            {
                this.contentChanged -= value;
                // When the last handler is removed, the items currently in the collection are
                // unhooked.
                if (this.contentChanged == null)
                {
                    items.CollectionChanged -= this.ItemsCollectionChanged;
                    items.ForEach(s => s.PropertyChanged -= this.PropertyChanged);
                }
            }
        }

        private void ItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                e.OldItems.OfType<T>()
                    .ForEach(s =>
                    {
                        s.PropertyChanged -= this.PropertyChanged;
                        observedItems.Remove(s);
                    });
            }

            // Clear raises Reset without OldItems, so every remembered item is unhooked and
            // forgotten.
            if (e.OldItems == null && e.Action == NotifyCollectionChangedAction.Reset) // when a collection gets cleared, there are no OldItems.
            {
                observedItems.ForEach(s => s.PropertyChanged -= this.PropertyChanged);
                observedItems.Clear();
            }

            if (e.NewItems != null)
            {
                e.NewItems.OfType<T>()
                    .ForEach(s =>
                    {
                        s.PropertyChanged += this.PropertyChanged;
                        observedItems.Add(s);
                    });
            }

            // A Reset without NewItems rehooks whatever the collection now holds; after Clear this
            // is nothing.
            if ( e.NewItems == null && e.Action == NotifyCollectionChangedAction.Reset)
            {
                observedItems.AddRange( items );
                observedItems.ForEach(s => s.PropertyChanged += this.PropertyChanged);
            }

            // The event is raised for every collection change, including Move.
            this.OnContentChanged();
        }

        private void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnContentChanged();
        }

        private void OnContentChanged()
        {
            // The local copy keeps the null check and the invocation on the same delegate.
            var contentChanged = this.contentChanged;
            if (contentChanged != null)
            {
                contentChanged(this, EventArgs.Empty);
            }
        }
    }
}
