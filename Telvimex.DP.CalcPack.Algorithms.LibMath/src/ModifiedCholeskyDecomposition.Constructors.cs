using System;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	public partial class ModifiedCholeskyDecomposition
	{
		/// <summary>
		/// Decomposes the symmetric matrix A into L·Lᵀ. A pivot that falls below the tolerance
		/// (the matrix is not safely positive definite there) is raised to it, so the
		/// decomposition of a nearly singular matrix still exists.
		/// </summary>
		public ModifiedCholeskyDecomposition(double[][] A, double tolerance)
		{
			int n = A.Length;
			L = new double[n][];
			for (int i = 0; i < n; i++)
			{
				L[i] = new double[n];
			}

			for (int j = 0; j < n; j++)
			{
				double diagonal = A[j][j];
				for (int k = 0; k < j; k++)
				{
					diagonal -= L[j][k] * L[j][k];
				}

				double floor = tolerance * Math.Max(1.0, Math.Abs(A[j][j]));
				if (!(diagonal > floor))
				{
					diagonal = floor;
				}

				L[j][j] = Math.Sqrt(diagonal);
				for (int i = j + 1; i < n; i++)
				{
					double sum = A[i][j];
					for (int k = 0; k < j; k++)
					{
						sum -= L[i][k] * L[j][k];
					}

					L[i][j] = sum / L[j][j];
				}
			}
		}
	}
}
