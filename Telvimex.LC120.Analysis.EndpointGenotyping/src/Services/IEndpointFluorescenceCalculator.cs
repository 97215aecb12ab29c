namespace Telvimex.LC120.Analysis.EndpointGenotyping.Services
{
    /// <summary>
    /// Calculates the endpoint fluorescence of a graph at a chosen cycle.
    /// </summary>
    public interface IEndpointFluorescenceCalculator
    {
        /// <summary>
        /// Gets the endpoint fluorescence at the cycle.
        /// </summary>
        /// <param name="cycle">The cycle (1 based).</param>
        /// <param name="parameters">What the fluorescence of the graph is calculated from.</param>
        /// <returns>The endpoint fluorescence, or null if the graph has none at that cycle.</returns>
        double? GetEndpointFluorescence(int cycle, EndpointGenotypingEpfCalculationParameters parameters);
    }
}
