namespace Telvimex.LC120.Analysis.AbsQuant.Services
{
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;

    /// <summary>
    /// Abs Quant setup service.
    /// </summary>
    public interface IAbsQuantSetupService
    {
        /// <summary>
        /// Gets the melting step number for specified experiment.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <param name="meltingStepNumber">The melting step number.</param>
        /// <returns>Returns true if melting step was found for experiment, otherwise false.</returns>
        bool GetMeltingStepNumber(DimExperiment experiment, out int? meltingStepNumber);
    }
}
