using System;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	/// <summary>
	/// Small array helpers.
	/// </summary>
	public static class Utility
	{
		/// <summary>
		/// Index of the first largest element; NaN elements are skipped.
		/// </summary>
		public static int MaxIndex(double[] values)
		{
			return ExtremeIndex(values, 1.0);
		}

		/// <summary>
		/// Index of the first smallest element; NaN elements are skipped.
		/// </summary>
		public static int MinIndex(double[] values)
		{
			return ExtremeIndex(values, -1.0);
		}

		private static int ExtremeIndex(double[] values, double sign)
		{
			if (values == null || values.Length == 0)
			{
				throw new ArgumentException("The array is empty.", "values");
			}

			int index = -1;
			for (int i = 0; i < values.Length; i++)
			{
				if (!double.IsNaN(values[i]) && (index < 0 || sign * values[i] > sign * values[index]))
				{
					index = i;
				}
			}

			if (index < 0)
			{
				throw new ArgumentException("The array holds only NaN.", "values");
			}

			return index;
		}
	}
}
