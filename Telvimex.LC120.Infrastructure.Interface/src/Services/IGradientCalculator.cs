using System.Collections.Generic;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    /// <summary>
    /// The GradientCalculator is responsible to calculate gradient points for any given tMean or tGrad
    /// The gradient temperature definition for a plate is:
    /// 96-well: 30.0-15/cycle-30.0
    /// 384-well: 12.5 - 6.25/cycle - 12.5
    /// This means it has 96 different gradient temperatures and 384 different - and all of these can
    /// differ in tMean and tGrad
    /// If the input is out of the definable range (double.NAN) the output will be double.NAN
    /// </summary>
    public interface IGradientCalculator
    {
        /// <summary>
        /// Returns the gradients temperature for the specified tMean and tGrad.
        /// </summary>
        /// <param name="tMin">minimal temperature to get gradient points for</param>
        /// <param name="tMax">maximal temperature to get gradient points for</param>
        /// <returns>Gradient temperature for specified column</returns>
        IEnumerable<DoublePoint> CalculateGradient(double tMin, double tMax);

        /// <summary>
        /// Returns the gradients temperature for the specified column witch tMean and tGrad.
        /// </summary>
        /// <param name="column">Column to get the gradient for</param>
        /// <param name="tMean">The mean temperature.</param>
        /// <param name="tGrad">The gross temperature.</param>
        /// <returns>Gradient temperature for specified column</returns>
        double CalculateGradientColumn(int column, double tMean, double tGrad);
    }
}
