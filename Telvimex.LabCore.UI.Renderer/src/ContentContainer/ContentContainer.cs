/*
 * Holds an ordered chain of drill-down items, each meant to be a child of the one before it.
 * GetDifference compares two containers and produces remove deltas followed by append deltas.
 * Apply replays a delta list in order, changing Items step by step. Equality compares items
 * position by position, and the hash combines the items with XOR.
 */
using System.Collections.Generic;
using System.Linq;
using Telvimex.LabCore.Collections;
namespace Telvimex.LabCore.UI.Renderer.ContentContainer
{
    public class ContentContainer<T>
    {
        private List<IContentContainerItem<T>> items = new List<IContentContainerItem<T>>();

        public IList<IContentContainerItem<T>> Items
        {
            get { return items; }
        }

        public void Apply(ContentContainerDeltaCollection<T> deltas)
        {
            Guard.ArgumentIsNotNull(deltas, () => deltas);

            foreach(var delta in deltas)
            {
                // Delta types not listed here are skipped silently.
                switch(delta.DeltaType)
                {
                    case DeltaType.Append:
                        PerformAppend(delta.Item);
                        break;
                    case DeltaType.Replace:
                        PerformReplace(delta.Item);
                        break;
                    case DeltaType.Remove:
                        PerformRemove(delta.Item);
                        break;
                }
            }
        }

        /// <summary>
        /// Replace drops the whole chain and starts a new one from the given item, so no parent
        /// check is needed.
        /// </summary>
        private void PerformReplace(IContentContainerItem<T> containerItem)
        {
            items.Clear();
            items.Add(containerItem);
        }

        /// <summary>
        /// Items are matched by reference. The matched item and every item after it are removed,
        /// which cuts the chain at that point. The index is stepped back after each removal so that
        /// the shifted next item is still visited.
        /// </summary>
        private void PerformRemove(IContentContainerItem<T> containerItem)
        {
            var startedRemove = false;

            for(var i = 0; i < items.Count; i++)
            {
                if(items[i] == containerItem)
                {
                    startedRemove = true;
                }

                if(startedRemove)
                {
                    items.RemoveAt(i);
                    i--;
                }
            }

            if(!startedRemove)
            {
                throw new System.InvalidOperationException("Could not remove item.");
            }
        }

        private void PerformAppend(IContentContainerItem<T> containerItem)
        {
            // The chain's current root being a child of the new item means the user moved up one
            // level, so the new item becomes the new root at the front.
            if(items.Count > 0 && items[0].IsChildOf(containerItem.Value))
            {
                items.Insert(0, containerItem);
                return;
            }

            // Items are removed from the end until one is found whose value is the new item's
            // parent. For route items [A, A/B, A/B/C], appending A/B/D removes A/B/C, matches A/B
            // and gives [A, A/B, A/B/D]. If no parent is found, the list is empty when the
            // exception is thrown.
            for(var i = items.Count - 1; i >= 0; i--)
            {
                var current = items[i];

                if(containerItem.IsChildOf(current.Value))
                {
                    items.Add(containerItem);
                    return;
                }

                items.RemoveAt(i);
            }

            throw new System.InvalidOperationException("Cannot resolve drill down.");
        }

        public ContentContainerDeltaCollection<T> GetDifference(ContentContainer<T> target)
        {
            Guard.ArgumentIsNotNull(target, () => target);

            var deltas = new ContentContainerDeltaCollection<T>();
            // Except relies on the items' Equals and GetHashCode, and it also drops duplicates.
            var removeDeltas = Items
                .Except(target.Items)
                .Select(item => new ContentContainerDelta<T>() { Item = item, DeltaType = DeltaType.Remove })
                .ToList();

            var appendDeltas = target.Items
                .Except(Items)
                .Select(item => new ContentContainerDelta<T>() { Item = item, DeltaType = DeltaType.Append })
                .ToList();

            // If every current item would be removed, the first append becomes a Replace. For [A,
            // A/B] against [X], both items are removed, and X is marked Replace. This also applies
            // when the current container is empty.
            if(appendDeltas.Count > 0 && removeDeltas.Count == Items.Count)
            {
                appendDeltas[0].DeltaType = DeltaType.Replace;
            }

            deltas.AddRange(removeDeltas);
            deltas.AddRange(appendDeltas);

            return deltas;
        }

        public override bool Equals(object obj)
        {
            var val = obj as ContentContainer<T>;

            if(val != null)
            {
                if(val.Items.Count != Items.Count)
                {
                    return false;
                }

                for(var i = 0; i < Items.Count; i++)
                {
                    if(!val.Items[i].Equals(Items[i]))
                    {
                        return false;
                    }
                }

                return true;
            }

            // Objects that are not containers fall back to reference equality.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // XOR ignores order, which fits the order-sensitive Equals: equal containers hold the
            // same items and so get the same hash. An empty container hashes to 0.
            return items.Aggregate(0, (current, item) => current ^ item.GetHashCode());
        }
    }

    public class ContentContainerDelta<T>
    {
        public DeltaType DeltaType { get; set; }
        public IContentContainerItem<T> Item { get; set; }
    }

    public class ContentContainerDeltaCollection<T> : System.Collections.ObjectModel.Collection<ContentContainerDelta<T>>
    {
    }
}
