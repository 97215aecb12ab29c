/*
 * Solves a square linear system held as an augmented n×(n+1) matrix, whose last column is the
 * right-hand side, by Gaussian elimination with scaled partial pivoting and then back
 * substitution. SolveLinearSystem is the entry point: Triangularize overwrites the matrix in
 * place, calling Pivot before each column is eliminated, and SolveTriangularSystem then forms a
 * determinant and fills x. A zero or infinite determinant is reported by throwing Message.
 */
#region Using Directives

using System;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.ErrorHandling;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;
using Math = System.Math;

#endregion

// ReSharper restore CheckNamespace
namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation
{
	public static class LinearSystem
	{
		/// <summary>
		/// Stops early once a pivot's magnitude falls below MatrixElementLowerLimit, leaving the
		/// remaining rows unreduced.
		/// </summary>
		private static void Triangularize(int n, double[,] mat)
		{
			int rout, rin, cin;
			var scaleRatio = new double[n, n];

			for (rout = 0; rout < n; rout++)
			{
				Pivot(rout, n, mat);

				if (
					Math.Abs(mat[rout, rout]) < MatrixElementLowerLimit)
					return;
				
				for (rin = rout + 1; rin < n; rin++)
				{
					scaleRatio[rin, rout] = mat[rin, rout] / mat[rout, rout];
					mat[rin, rout] = 0;
					
					for (cin = rout + 1; cin < n + 1; cin++)
						mat[rin, cin] = mat[rin, cin] - scaleRatio[rin, rout] * mat[rout, cin];
				}
			}
		}

		/// <summary>
		/// Rates each row from rin down by |entry in column rin| divided by its largest |entry| in
		/// columns rin..n-1, then swaps the best-rated row into position rin; for rows {1, 100} and
		/// {2, 3} the ratios are 0.01 and 0.667, so the second row moves up.
		/// </summary>
		private static void Pivot(int rin, int n, double[,] mat)
		{
			int rout, cin;
			var queue = new double[n - rin];

			for (rout = rin; rout < n; rout++)
			{
				queue[rout - rin] = Math.Abs(mat[rout, rin]);

				for (cin = rin + 1; cin < n; cin++)
					if (Math.Abs(mat[rout, cin]) > queue[rout - rin])
						queue[rout - rin] = Math.Abs(mat[rout, cin]);
			}

			for (rout = rin; rout < n; rout++)
				if (queue[rout - rin] != 0)
					queue[rout - rin] = Math.Abs(mat[rout, rin]) / queue[rout - rin];

			double aux;

			if (queue[0] != 0)
				for (rout = rin + 1; rout < n; rout++)
					if (queue[0] < queue[rout - rin])
					{
						for (cin = rin; cin < n + 1; cin++)
						{
							aux = mat[rin, cin];
							mat[rin, cin] = mat[rout, cin];
							mat[rout, cin] = aux;
						}

						queue[0] = queue[rout - rin];
					}
		}

		private static void SolveTriangularSystem(double[,] mat, double[] x, out double det)
		{
			int rout, cin;
			int n = x.Length;

			det = 1;
			var large = Math.Pow(10, 20);

			// Diagonal entries of 1e20 or more are left out of the product; SolveLinearSystem only
			// tests the result for zero and infinity.
			for (rout = 0; rout < n; rout++)
				if (mat[rout, rout] < large)
					det = mat[rout, rout] * det;

			if (det != 0)
			{
				// Back substitution in two passes: each x starts as right-hand side over diagonal,
				// then, working upward, subtracts the terms for the already final x values below
				// it.
				for (rout = n - 1; rout >= 0; rout--)
					x[rout] = mat[rout, n] / mat[rout, rout];

				for (rout = n - 1; rout >= 0; rout--)
					for (cin = rout + 1; cin < n; cin++)
						x[rout] = x[rout] - (mat[rout, cin] / mat[rout, rout]) * x[cin];
			}
		}

		public static void SolveLinearSystem(double[,] mat, double[] x, out double det)
		{
			int n = x.Length;

			Triangularize(n, mat);

			SolveTriangularSystem(mat, x, out det);

			if (det == 0)
				throw new Message(ErrorCode.ZeroMatrixDeterminant, OutputMessages.ZeroMatrixDeterminantMessage);

			if (Double.IsInfinity(det))
				throw new Message(ErrorCode.ZeroMatrixDeterminant, OutputMessages.ZeroMatrixDeterminantMessage);
		}
		
		private const double MatrixElementLowerLimit = 1E-200;
	}
}
