using System.Collections.Generic;

using Telvimex.LC120.Core;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    /// <summary>
    /// What the endpoint fluorescence of a graph at a chosen cycle is calculated from: the
    /// processed (baseline corrected) fluorescence of each cycle, whose value at the last cycle is
    /// the graph's endpoint fluorescence.
    /// </summary>
    public class EndpointGenotypingEpfCalculationParameters
    {
        private readonly Dictionary<int, double> fluorescenceByCycle = new Dictionary<int, double>();

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointGenotypingEpfCalculationParameters"/> class.
        /// </summary>
        /// <param name="processedCurve">The processed amplification curve (x: cycle, y: fluorescence).</param>
        public EndpointGenotypingEpfCalculationParameters(IEnumerable<DoublePoint> processedCurve)
        {
            foreach (DoublePoint point in processedCurve)
            {
                this.fluorescenceByCycle[(int)point.X] = point.Y;
            }
        }

        /// <summary>
        /// Gets the processed fluorescence at the cycle.
        /// </summary>
        /// <param name="cycle">The cycle (1 based).</param>
        /// <param name="fluorescence">The fluorescence, if the curve has the cycle.</param>
        /// <returns>True if the curve has the cycle.</returns>
        public bool TryGetFluorescence(int cycle, out double fluorescence)
        {
            return this.fluorescenceByCycle.TryGetValue(cycle, out fluorescence);
        }
    }
}
