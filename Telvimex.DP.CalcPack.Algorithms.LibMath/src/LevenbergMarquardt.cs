using System;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	/// <summary>
	/// Nonlinear least squares by the Levenberg-Marquardt method. The model is given as a residual
	/// function: it returns model minus data for every point and, when asked, fills the Jacobian of
	/// the model with respect to the coefficients. The function may change the coefficients (e.g.
	/// clamp them to bounds); the iteration goes on from the changed values.
	/// </summary>
	public static class LevenbergMarquardt
	{
		private const double InitialDamping = 1e-3;
		private const double DampingFactor = 10.0;
		private const double MaxDamping = 1e12;

		/// <summary>
		/// Residuals (model minus data) at the coefficients; fills jacobian[point][coefficient]
		/// when it is not null.
		/// </summary>
		public delegate double[] FunctionalDelegate(ref double[] coefficients, ref double[][] jacobian, object miscData);

		/// <summary>
		/// As FunctionalDelegate, and fills the weight of each point when weights is not null.
		/// </summary>
		public delegate double[] WeightedFunctionalDelegate(ref double[] coefficients, ref double[][] jacobian, ref double[] weights, object miscData);

		/// <summary>
		/// Fits the coefficients, starting from initialGuess. Returns true when the relative decrease
		/// of the sum of squares fell below the tolerance within maxIterations; residual is the
		/// Euclidean norm of the final residuals.
		/// </summary>
		public static bool NonlinearRegress(FunctionalDelegate function, double[] initialGuess, object miscData, int maxIterations, double tolerance, out double[] coefficients, out double residual)
		{
			if (function == null)
			{
				throw new ArgumentNullException("function");
			}
			return Regress((ref double[] c, ref double[][] j, ref double[] w, object m) => function(ref c, ref j, m), false, initialGuess, miscData, maxIterations, tolerance, out coefficients, out residual);
		}

		/// <summary>
		/// The weighted form: each squared residual counts with the weight the function gives it.
		/// </summary>
		public static bool NonlinearRegress(WeightedFunctionalDelegate function, double[] initialGuess, object miscData, int maxIterations, double tolerance, out double[] coefficients, out double residual)
		{
			if (function == null)
			{
				throw new ArgumentNullException("function");
			}
			return Regress(function, true, initialGuess, miscData, maxIterations, tolerance, out coefficients, out residual);
		}

		/// <summary>
		/// Weights for the points of a curve. Points before baselineStart get weight 0 (they are
		/// left out). Method 3 weighs each remaining point by the inverse of its magnitude (relative
		/// errors); every other method weighs them equally. The weights are scaled to sum to the
		/// number of points that count.
		/// </summary>
		public static void CalculateWeights(int weightingMethod, int baselineStart, double[] data, ref double[] weights)
		{
			if (weights == null || weights.Length != data.Length)
			{
				weights = new double[data.Length];
			}

			int start = Math.Max(0, Math.Min(baselineStart, data.Length - 1));
			double sum = 0.0;
			for (int i = 0; i < data.Length; i++)
			{
				double weight = 0.0;
				if (i >= start)
				{
					weight = weightingMethod == 3 ? 1.0 / Math.Max(Math.Abs(data[i]), Constants.Numerics.Precision) : 1.0;
				}
				weights[i] = weight;
				sum += weight;
			}

			int counted = data.Length - start;
			for (int i = 0; i < data.Length; i++)
			{
				weights[i] *= counted / sum;
			}
		}

		private static bool Regress(WeightedFunctionalDelegate function, bool weighted, double[] initialGuess, object miscData, int maxIterations, double tolerance, out double[] coefficients, out double residual)
		{
			int p = initialGuess.Length;
			double[] x = (double[])initialGuess.Clone();
			double[][] noJacobian = null;
			double[] weights = null;

			double[] r = function(ref x, ref noJacobian, ref weights, miscData);
			int n = r.Length;
			if (weighted)
			{
				// The weighted function fills the weights only when it is handed an array.
				weights = new double[n];
				r = function(ref x, ref noJacobian, ref weights, miscData);
			}
			double cost = Cost(r, weights);

			double[][] jacobian = Matrix.InitializeMatrix(n, p);
			double damping = InitialDamping;
			bool converged = false;

			for (int iteration = 0; iteration < maxIterations && !converged; iteration++)
			{
				r = function(ref x, ref jacobian, ref weights, miscData);
				cost = Cost(r, weights);

				// Normal equations JᵀWJ·δ = -JᵀW·r.
				double[][] normal = Matrix.InitializeMatrix(p, p);
				double[] gradient = new double[p];
				for (int i = 0; i < n; i++)
				{
					double w = weights == null ? 1.0 : weights[i];
					for (int a = 0; a < p; a++)
					{
						gradient[a] -= w * jacobian[i][a] * r[i];
						for (int b = a; b < p; b++)
						{
							normal[a][b] += w * jacobian[i][a] * jacobian[i][b];
						}
					}
				}
				for (int a = 0; a < p; a++)
				{
					for (int b = 0; b < a; b++)
					{
						normal[a][b] = normal[b][a];
					}
				}

				bool improved = false;
				while (!improved && damping < MaxDamping)
				{
					double[][] damped = Matrix.InitializeMatrix(p, p);
					for (int a = 0; a < p; a++)
					{
						Array.Copy(normal[a], damped[a], p);
						damped[a][a] += damping * Math.Max(normal[a][a], Constants.Numerics.Precision);
					}

					double[] trial = Vector.Add(x, new ModifiedCholeskyDecomposition(damped).solve(gradient));
					double[] trialResiduals = function(ref trial, ref noJacobian, ref weights, miscData);
					double trialCost = Cost(trialResiduals, weights);

					if (trialCost < cost)
					{
						converged = (cost - trialCost) <= tolerance * cost;
						x = trial;
						r = trialResiduals;
						cost = trialCost;
						damping = Math.Max(damping / DampingFactor, 1e-12);
						improved = true;
					}
					else
					{
						damping *= DampingFactor;
					}
				}

				if (!improved)
				{
					// No step lowers the sum of squares any more: x is a minimum.
					converged = true;
				}
			}

			coefficients = x;
			residual = Math.Sqrt(cost);
			return converged && !double.IsNaN(residual);
		}

		private static double Cost(double[] residuals, double[] weights)
		{
			double sum = 0.0;
			for (int i = 0; i < residuals.Length; i++)
			{
				sum += (weights == null ? 1.0 : weights[i]) * residuals[i] * residuals[i];
			}
			return sum;
		}
	}
}
