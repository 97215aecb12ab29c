// Stand-in helper for the Composite UI Application Block, written for this project: the ordered
// id -> object store behind a work item's collections.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.CompositeUI
{
    internal sealed class ObjectRegistry
    {
        private readonly List<KeyValuePair<string, object>> entries = new List<KeyValuePair<string, object>>();

        public IEnumerable<KeyValuePair<string, object>> Entries
        {
            get { return entries.ToArray(); }
        }

        public IEnumerable<object> Objects
        {
            get { return entries.Select(e => e.Value).ToArray(); }
        }

        public void Add(string id, object item)
        {
            if (Contains(id))
            {
                throw new ArgumentException("An object with the ID \"" + id + "\" already exists in this work item.", "id");
            }
            entries.Add(new KeyValuePair<string, object>(id, item));
        }

        public bool Contains(string id)
        {
            return entries.Any(e => e.Key == id);
        }

        public bool ContainsObject(object item)
        {
            return entries.Any(e => ReferenceEquals(e.Value, item));
        }

        public object Get(string id)
        {
            foreach (KeyValuePair<string, object> entry in entries)
            {
                if (entry.Key == id)
                {
                    return entry.Value;
                }
            }
            return null;
        }

        public bool Remove(object item)
        {
            return entries.RemoveAll(e => ReferenceEquals(e.Value, item)) > 0;
        }

        public void Clear()
        {
            entries.Clear();
        }
    }
}
