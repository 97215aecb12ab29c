using System.Collections.Generic;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    /// <summary>
    /// The IMathService provides mathematical methods for random arrays of double.
    /// </summary>
    public interface IMathService
    {
        /// <summary>
        /// Calculates the arithmetic mean.
        /// </summary>
        /// <param name="data">The input data.</param>
        /// <returns>arithmetic mean of the input data</returns>
        double ArithmeticMean(IEnumerable<double?> data);

        /// <summary>
        /// Calculates the arithmetic mean from an array of double values.
        /// </summary>
        /// <param name="data">The input data.</param>
        /// <returns>arithmetic mean of the input data</returns>
        double ArithmeticMean(double[] data);

        /// <summary>
        /// Calculates the correlation coefficient.
        /// </summary>
        /// <param name="inputPoints">The input points.</param>
        /// <returns>correlation coefficient of the input data</returns>
        double CorrelationCoefficient(IEnumerable<DoublePoint> inputPoints);

        /// <summary>
        /// Calculates the efficiency scaled in percent.
        /// </summary>
        /// <param name="inputPoints">The input points.</param>
        /// <returns>efficiency scaled in percent</returns>
        double Efficiency(IEnumerable<DoublePoint> inputPoints);

        /// <summary>
        /// Calculates the geometric mean of the given input data.
        /// </summary>
        /// <param name="data">input data</param>
        /// <returns>Geometric mean of the given input data.</returns>
        double GeometricMean(IEnumerable<double?> data);

        /// <summary>
        /// Calculates the efficiency scaled in percent from a given slope.
        /// </summary>
        /// <param name="slope">The slope.</param>
        /// <returns>efficiency scaled in percent</returns>
        double GetEfficiencyFromSlope(double slope);

        /// <summary>
        /// Calculates the slope from a given efficiency scaled in percent.
        /// </summary>
        /// <param name="efficiency">Efficiency scaled in percent.</param>
        /// <returns>slope</returns>
        double GetSlopeFromEfficiency(double efficiency);

        /// <summary>
        /// Calculates the slope of the given point set.
        /// </summary>
        /// <param name="inputPoints">The input points.</param>
        /// <returns>slope of the given point set</returns>
        double Slope(IEnumerable<DoublePoint> inputPoints);

        /// <summary>
        /// Calculates the standard deviation for a given population array of double.
        /// </summary>
        /// <param name="data">The input data.</param>
        /// <returns>standard deviation for a given population array of double</returns>
        double StandardDeviationForPopulation(IEnumerable<double> data);

        /// <summary>
        /// Calculates the standard deviation for a given sample set array of double.
        /// </summary>
        /// <param name="data">The input data.</param>
        /// <returns>standard deviation for a given sample set array of double</returns>
        double StandardDeviationForSample(IEnumerable<double> data);

        /// <summary>
        /// Calculates the least-square regression assuming the x-values are known and the y-values have some error.
        /// </summary>
        /// <param name="inputPoints">The input points.</param>
        /// <returns>least-square regression assuming the x-values are known and the y-values have some error.</returns>
        double StandardErrorOfEstimate(IEnumerable<DoublePoint> inputPoints);

        /// <summary>
        /// Calculates the trend line.
        /// </summary>
        /// <param name="inputPoints">The input points.</param>
        /// <returns>trend line using the least-squares method from a given set of input points</returns>
        IEnumerable<DoublePoint> TrendLine(IEnumerable<DoublePoint> inputPoints);

        /// <summary>
        /// Calculates the trend line.
        /// </summary>
        /// <param name="inputPoint">The input point.</param>
        /// <param name="efficiency">The efficiency scaled in percent</param>
        /// <returns>trend line using the least-squares method from a given single points, and the efficency in percent.</returns>
        IEnumerable<DoublePoint> TrendLine(DoublePoint inputPoint, double efficiency);

        /// <summary>
        /// Calculates the variance for a given population data set of double.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>
        /// variance for a given population data set of double
        /// </returns>
        double VarianceForPopulation(IEnumerable<double> data);

        /// <summary>
        /// Calculates the variance for a given sample data set of double.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>
        /// variance for a given sample data set of double
        /// </returns>
        double VarianceForSample(IEnumerable<double> data);

        /// <summary>
        /// Calculates the predicted x from a given set of points and a y value.
        /// </summary>
        /// <param name="inputPoints">The input points.</param>
        /// <param name="yValue">The y value.</param>
        /// <returns>predicted x from a given set of points and a y value</returns>
        double XPredicted(IEnumerable<DoublePoint> inputPoints, double yValue);

        /// <summary>
        /// Calculates the predicted x from a given point, a predicted y value and a predefined efficiency.
        /// </summary>
        /// <param name="inputPoint">The input point.</param>
        /// <param name="yValue">The y value.</param>
        /// <param name="efficiency">The efficiency scaled in percent</param>
        /// <returns>predicted x from a given point, a predicted y value and a predefined efficiency</returns>
        double XPredicted(DoublePoint inputPoint, double yValue, double efficiency);

        /// <summary>
        /// Calculates the predicted x from a given y value, the intercept and the slope
        /// </summary>
        /// <param name="yValue">The y value.</param>
        /// <param name="yIntercept">The y intercept.</param>
        /// <param name="slope">The slope.</param>
        /// <returns>predicted x from a given y value, the intercept and the slope</returns>
        double XPredicted(double yValue, double yIntercept, double slope);

        /// <summary>
        /// Calculates the intercept.
        /// </summary>
        /// <param name="inputPoints">The input points.</param>
        /// <returns>intercept from a set of given input points</returns>
        double YIntercept(IEnumerable<DoublePoint> inputPoints);

        /// <summary>
        /// Calculates the predicted y from a given set of points.
        /// </summary>
        /// <param name="inputPoints">The input points.</param>
        /// <returns>predictesd y from a given set of input points</returns>
        IEnumerable<double> YPredicted(IEnumerable<DoublePoint> inputPoints);

        /// <summary>
        /// Calculates the predicted y from a given set of input points and a x value.
        /// </summary>
        /// <param name="inputPoints">The input points.</param>
        /// <param name="xValue">The x value.</param>
        /// <returns>predictesd y from a given set of input points and a x value</returns>
        double YPredicted(IEnumerable<DoublePoint> inputPoints, double xValue);

        /// <summary>
        /// Calculates the predicted y from a given point, the x value  and a predefined efficiency
        /// </summary>
        /// <param name="inputPoint">The input point.</param>
        /// <param name="xValue">The x value.</param>
        /// <param name="efficiency">The efficiency scaled in percent.</param>
        /// <returns>predicted y.</returns>
        double YPredicted(DoublePoint inputPoint, double xValue, double efficiency);

        /// <summary>
        /// Calculates the mean curve from a collection of point collections with equal point count
        /// </summary>
        /// <param name="curvePoints">a collection of enumerables with equal count of points</param>
        /// <returns>an IEnumerable of points represent the mean curve</returns>
        IEnumerable<DoublePoint> CalculateMeanCurve(IEnumerable<IEnumerable<DoublePoint>> curvePoints);
    }
}
