// Stand-in for Microsoft.Practices.CompositeUI.Collections.ManagedObjectCollection (Composite UI
// Application Block), written for this project: a typed view on a work item's objects; adding
// an object builds it up in the work item, removing it tears it down.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.CompositeUI.Collections
{
    public class ManagedObjectCollection<TItem> : IEnumerable<KeyValuePair<string, TItem>>
    {
        private readonly WorkItem owner;
        private readonly ObjectRegistry registry;
        private readonly Func<object, bool> filter;
        private readonly Action<object> onAdd;
        private readonly Func<string, TItem> createMissing;

        internal ManagedObjectCollection(WorkItem owner, ObjectRegistry registry, Func<object, bool> filter,
            Action<object> onAdd = null, Func<string, TItem> createMissing = null)
        {
            this.owner = owner;
            this.registry = registry;
            this.filter = filter;
            this.onAdd = onAdd;
            this.createMissing = createMissing;
        }

        public int Count
        {
            get { return Entries.Count(); }
        }

        /// <summary>
        /// The object with this id, or null. For commands and event topics a missing name is looked
        /// up in the parent work items and otherwise created here.
        /// </summary>
        public TItem this[string id]
        {
            get
            {
                TItem item = Get(id);
                if (item != null || createMissing == null)
                {
                    return item;
                }
                if (typeof(TItem) == typeof(Commands.Command))
                {
                    for (WorkItem ancestor = owner.Parent; ancestor != null; ancestor = ancestor.Parent)
                    {
                        object found = ancestor.Commands.Get(id);
                        if (found != null)
                        {
                            return (TItem)found;
                        }
                    }
                }
                item = createMissing(id);
                Add(item, id);
                return item;
            }
        }

        private IEnumerable<KeyValuePair<string, object>> Entries
        {
            get { return registry.Entries.Where(e => e.Value is TItem && filter(e.Value)); }
        }

        public TItem Get(string id)
        {
            object item = registry.Get(id);
            return item is TItem && filter(item) ? (TItem)item : default(TItem);
        }

        public TTypeToGet Get<TTypeToGet>(string id) where TTypeToGet : TItem
        {
            object item = Get(id);
            return item is TTypeToGet ? (TTypeToGet)item : default(TTypeToGet);
        }

        public bool Contains(string id)
        {
            return Get(id) != null;
        }

        public void Add(TItem item)
        {
            Add(item, null);
        }

        public void Add(TItem item, string id)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            id = id ?? Guid.NewGuid().ToString();
            registry.Add(id, item);
            WorkItem childWorkItem = item as WorkItem;
            if (childWorkItem != null && childWorkItem.Parent == null && childWorkItem != owner)
            {
                childWorkItem.SetParent(owner);
            }
            if (onAdd != null)
            {
                onAdd(item);
            }
            try
            {
                Builder.BuildUp(childWorkItem ?? owner, item, id);
            }
            catch
            {
                registry.Remove(item);
                owner.OnRemoved(item);
                throw;
            }
        }

        public TTypeToBuild AddNew<TTypeToBuild>() where TTypeToBuild : TItem
        {
            return (TTypeToBuild)AddNew(typeof(TTypeToBuild), null);
        }

        public TTypeToBuild AddNew<TTypeToBuild>(string id) where TTypeToBuild : TItem
        {
            return (TTypeToBuild)AddNew(typeof(TTypeToBuild), id);
        }

        public TItem AddNew(Type typeToBuild)
        {
            return AddNew(typeToBuild, null);
        }

        public TItem AddNew(Type typeToBuild, string id)
        {
            if (id != null && registry.Contains(id))
            {
                throw new ArgumentException("An object with the ID \"" + id + "\" already exists in this work item.", "id");
            }
            TItem item = (TItem)Builder.Create(owner, typeToBuild);
            Add(item, id);
            return item;
        }

        public ICollection<TSearchType> FindByType<TSearchType>() where TSearchType : TItem
        {
            return Entries.Select(e => e.Value).OfType<TSearchType>().ToList();
        }

        /// <summary>Removes the object from the work item and undoes its wiring (it is not disposed).</summary>
        public void Remove(TItem item)
        {
            if (item != null && registry.Remove(item))
            {
                owner.OnRemoved(item);
                Builder.TearDown(item);
            }
        }

        public IEnumerator<KeyValuePair<string, TItem>> GetEnumerator()
        {
            return Entries.Select(e => new KeyValuePair<string, TItem>(e.Key, (TItem)e.Value)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
