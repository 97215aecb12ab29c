/*
 * Event data that carries a sequence of items; the sequence is stored as passed, neither copied
 * nor checked for null.
 */
using System;
using System.Collections.Generic;

namespace Telvimex.LabCore.Collections
{
    public class CollectionEventArgs<T> : EventArgs
    {
        public CollectionEventArgs(IEnumerable<T> items)
        {
            Items = items;
        }

        public IEnumerable<T> Items { get; private set; }
    }
}
