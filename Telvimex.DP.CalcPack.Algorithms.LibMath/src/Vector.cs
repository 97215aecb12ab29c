using System;
using System.Runtime.CompilerServices;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath {
	/// <summary>
	/// This class contains several useful methods pertaining to the manipulation of vectors.
	/// </summary>
	public static class Vector {
		/// <summary>
		/// This method adds two vectors.
		/// </summary>
		/// <param name="vector1">The left-hand operand.</param>
		/// <param name="vector2">The right-hand operand.</param>
		/// <returns>A new vector that represents the elementwise sum of vector1 and vector2.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double[] Add(double[] vector1, double[] vector2) {
			// The result length follows vector1. A shorter vector2 throws
			// IndexOutOfRangeException, and extra elements of a longer vector2 are ignored.
			double[] _result = null;
			int _i=0;

			_result = new double[vector1.Length];
			for(_i=0; _i < vector1.Length; _i++)
				_result[_i] = vector1[_i] + vector2[_i];
			return _result;
		}

		/// <summary>
		/// This method adds a vector to a scalar value. The scalar is added to every element of the vector.
		/// </summary>
		/// <param name="vector1">The vector.</param>
		/// <param name="scalar">The scalar.</param>
		/// <returns>A new vector in which the scalar has been added to each element of the original vector.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double[] Add(double[] vector1, double scalar) {
			double[] _result = null;
			int _i=0;
			// A new array is always returned and vector1 is left unchanged. An empty vector1 gives
			// an empty result.
			_result = new double[vector1.Length];
			for(_i=0; _i<vector1.Length; _i++)
				_result[_i] = vector1[_i] + scalar;
			return _result;
		}

		/// <summary>
		/// This method subtracts one vector from another.
		/// </summary>
		/// <param name="vector1">The left-hand operand.</param>
		/// <param name="vector2">The right-hand operand.</param>
		/// <returns>A new vector that represents the elementwise difference of vector1 and vector2.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double[] Subtract(double[] vector1, double[] vector2) {
			double[] _result = null;
			int _i=0;
			// The length follows vector1. A shorter vector2 throws, and a longer one is cut to
			// vector1's length.
			_result = new double[vector1.Length];
			for(_i=0; _i < vector1.Length; _i++)
				_result[_i] = vector1[_i] - vector2[_i];
			return _result;
		}

		/// <summary>
		/// This method subtracts a scalar value from a vector. The scalar is subtracted from every element of the vector.
		/// </summary>
		/// <param name="vector1">The vector.</param>
		/// <param name="scalar">The scalar.</param>
		/// <returns>A new vector in which the scalar has been subtracted from each element of the original vector.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double[] Subtract(double[] vector1, double scalar) {
			double[] _result = null;
			int _i=0;

			// The scalar is the right-hand operand here. For example, {5, 7} minus 2 gives {3, 5}.
			_result = new double[vector1.Length];
			for(_i=0; _i < vector1.Length; _i++)
				_result[_i] = vector1[_i] - scalar;
			return _result;
		}

		/// <summary>
		/// This method subtracts a vector from a scalar value. The vector is subtracted from the scalar, element by element. In other words,
		/// the scalar is the left-hand operand and the vector is the right-hand operand.
		/// </summary>
		/// <param name="scalar">The scalar.</param>
		/// <param name="vector1">The vector.</param>
		/// <returns>
		/// A new vector that represents the subtraction of the vector from the scalar. The new vector has the same
		/// length as the old vector. The i-th element of the new vector equals the scalar minus the i-th element of the old vector.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double[] Subtract(double scalar, double[] vector1) {
			double[] _result = null;
			int _i=0;

			// The order is the reverse of the overload above. For example, 10 minus {3, 4} gives
			// {7, 6}.
			_result = new double[vector1.Length];
			for(_i=0; _i < vector1.Length; _i++)
				_result[_i] = scalar - vector1[_i];
			return _result;
		}

		/// <summary>
		/// This method multiplies two vectors element-by-element. Each element of vector1 is multiplied by
		/// the element of vector2 with the same index. 
		/// </summary>
		/// <param name="vector1">The left-hand operand.</param>
		/// <param name="vector2">The right-hand operand.</param>
		/// <returns>A new vector that represents the elementwise multiplication of vector1 and vector2.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double[] MultiplyElementwise(double[] vector1, double[] vector2) {
			double[] _result = null;
			int _i=0;
			// The length follows vector1. A shorter vector2 throws, and a longer one is cut to
			// vector1's length.
			_result = new double[vector1.Length];
			for(_i=0; _i < vector1.Length; _i++)
				_result[_i] = vector1[_i] * vector2[_i];
			return _result;
		}
        
		/// <summary>
		/// This method multiplies a vector with a scalar.
		/// </summary>
		/// <param name="vector1">The vector.</param>
		/// <param name="scalar">The scalar.</param>
		/// <returns>The product of vector1 and scalar.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double[] Multiply(double[] vector1, double scalar) {
			double[] _result = null;
			int _i=0;
			// The result is a new array, so vector1 is not scaled in place.
			_result = new double[vector1.Length];
			for(_i=0; _i < vector1.Length; _i++)
				_result[_i] = vector1[_i] * scalar;
			return _result;
		}
		/// <summary>
		/// This method multiplies two vectors and returns the outer product.
		/// </summary>
		/// <param name="vector1">The left-hand operand (first factor).</param>
		/// <param name="vector2">The right-hand operand (second factor).</param>
		/// <returns>The outer product. The element with index (i,j) is equal to vector1[i]*vector2[j].</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double[][] Multiply(double[] vector1, double[] vector2) {
			int _length2 = vector2.Length;
			int _length1 = vector1.Length;
			// The matrix is first built with vector2 as the row index, of size length2 by length1,
			// and is transposed at the end. A caller therefore gets rows indexed by vector1.
			double[][] _result = Matrix.InitializeMatrix(_length2,_length1);
			int _j=0;
			int _i=0;
			for(_j=0; _j < _length2; _j++) {
				for(_i=0; _i < _length1; _i++) {
					// Before the transpose, row j holds vector2[j] times every element of vector1.
					// For example, vector1 {1, 2} and vector2 {3, 4, 5} give rows {3, 6}, {4, 8}
					// and {5, 10}, which after the transpose become {3, 4, 5} and {6, 8, 10}.
					_result[_j][_i] += vector1[_i] * vector2[_j];
				}
			}
			// After the transpose, element [i][j] equals vector1[i]*vector2[j], so the result has
			// vector1.Length rows.
			return Matrix.Transpose(_result);
		}

		/// <summary>
		/// This method calculates the dot product of two vectors. The two vectors must have the same
		/// dimensions; the length of a determines how many elements are used.
		/// </summary>
		/// <param name="a">Left-hand vector.</param>
		/// <param name="b">Right-hand vector.</param>
		/// <returns>The dot product of a and b.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double DotProduct(double[] a, double[] b) {
			int _n = 0;
			double _result = 0;
			int _i = 0;

			// Only the length of a is used. If b is shorter the loop throws, and extra elements of
			// b are ignored. An empty a gives 0.
			_n = a.Length;
			_result = 0;
			for(_i=0; _i < _n; _i++)
				_result += a[_i] * b[_i];
			return _result;
		}

		/// <summary>
		/// This method calculates the dot product of two vectors, using offsets into each, to start taking values from.
		/// </summary>
		/// <param name="a">Left-hand vector.</param>
		/// <param name="b">Right-hand vector.</param>
		/// <param name="length">Number of elements of a and b to use.</param>
		/// <param name="aOffset">Offset into <paramref name="a" />.</param>
		/// <param name="bOffset">Offset into <paramref name="b"/>.</param>
		/// <returns>The dot product of a and b.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double DotProduct(double[] a, double[] b, int length, int aOffset, int bOffset) {
			double _result = 0;
			int _i = 0;

			_result = 0;
			// The caller must ensure that aOffset+length and bOffset+length stay within the
			// arrays. A length of zero or less returns 0 without touching either array.
			for(_i=0; _i < length; _i++)
				_result += a[aOffset + _i] * b[bOffset + _i];
			return _result;
		}

		#region DivideElementwise method

		/// <summary>
		/// This method calculates the element-by-element quotient of two vectors.
		/// </summary>
		/// <remarks>
		/// Each element of the <paramref name="numerator"/> vector is divided by the element of the <paramref name="denominator"/>
		/// vector with the same index (where possible). The result is returned in a double array, which has the length of
		/// the shorter vector. Although division by zero is admitted by .NET C#, it will here result in a DivideByZeroException.
		/// </remarks>
		/// <param name="numerator">The nominator of the division.</param>
		/// <param name="denominator">The denominator of the division.</param>
		/// <returns>Vector with element-by-element quotient of the two vectors.</returns>
		/// <exception cref="DivideByZeroException">Thrown iff any used element of <paramref name="denominator"/> is zero.</exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double[] DivideElementwise(double[] numerator, double[] denominator) {
			int _length = 0;
			double[] _result = null;
			int _i = 0;

			// Uneven lengths are not an error here. The result simply has the shorter length.
			_length = Math.Min(numerator.Length, denominator.Length);
			_result = new double[_length];
			for(_i=0; _i < _length; _i++) {
				// Only an exact zero is caught, and -0.0 also compares equal to 0. A NaN or a tiny
				// denominator passes through and can give NaN or Infinity.
				if(denominator[_i] == 0)
					throw new DivideByZeroException();
				else
					_result[_i] = numerator[_i] / denominator[_i];
			}
			return _result;
		}
		#endregion

		#region Range method

		/// <summary>
		/// This method returns an equidistant integer range from 1 to imax.
		/// </summary>
		/// <remarks>
		/// This method returns a double array, which contains all integer values from 1 to imax, both inclusive.
		/// If <paramref name="imax"/> is zero, an empty double[] is returned; if it is negative, null is returned.
		/// </remarks>
		/// <param name="imax">The upper end of the range.</param>
		/// <returns>An equidistant integer range from 1 to imax. If imax is negative, null is returned.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double[] Range(int imax) {
			double[] _result = null;
			int _i = 0;

			// Zero gives an empty array, and only a negative imax gives null. Callers must handle
			// both cases.
			if(imax >= 0) {
				_result = new double[imax];
				// The values start at 1, not 0. For example, imax = 3 gives {1, 2, 3}.
				for(_i = 0; _i < imax; _i++)
					_result[_i] = Convert.ToDouble(_i+1);
			}
			else
				return null;
			return _result;
		}
		/// <summary>
		/// This method returns an equidistant integer range from imin to imax.
		/// </summary>
		/// <remarks>
		/// This method returns a double array,
		/// which contains all integer values from imin to imax, both inclusive.
		/// imin and imax may be both negative, both positive (in which case imin must be less than imax)
		/// or one negative one positive. If imin is greater than imax, null
		/// is returned.
		/// </remarks>
		/// <param name="imin">Range bottom (lower boundary).</param>
		/// <param name="imax">Range top (upper boundary).</param>
		/// <returns>Array containing all integer numbers from imin to imax.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double[] Range(int imin, int imax) {
			int _length = 0;
			double[] _result = null;
			int _i=0;

			// When imin equals imax the result has one element. When imin is greater than imax,
			// null is returned rather than an empty array.
			if(imin <= imax) {
				// Both ends are inclusive, so the length is imax-imin+1. For example, imin = -2
				// and imax = 1 give {-2, -1, 0, 1}. For extreme int values this sum wraps in
				// unchecked arithmetic, and creating an array with a negative size then throws
				// OverflowException.
				_length = imax-imin+1;
				_result = new double[_length];
				for(_i=0; _i < _length; _i++)
					_result[_i] = Convert.ToDouble(imin+_i);
			}
			else
				return null;
			return _result;
					
		}
		#endregion
	}
}
