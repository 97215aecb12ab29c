// Stand-in for Microsoft.Practices.CompositeUI.Utility (Composite UI Application Block), written
// for this project: DataEventArgs<T> and a read-only view of a dictionary.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.Utility
{
    public class DataEventArgs<TData> : EventArgs
    {
        public DataEventArgs(TData data)
        {
            Data = data;
        }

        public TData Data { get; private set; }
    }

    /// <summary>A live, read-only view of another dictionary.</summary>
    public class ReadOnlyDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private readonly IDictionary<TKey, TValue> inner;

        public ReadOnlyDictionary(IDictionary<TKey, TValue> innerDictionary)
        {
            if (innerDictionary == null)
            {
                throw new ArgumentNullException("innerDictionary");
            }
            inner = innerDictionary;
        }

        public TValue this[TKey key]
        {
            get { return inner[key]; }
            set { throw ReadOnly(); }
        }

        public ICollection<TKey> Keys
        {
            get { return new List<TKey>(inner.Keys).AsReadOnly(); }
        }

        public ICollection<TValue> Values
        {
            get { return new List<TValue>(inner.Values).AsReadOnly(); }
        }

        public int Count
        {
            get { return inner.Count; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool ContainsKey(TKey key)
        {
            return inner.ContainsKey(key);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return inner.TryGetValue(key, out value);
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return inner.Contains(item);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            inner.CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return inner.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(TKey key, TValue value)
        {
            throw ReadOnly();
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            throw ReadOnly();
        }

        public bool Remove(TKey key)
        {
            throw ReadOnly();
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            throw ReadOnly();
        }

        public void Clear()
        {
            throw ReadOnly();
        }

        private static NotSupportedException ReadOnly()
        {
            return new NotSupportedException("The dictionary is read-only.");
        }
    }
}
