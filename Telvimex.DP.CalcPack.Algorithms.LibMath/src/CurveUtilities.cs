using System;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
    /// <summary>
    /// Provides utility methods for calculating the characteristics of the DP curve.
    /// </summary>
    public static class CurveUtilities
    {
        private const int POST_CRITICAL_FIT_POINTS = 5;
        private const int CRITICAL_MINIMUM_SIZE = 20;

        /// <summary>
        /// Determines the postcritical intercept of the linear portion of a curve with the y-axis.
        /// </summary>
        /// <param name="y">Array of doubles containing the value of the curve to evaluate.</param>
        /// <param name="offset">Index of the first value to use.</param>
        /// <returns>The value of the postcritical intercept.</returns>
        public static double Intercept(double[] y, int offset)
        {
            if (y == null)
                throw new ArgumentNullException();

            if (y.Length < POST_CRITICAL_FIT_POINTS)
            {
                return Statistics.Median(y);
            }
            else
            {
                double[] rawDataValues = new double[POST_CRITICAL_FIT_POINTS];
                Array.Copy(y, offset, rawDataValues, 0, POST_CRITICAL_FIT_POINTS);
                return Statistics.Median(rawDataValues);
            }
        }

        /// <summary>
        /// Detects where the curve transitions from highest point phase into declining phase.
        /// (The curve is declining when it goes below HighestPointRatio * Max.)
        /// </summary>
        /// <param name="rawData">The data.</param>
        /// <param name="HighestPointThreshold">The highest point threshold.</param>
        /// <returns>The index of the highest point if the curve declines after it; otherwise -1.</returns>
        public static int DeclineDetect(double[] rawData, double HighestPointThreshold)
        {
            // Knee Method to find highest point
            int rawDataSize = rawData.Length;
            int peak = Utility.MaxIndex(rawData);
            double threshold = HighestPointThreshold * rawData[peak];

            if (peak < CRITICAL_MINIMUM_SIZE)
                return -1;

            bool declining = false;
            for (int current = peak + 1; current < rawDataSize; current++)
            {
                if (rawData[current] <= threshold)
                {
                    declining = true;
                    break;
                }
            }

            if (!declining)
                return -1;

            int dataSetSize = rawDataSize - peak;
            if (dataSetSize <= 4)
                return -1;

            double[] YUse = new double[dataSetSize];
            Array.Copy(rawData, peak, YUse, 0, dataSetSize);

            double[] YFit = new double[dataSetSize];
            for (int i = 0; i < dataSetSize; i++)
                YFit[i] = Convert.ToDouble(i + peak + 1);

            PolynomialFit ptest = new PolynomialFit(2, dataSetSize);
            ptest.Optimize(YFit, YUse);

            if (ptest.Coefficients[1] < -0.1)
            {
                return peak;
            }
            return -1;
        }
    }
}
