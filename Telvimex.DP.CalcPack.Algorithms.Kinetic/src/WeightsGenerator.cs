using System;
using System.Collections.Generic;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.ErrorHandling;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic
{
    /// <summary>
    /// Weight generators for weighted linear regression and constrained smoothing algorithms.
    /// </summary>
    internal static class WeightsGenerator
    {
        #region Interface

        /// <summary>
        /// Calculates the weights for a given weighting method.
        /// </summary>
        /// <param name="weightingMethod">The weighting method.</param>
        /// <param name="x">Timestamps of measured readings.</param>
        /// <param name="y">Measured readings.</param>
        /// <returns>Array of weights with same length as parameter x and y (one weight per reading).</returns>
        internal static double[] CalculateWeights(int weightingMethod, double[] x, double[] y)
        {
            int length = x.Length;
            double[] result = new double[length];

            // standard weighting equation
            if (weightingMethod == 0)
            {
                // Method 0 gives uniform weights and skips the validity check below.
                for (int i = 0; i < length; i++)
                {
                    result[i] = 1.0;
                }
            }
            else
            {
                List<double[]> weightings = new List<double[]>();
                // add up per selected standard weights
                // e.g. 9 means build weights per central and delayed weights with 10 points for the first 10 cycles
                if (weightingMethod >= 0 && weightingMethod <= 11)
                {
                    // Bits of the method select weightings: bit 0 central, bit 1 inverse, and the
                    // value range picks delayed 5 or delayed 10, e.g. 7 means central, inverse and
                    // delayed 5.
                    if ((weightingMethod % 2) == 1)   // 1,3,5,7,9,11
                    {
                        weightings.Add(CentralWeights(ref x));
                    }

                    if ((weightingMethod % 4) == 2 || (weightingMethod % 4) == 3) // 2,3,6,7,10,11
                    {
                        weightings.Add(InverseWeights(ref y));
                    }

                    if (weightingMethod >= 4 && weightingMethod <= 7)  // 4,5,6,7
                    {
                        weightings.Add(DelayedWeights5(x.Length));
                    }

                    if (weightingMethod >= 8 && weightingMethod <= 11)  // 8,9,10,11
                    {
                        weightings.Add(DelayedWeights10(x.Length));
                    }
                }
                // calculate the sum inverse of all selected standard weights
                double[] sumWeights = new double[length];
                double sumTotalWeights = 0;

                // calculate the sum weights over all different selected standard weights
                for (int i = 0; i < length; i++)
                {
                    // add up all weights per data point/index
                    for (int j = 0; j < weightings.Count; j++)
                    {
                        // Weightings are combined like parallel resistances, 1/w = sum of 1/w_j,
                        // so a small weight in any set dominates. E.g. weights 0.5 and 1 give 1/3.
                        sumWeights[i] += 1.0 / weightings[j][i];
                    }

                    // calculate inverse of sum weight
                    sumWeights[i] = 1.0 / sumWeights[i];
                    // and add to total sum
                    sumTotalWeights += sumWeights[i];
                }

                // Normalisation to a constant sum n = number_of_data_points/indices
                for (int i = 0; i < length; i++)
                {
                    // Scales so the weights sum to length, e.g. raw 1 and 3 become 0.5 and 1.5.
                    result[i] = sumWeights[i] * length / sumTotalWeights;
                }

                for (int i = 0; i < result.Length; i++)
                {
                    if (double.IsInfinity(result[i]) || double.IsNaN(result[i]) ||
                        double.IsNegativeInfinity(result[i]) || double.IsPositiveInfinity(result[i]))
                    {
                        throw new Message(ErrorCode.InvalidGeneratedWeightValue, "Invalid weight");
                    }
                }
            }

            return result;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets an array with central standard weights
        /// </summary>
        /// <param name="x">numbers of data (x[0] ... x[n-1])</param>
        /// <returns>An array of central standard weights</returns>
        private static double[] CentralWeights(ref double[] x)
        {
            int numberOfData = x.Length;
            double[] weights = new double[numberOfData];

            double meanValue = 0;
            for (int i = 0; i < numberOfData; i++)
            {
                meanValue += x[i];
            }
            meanValue /= numberOfData;
            double sumOfDeviations = 0;
            for (int i = 0; i < numberOfData; i++)
            {
                sumOfDeviations += Misc.Square(x[i] - meanValue);
            }

            for (int i = 0; i < numberOfData; i++)
            {
                // Inverse of the leverage 1/n + d²/Sxx, so points far from the mean of x get less
                // weight. All equal x makes Sxx zero, the result NaN, and the check in
                // CalculateWeights throws.
                weights[i] = 1.0 / (1.0 / numberOfData + (Misc.Square(x[i] - meanValue) / sumOfDeviations));
            }

            return weights;
        }

        /// <summary>
        /// Gets an array with delayed weights, number of points with weight unequal 1.0 is 10
        /// </summary>
        /// <param name="numberOfData">number of data (x[0] ... x[n-1])</param>
        /// <returns>An array of delayed weights</returns>
        private static double[] DelayedWeights10(int numberOfData)
        {
            // Needs at least 10 points; fewer throws IndexOutOfRangeException.
            double[] weights = new double[numberOfData];
            for (int i = 0; i < 10; i++)  // setting of the "critical" first 10 weights
            {
                // Weights rise towards the later points: x[9] gets 0.8 and x[0] gets 0.8^10, about
                // 0.107.
                weights[9 - i] = Math.Pow(0.8, i + 1);  // x[0] ... x[9]
            }

            for (int i = 10; i < numberOfData; i++)
            {
                weights[i] = 1.0;   // x[10] ... x[n-1]
            }

            return weights;
        }

        /// <summary>
        /// Gets an array with delayed weights, number of points with weight unequal 1.0 is 5
        /// </summary>
        /// <param name="numberOfData">numbers of data (x[0] ... x[n-1])</param>
        /// <returns>An array of delayed weights</returns>
        private static double[] DelayedWeights5(int numberOfData)
        {
            // Needs at least 5 points; fewer throws IndexOutOfRangeException.
            double[] weights = new double[numberOfData];

            weights[0] = 1.0 / 32.0;
            weights[1] = 1.0 / 16.0;
            weights[2] = 1.0 / 8.0;
            weights[3] = 1.0 / 4.0;
            weights[4] = 1.0 / 2.0;

            for (int i = 5; i < numberOfData; i++)
            {
                weights[i] = 1.0;
            }

            return weights;
        }

        /// <summary>
        /// Gets an array with inverse weights
        /// </summary>
        /// <param name="y">an array with y-values</param>
        /// <returns>An array of inverse weights</returns>
        private static double[] InverseWeights(ref double[] y)
        {
            int numberOfData = y.Length;
            double[] weights = new double[numberOfData];

            for (int i = 0; i < numberOfData; i++)
            {
                // Readings at or below 1e-6, including zero and negatives, get a fixed weight of
                // 1e6 instead of a huge or negative value.
                if (y[i] > 0.000001)
                {
                    weights[i] = 1.0 / y[i];
                }
                else
                {
                    weights[i] = 1000000;
                }
            }

            return weights;
        }

        /// <summary>
        /// Normalizes weights to a constant sum n = number_of_data_points / indices.
        /// </summary>
        /// <param name="weights">Weights to renormalize (weights are altered by this operation).</param>
        internal static void RenormalizeWeights(double[] weights)
        {
            // Keeps a copy of the original weights while the input array is scaled in place.
            double[] old = (double[])weights.Clone();
            double sum = 0;

            for (int i = 0, iend = weights.Length; i < iend; i++)
                sum += weights[i];

            // Zero sum yields infinity or NaN; unlike CalculateWeights, nothing here checks for
            // that.
            for (int i = 0, iend = weights.Length; i < iend; i++)
                weights[i] = old[i] * iend / sum;
        }
        #endregion
    }
}
