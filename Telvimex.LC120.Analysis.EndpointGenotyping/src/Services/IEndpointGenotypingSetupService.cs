namespace Telvimex.LC120.Analysis.EndpointGenotyping.Services
{
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;

    /// <summary>
    /// Endpoint Genotyping setup service.
    /// </summary>
    public interface IEndpointGenotypingSetupService
    {
        /// <summary>
        /// Gets the two dyes of the experiment to analyze (asks the user when there are more than two).
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <param name="dyes">The dyes ordered by wavelength, or null when there are none to analyze.</param>
        /// <returns>False if the user cancelled the choice, otherwise true.</returns>
        bool GetDyesForAnalysis(DimExperiment experiment, out string[] dyes);
    }
}
