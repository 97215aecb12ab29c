#region Using Directives


// ReSharper disable RedundantNameQualifier
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;

#endregion

// ReSharper restore CheckNamespace
namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation
{
	/// <summary>
	/// Weighted straight-line fit y = intercept + slope*x, solved in closed form from weighted
	/// sums, with an optional constant shift of y for points inside a step window.
	/// </summary>
	public static class LinearRegression
	{
		/// <summary>
		/// Uses every element of x, so y and w must be at least as long as x.
		/// </summary>
		public static void DoRegression(double[] x, double[] y, double[] w, int stepCycle,
										int reverseStepCycle, double stepsize,
										out double ssrl, out double intercept, out double slope)
		{
			DoRegression(x, y, w, x.Length, stepCycle, reverseStepCycle, stepsize,
						 out ssrl, out intercept, out slope);
		}

		/// <summary>
		/// Weights come from WeightsGenerator.CalculateWeights(0, x, y), and with both step cycles
		/// 0 the window tests below are never true, so no y value is shifted.
		/// </summary>
		public static void DoRegression(double[] x, double[] y,
										out double ssrl, out double intercept, out double slope)
		{
            DoRegression(x, y, WeightsGenerator.CalculateWeights(0, x, y), x.Length, 0, 0, 0,
                         out ssrl, out intercept, out slope);
		}

		public static void DoRegression(double[] x, double[] y, double[] w, int numberOfValuesToLookAt,
			                            int stepCycle, int reverseStepCycle, double stepsize, 
			                            out double ssrl, out double intercept, out double slope)
		{
			double sum1 = 0, sum2 = 0, sum3 = 0, sum4 = 0, sum5 = 0, sum6 = 0;
			int n = numberOfValuesToLookAt;

			for (int i = 0; i < n; i++)
			{
				sum1 += (1*w[i]);
				sum2 += (x[i] * w[i]);
				sum4 += (x[i] * x[i] * w[i]);

				// Points with x in (reverseStepCycle, stepCycle] or (stepCycle, reverseStepCycle]
				// get stepsize added to y; e.g. stepCycle 10 and reverseStepCycle 0 shift points
				// with x from just above 0 up to 10.
				if ((x[i] <= stepCycle && x[i] > reverseStepCycle) ||
					(x[i] > stepCycle && x[i] <= reverseStepCycle))
				{
					sum3 += ((y[i] + stepsize) * w[i]);
					sum5 += (Misc.Square(y[i] + stepsize)*w[i]);
					sum6 += (x[i] * (y[i] + stepsize) * w[i]);
				}
				else
				{
					sum3 += (y[i] * w[i]);
					sum5 += (y[i] * y[i] *w[i]);
					sum6 += (x[i] * y[i] * w[i]);
				}
			}

			// Normal-equation solution: for x = {0,1,2}, y = {1,3,5} and unit weights, sum1 = 3,
			// sum2 = 3, sum3 = 9, sum4 = 5 and sum6 = 13 give denominator 6, intercept 1 and slope
			// 2; all-equal x or n = 0 make the denominator 0.
			intercept = (sum4 * sum3 - sum2 * sum6) / (sum1 * sum4 - sum2 * sum2);
			
			slope = (sum1 * sum6 - sum2 * sum3) / (sum1 * sum4 - sum2 * sum2);

			// ssrl is the weighted sum of squared residuals against the fitted line, using the
			// same shift so it matches the fit.
			ssrl = 0;
			
			for (int i = 0; i < n; i++)
			{
				if ((x[i] <= stepCycle && x[i] > reverseStepCycle) ||
					(x[i] > stepCycle && x[i] <= reverseStepCycle))
				{
					ssrl += (w[i] * Misc.Square(y[i] + stepsize - (intercept + x[i] * slope)));
				}
				else
				{
					ssrl += (w[i] * Misc.Square(y[i] - (intercept + x[i] * slope)));
				}
			}

		}
	}
}
