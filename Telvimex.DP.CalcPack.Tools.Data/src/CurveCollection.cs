/*
 * Holds curves in a List<T> while keeping each curve's CurveGroups list in step, so a curve's
 * parameter lookups can fall back to the Parameters of every collection it sits in. Adding goes
 * through Add(T), which appends and then registers this collection on the curve; removing goes
 * through Remove(T), which detaches it again. The explicit IList<Curve>, ICollection<Curve> and
 * IEnumerable<Curve> members cast to T and route into the same methods, so a caller holding only
 * the Curve view keeps the links intact.
 */
namespace Telvimex.DP.CalcPack.Tools.Data
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Telvimex.DP.CalcPack.Common.Extension;
    using Telvimex.DP.CalcPack.Tools.Data.Interfaces;

    /// <summary>
    /// A collection of curves with inherited parameters from this collection.
    /// </summary>
    /// <typeparam name="T">Curve or derived class.</typeparam>
    public class CurveCollection<T> : List<T>, ICurveCollection
        where T : Curve
    {
        /// <summary>
        /// Shared fallback parameters: Curve.GetParameter checks a curve's own set first and then
        /// this set on each collection the curve belongs to.
        /// </summary>
        public ParameterSet Parameters { get; private set; }

        public CurveCollection()
        {
            this.Parameters = new ParameterSet();
        }

        public CurveCollection(IEnumerable<T> items) : this()
        {
            this.Add(items);
        }

        public CurveCollection(T item) : this()
        {
            this.Add(item);
        }

        /// <summary>
        /// Parameters are deep-copied through the ParameterSet copy constructor, but the curves
        /// themselves are shared, and each one also gains this new collection in its CurveGroups.
        /// </summary>
        public CurveCollection(CurveCollection<T> original)
        {
            this.Parameters = new ParameterSet(original.Parameters);

            foreach (var curve in original)
            {
                this.Add(curve);
            }
        }

        /// <summary>
        /// Hides List&lt;T&gt;.Add rather than overriding it, so the back-link is made only when
        /// the call is bound to this type or its interfaces; AddedToCollection ignores a group the
        /// curve already lists.
        /// </summary>
        public virtual void Add(T item)
        {
            base.Add(item);
            item.AddedToCollection(this);
        }

        public void Add(IEnumerable<T> items)
        {
            items.ForEach(this.Add);
        }

        public bool Remove(T item)
        {
            // Short-circuits: a curve not in the list is never told, and the result is also false
            // when the curve's CurveGroups did not hold this collection.
            return base.Remove(item) && item.RemovedFromCollection(this);
        }

        /// <summary>
        /// Stops at the first failure; curves removed before it stay removed.
        /// </summary>
        public bool Remove(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                if (!this.Remove(item))
                {
                    return false;
                }
            }

            return true;
        }

        #region interface IList<Curve>

        Curve IList<Curve>.this[int index]
        {
            get
            {
                return this[index];
            }

            set
            {
                var previous = this[index];
                this[index] = (T)value;
                previous.RemovedFromCollection(this);
                value.AddedToCollection(this);
            }
        }

        int IList<Curve>.IndexOf(Curve item)
        {
            return this.IndexOf((T)item);
        }

        /// <summary>
        /// List&lt;T&gt;.Insert does not register the collection, so the link is added here.
        /// </summary>
        void IList<Curve>.Insert(int index, Curve item)
        {
            this.Insert(index, (T)item);
            item.AddedToCollection(this);
        }

        #endregion

        #region interface ICollection<Curve>

        bool ICollection<Curve>.IsReadOnly
        {
            get
            { 
                return ((ICollection<T>)this).IsReadOnly; 
            }
        }

        void ICollection<Curve>.Add(Curve item)
        {
            this.Add((T)item);
        }

        bool ICollection<Curve>.Contains(Curve item)
        {
            return this.Contains((T)item);
        }

        /// <summary>
        /// Copies the elements of the derived class to the curve array.
        /// </summary>
        /// <param name="array">the array to copy to</param>
        /// <param name="arrayIndex">the array index to start the copy at.</param>
        void ICollection<Curve>.CopyTo(Curve[] array, int arrayIndex)
        {
            // Example: array length 5, arrayIndex 2, three curves: the curves land in
            // options[2..4] and are then copied to array[2..4].
            var options = new T[array.Length];
            this.CopyTo(options, arrayIndex);

            for (var index = arrayIndex; index < array.Length; index++)
            {
                array[index] = options[index];
            }
        }

        bool ICollection<Curve>.Remove(Curve item)
        {
            return this.Remove((T)item);
        }

        #endregion

        #region interface IEnumerable

        IEnumerator<Curve> IEnumerable<Curve>.GetEnumerator()
        {
            return new CurveGroupEnumerator<T>(this);
        }

        public object Clone()
        {
            return new CurveCollection<T>(this);
        }

        #endregion

        /// <summary>
        /// The Enumerator for the CurveGroup.
        /// </summary>
        public sealed class CurveGroupEnumerator<TE> : IEnumerator<Curve>
            where TE : Curve
        {
            #region Fields

            /// <summary>
            /// Must stay a non-readonly field: List&lt;TE&gt;.Enumerator is a struct, and MoveNext
            /// has to advance this stored copy.
            /// </summary>
            private List<TE>.Enumerator parentEnumerator;

            #endregion

            #region Constructors

            internal CurveGroupEnumerator(CurveCollection<TE> parent)
            {
                this.parentEnumerator = parent.GetEnumerator();
            }

            #endregion

            #region interface IDisposable

            void IDisposable.Dispose()
            {
                this.parentEnumerator.Dispose();
            }

            #endregion

            #region interface IEnumerator<Curve>

            Curve IEnumerator<Curve>.Current
            {
                get
                {
                    return this.parentEnumerator.Current;
                }
            }

            #endregion

            #region interface IEnumerator

            object IEnumerator.Current
            {
                get
                {
                    return this.parentEnumerator.Current;
                }
            }

            bool IEnumerator.MoveNext()
            {
                return this.parentEnumerator.MoveNext();
            }

            void IEnumerator.Reset()
            {
                throw new InvalidOperationException("Reset not implemented.");
            }

            #endregion
        }
    }
}
