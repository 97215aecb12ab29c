namespace Telvimex.LC120.Analysis.EndpointGenotyping.Services
{
    using System;

    /// <summary>
    /// Calculates the endpoint fluorescence of a graph at a chosen cycle from its processed
    /// (baseline corrected) curve, as the endpoint fluorescence at the last cycle is.
    /// </summary>
    public class EndpointFluorescenceCalculator : IEndpointFluorescenceCalculator
    {
        /// <summary>
        /// Gets the endpoint fluorescence at the cycle.
        /// </summary>
        /// <param name="cycle">The cycle (1 based).</param>
        /// <param name="parameters">What the fluorescence of the graph is calculated from.</param>
        /// <returns>The endpoint fluorescence, or null if the graph has none at that cycle.</returns>
        public double? GetEndpointFluorescence(int cycle, EndpointGenotypingEpfCalculationParameters parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            double fluorescence;
            if (parameters.TryGetFluorescence(cycle, out fluorescence))
            {
                return fluorescence;
            }

            return null;
        }
    }
}
