/*
 * Solves A x = b using a stored lower-triangular factor L, with A taken as L times its transpose.
 * Forward substitution gives y from L y = b. Back substitution then gives x from the transpose of
 * L times x = y.
 */
namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	public partial class ModifiedCholeskyDecomposition
	{
		private double[][] L;

		public ModifiedCholeskyDecomposition(double[][] A) : this(A, 1E-14)
		{
		}

		private ModifiedCholeskyDecomposition()
		{
		}

		/// <summary>
		/// Returns the stored array itself, so changing it changes what solve uses.
		/// </summary>
		public double[][] LowerTriangularMatrix()
		{
			return L;
		}

		public double[] solve(double[] b)
		{
			int n = b.Length;
			double[] y = new double[n];
			for (int i = 0; i < n; i++)
			{
				double sum = b[i];
				for (int j = 0; j < i; j++)
				{
					sum -= L[i][j] * y[j];
				}
				y[i] = sum / L[i][i];
			}
			double[] x = new double[n];
			// L[j][i] reads L transposed in place, so no transposed copy is built.
			for (int i = n - 1; i >= 0; i--)
			{
				double sum = y[i];
				for (int j = i + 1; j < n; j++)
				{
					sum -= L[j][i] * x[j];
				}
				x[i] = sum / L[i][i];
			}
			return x;
		}
	}
}
