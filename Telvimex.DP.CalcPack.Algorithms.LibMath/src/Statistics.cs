using System;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
	/// <summary>
	/// Descriptive statistics and goodness-of-fit measures.
	/// </summary>
	public static class Statistics
	{
		/// <summary>
		/// A curve evaluated at x with its coefficients and extra data.
		/// </summary>
		public delegate double FunctionalDelegate(double x, double[] coefficients, object miscData);

		public static double Mean(double[] values)
		{
			if (values == null || values.Length == 0)
			{
				throw new ArgumentException("No values given.", "values");
			}

			double sum = 0.0;
			for (int i = 0; i < values.Length; i++)
			{
				sum += values[i];
			}
			return sum / values.Length;
		}

		/// <summary>
		/// The middle value of the sorted values, or the mean of the two middle ones.
		/// </summary>
		public static double Median(double[] values)
		{
			if (values == null || values.Length == 0)
			{
				throw new ArgumentException("No values given.", "values");
			}

			double[] sorted = (double[])values.Clone();
			Array.Sort(sorted);
			int middle = sorted.Length / 2;
			return sorted.Length % 2 == 1 ? sorted[middle] : 0.5 * (sorted[middle - 1] + sorted[middle]);
		}

		/// <summary>
		/// The sum of the squared values.
		/// </summary>
		public static double SumOfSquares(double[] values)
		{
			return Vector.DotProduct(values, values);
		}

		/// <summary>
		/// The sum of the products of the values with the same index.
		/// </summary>
		public static double SumOfProducts(double[] a, double[] b)
		{
			if (a.Length != b.Length)
			{
				throw new ArgumentException("The arrays differ in length.");
			}
			return Vector.DotProduct(a, b);
		}

		/// <summary>
		/// Coefficient of determination 1 - SSres/SStot of fitted against measured values.
		/// </summary>
		public static double RSquare(double[] measured, double[] fitted)
		{
			if (measured.Length != fitted.Length)
			{
				throw new ArgumentException("The arrays differ in length.");
			}

			double mean = Mean(measured);
			double residual = 0.0;
			double total = 0.0;
			for (int i = 0; i < measured.Length; i++)
			{
				residual += (measured[i] - fitted[i]) * (measured[i] - fitted[i]);
				total += (measured[i] - mean) * (measured[i] - mean);
			}
			return 1.0 - residual / total;
		}

		/// <summary>
		/// The weighted sum of squared differences between the measured values and the function.
		/// </summary>
		public static double WeightedSumOfSquaresOfError(double[] weights, double[] x, double[] y, FunctionalDelegate function, double[] coefficients, object miscData)
		{
			double sum = 0.0;
			for (int i = 0; i < y.Length; i++)
			{
				double difference = y[i] - function(x[i], coefficients, miscData);
				sum += weights[i] * difference * difference;
			}
			return sum;
		}

		/// <summary>
		/// Weighted coefficient of determination: 1 - Σw(y-f)² / Σw(y-ȳ)², ȳ the weighted mean.
		/// </summary>
		public static double WeightedRSquared(double[] weights, double[] x, double[] y, FunctionalDelegate function, double[] coefficients, object miscData)
		{
			double weightSum = 0.0;
			double weightedMean = 0.0;
			for (int i = 0; i < y.Length; i++)
			{
				weightSum += weights[i];
				weightedMean += weights[i] * y[i];
			}
			weightedMean /= weightSum;

			double total = 0.0;
			for (int i = 0; i < y.Length; i++)
			{
				total += weights[i] * (y[i] - weightedMean) * (y[i] - weightedMean);
			}
			return 1.0 - WeightedSumOfSquaresOfError(weights, x, y, function, coefficients, miscData) / total;
		}

		/// <summary>
		/// Akaike information criterion n·ln(SSE/n) + 2k of a least squares fit with k parameters
		/// to n points. A non-positive or non-finite error or a length not above k throws.
		/// </summary>
		public static double AIC(double sumOfSquaredErrors, int numberOfParameters, int length)
		{
			if (!(sumOfSquaredErrors > 0.0) || double.IsInfinity(sumOfSquaredErrors))
			{
				throw new ArgumentOutOfRangeException("sumOfSquaredErrors");
			}
			if (length <= numberOfParameters)
			{
				throw new ArgumentOutOfRangeException("length");
			}
			return length * Math.Log(sumOfSquaredErrors / length) + 2.0 * numberOfParameters;
		}
	}
}
