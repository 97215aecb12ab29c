using System;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	/// <summary>
	/// Householder QR decomposition of an m × n matrix (m ≥ n), used to solve linear least
	/// squares problems.
	/// </summary>
	public class QR
	{
		private readonly double[][] qr;
		private readonly double[] diagonal;
		private readonly int m;
		private readonly int n;

		public QR(double[][] A)
		{
			m = A.Length;
			n = A[0].Length;
			qr = new double[m][];
			for (int i = 0; i < m; i++)
			{
				qr[i] = (double[])A[i].Clone();
			}
			diagonal = new double[n];

			for (int k = 0; k < n; k++)
			{
				double norm = 0.0;
				for (int i = k; i < m; i++)
				{
					norm = Hypot(norm, qr[i][k]);
				}

				if (norm != 0.0)
				{
					if (qr[k][k] < 0)
					{
						norm = -norm;
					}
					for (int i = k; i < m; i++)
					{
						qr[i][k] /= norm;
					}
					qr[k][k] += 1.0;

					for (int j = k + 1; j < n; j++)
					{
						double s = 0.0;
						for (int i = k; i < m; i++)
						{
							s += qr[i][k] * qr[i][j];
						}
						s = -s / qr[k][k];
						for (int i = k; i < m; i++)
						{
							qr[i][j] += s * qr[i][k];
						}
					}
				}
				diagonal[k] = -norm;
			}
		}

		/// <summary>
		/// True when R has no zero on its diagonal.
		/// </summary>
		public bool IsFullRank()
		{
			for (int j = 0; j < n; j++)
			{
				if (diagonal[j] == 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The least squares solution X (n × k) of A·X = B for B of m rows.
		/// </summary>
		public double[][] solve(double[][] B)
		{
			if (B.Length != m)
			{
				throw new ArgumentException("Matrix row dimensions must agree.");
			}
			if (!IsFullRank())
			{
				throw new InvalidOperationException("Matrix is rank deficient.");
			}

			int columns = B[0].Length;
			double[][] X = new double[m][];
			for (int i = 0; i < m; i++)
			{
				X[i] = (double[])B[i].Clone();
			}

			// Apply the Householder reflections: X = Qᵀ·B.
			for (int k = 0; k < n; k++)
			{
				for (int j = 0; j < columns; j++)
				{
					double s = 0.0;
					for (int i = k; i < m; i++)
					{
						s += qr[i][k] * X[i][j];
					}
					s = -s / qr[k][k];
					for (int i = k; i < m; i++)
					{
						X[i][j] += s * qr[i][k];
					}
				}
			}

			// Back substitution: R·X = Qᵀ·B.
			for (int k = n - 1; k >= 0; k--)
			{
				for (int j = 0; j < columns; j++)
				{
					X[k][j] /= diagonal[k];
				}
				for (int i = 0; i < k; i++)
				{
					for (int j = 0; j < columns; j++)
					{
						X[i][j] -= X[k][j] * qr[i][k];
					}
				}
			}

			double[][] result = new double[n][];
			for (int i = 0; i < n; i++)
			{
				result[i] = X[i];
			}
			return result;
		}

		private static double Hypot(double a, double b)
		{
			double absA = Math.Abs(a);
			double absB = Math.Abs(b);
			if (absA > absB)
			{
				double r = absB / absA;
				return absA * Math.Sqrt(1 + r * r);
			}
			if (absB != 0)
			{
				double r = absA / absB;
				return absB * Math.Sqrt(1 + r * r);
			}
			return 0.0;
		}
	}
}
