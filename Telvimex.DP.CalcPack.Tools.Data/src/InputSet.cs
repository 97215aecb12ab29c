/*
 * Keeps the original curves read from one input, adding a lookup by each curve's own Index and an
 * IList<OriginalCurve> view whose explicit members cast to T and forward to the list. Adds and
 * removes through that view reach CurveCollection<T>.Add and Remove, so curve group links follow;
 * the indexer setter and Insert here call List<T> directly and leave CurveGroups as they were.
 */
namespace Telvimex.DP.CalcPack.Tools.Data
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using Telvimex.DP.CalcPack.Tools.Data.Interfaces;

	/// <summary>
	/// A collection of original curves.
	/// </summary>
	public class InputSet<T> : CurveCollection< T >, IInputSet
		where T : OriginalCurve
	{
		public IEnumerable<GlobalParameters> GlobalAlgorithmParameters { get; private set; }

        public InputSet() 
		{
			// Starts as an empty list; the property exposes it only as IEnumerable.
			this.GlobalAlgorithmParameters = new List<GlobalParameters>();
		}

		/// <summary>
		/// Returns a specific curve based on its index.
		/// </summary>
		/// <param name="index">Integer array index for the curve.</param>
		/// <returns>curve with provided index.</returns>
		public OriginalCurve GetCurve(long index)
		{
			// Linear scan in list order matching the curve's Index property, not its position;
			// curves whose Index is null are skipped, the first match wins, and null comes back
			// when none matches. Example: curves with Index 7, null, 3 and a request for 3 return
			// the third curve.
			foreach (T c in this)
			{
                if (c.Index != null && c.Index.Value == index)
					return c;
			}
			return null;
		}

		#region interface IList<OriginalCurve>

		OriginalCurve IList<OriginalCurve>.this[int index]
		{
			get
			{
				return this[index];
			}

			set
			{
				// Goes through List<T>'s indexer, so neither the replaced nor the new curve gets
				// its CurveGroups updated.
				this[index] = (T)value;
			}
		}

		int IList<OriginalCurve>.IndexOf(OriginalCurve item)
		{
			return this.IndexOf((T)item);
		}

		void IList<OriginalCurve>.Insert(int index, OriginalCurve item)
		{
			this.Insert(index, (T)item);
		}

		#endregion

		#region interface ICollection<OriginalCurve>

		bool ICollection<OriginalCurve>.IsReadOnly
		{
			get
			{ 
                return ((ICollection<T>)this).IsReadOnly;
            }
		}

		void ICollection<OriginalCurve>.Add(OriginalCurve item)
        {
			this.Add((T)item);
		}

		bool ICollection<OriginalCurve>.Contains(OriginalCurve item)
		{
			return this.Contains((T)item);
		}

		/// <summary>
		/// Copies the elements of the CurveOption to the OriginalCurve array.
		/// </summary>
		/// <param name="array">The array to copy to.</param>
		/// <param name="arrayIndex">the array index to start the copy at.</param>
		void ICollection<OriginalCurve>.CopyTo(OriginalCurve[] array, int arrayIndex)
		{
			// Same two-step copy as in CurveCollection: curves are placed at arrayIndex in a
			// temporary array as long as the target, then copied slot by slot from arrayIndex to
			// the end.
			var options = new T[array.Length];
			this.CopyTo(options, arrayIndex);

			for (var index = arrayIndex; index < array.Length; index++)
			{
				array[index] = options[index];
			}
		}

		bool ICollection<OriginalCurve>.Remove(OriginalCurve item)
		{
			return this.Remove((T)item);
		}

		#endregion

		#region interface IEnumerable

		IEnumerator<OriginalCurve> IEnumerable<OriginalCurve>.GetEnumerator()
		{
			return new InputSetEnumerator<T>(this);
		}

		/// <summary>
		/// The Enumerator for the CurveOptionGroup.
		/// </summary>
		private sealed class InputSetEnumerator<TE> : IEnumerator<OriginalCurve>
			where TE : OriginalCurve
		{
			#region Fields

			private List< TE >.Enumerator parentEnumerator;

			#endregion

			#region Constructors

			internal InputSetEnumerator(InputSet<TE> parent)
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

			#region interface IEnumerator<OriginalCurve>

			OriginalCurve IEnumerator<OriginalCurve>.Current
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
				// Reset is not supported; enumerate again by calling GetEnumerator.
				throw new InvalidOperationException("Reset not implemented.");
			}

			#endregion
		}

		#endregion
	}
}
