using System;
using System.Collections;
using System.Collections.Generic;

namespace Telvimex.DP.CalcPack.Tools.Data
{
    /// <summary>
    /// This class is used to stored the output curves to an <see cref="Algorithm"/> acting on
    /// an <see cref="InputSet"/> object. <code>Curve</code>, <code>DeviationCurve</code>,
    /// <code>ProcessedCurve</code>, and many other Curve classes are used to update the state
    /// of an <code>OutputSet</code> as the input is processed.
    /// </summary>
    public class OutputSet<T> : CurveCollection<T>, IList<ProcessedCurve>
        where T : ProcessedCurve
    {
        /// <returns>Returns the global parameters used to compute this output.</returns>
        public IEnumerable<GlobalParameters> GlobalAlgorithmParameters { get; set; }
            
        /// <summary>
        /// Creates an empty output set without global algorithm parameters.
        /// </summary>
        public OutputSet()
        {
            // Starts with an empty list rather than null, so callers can enumerate it without a
            // null check.
            GlobalAlgorithmParameters = new List<GlobalParameters>();
        }


        #region IList<ProcessedCurve> Members - implementation via base class
        ProcessedCurve IList<ProcessedCurve>.this[int index]
        {
            get { return (ProcessedCurve)this[index]; }
            // The cast throws InvalidCastException when the curve is not a T.
            set { this[index] = (T)value; }
        }

        int IList<ProcessedCurve>.IndexOf(ProcessedCurve item)
        {
            return this.IndexOf((T)item);
        }

        void IList<ProcessedCurve>.Insert(int index, ProcessedCurve item)
        {
            this.Insert(index, (T)item);
        }

        bool ICollection<ProcessedCurve>.IsReadOnly
        {
            get { return ((ICollection<T>)this).IsReadOnly; }
        }


        void ICollection<ProcessedCurve>.Add(ProcessedCurve item)
        {
            this.Add((T)item);
        }

        bool ICollection<ProcessedCurve>.Contains(ProcessedCurve item)
        {
            return this.Contains((T)item);
        }

        void ICollection<ProcessedCurve>.CopyTo(ProcessedCurve[] array, int arrayIndex)
        {
            // The temporary array has the same length as the target, so the copy fails just as it
            // would with the target array if there is not enough room from arrayIndex onward.
            var oldArray = new T[array.Length];
            this.CopyTo(oldArray, arrayIndex);
            // copy the typed array content to the given array
            for (int i = arrayIndex; i < array.Length; i++)
            {
                // Copies the whole remainder of the array, so positions after the last copied
                // curve are overwritten with null.
                array[i] = (ProcessedCurve)oldArray[i];
            }
        }
        
        bool ICollection<ProcessedCurve>.Remove(ProcessedCurve item)
        {
            return this.Remove((T)item);
        }

        IEnumerator<ProcessedCurve> IEnumerable<ProcessedCurve>.GetEnumerator()
        {
            // Works on a snapshot, so changing the collection during enumeration does not affect
            // this enumerator.
            var list = new List<ProcessedCurve>(this.Count);
            list.AddRange(this);
            return list.GetEnumerator();
        }
        #endregion
    }
}
