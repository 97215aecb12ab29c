using System.Diagnostics.CodeAnalysis;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Analysis.Hrm.Services
{
    /// <summary>
    /// Service interface for retrieving analysis setup parameters.
    /// </summary>
    public interface IHrmSetupService
    {
        /// <summary>
        /// Gets the melting step number of the specified experiment.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <param name="meltingStepNumber">The melting step number.</param>
        /// <returns>True if the calculation succeeds, false otherwise.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1021:AvoidOutParameters",
            MessageId = "1#",
            Justification = "By Design"
            )]
        bool GetMeltingStepNumber(DimExperiment experiment, out int? meltingStepNumber);

        /// <summary>
        /// Gets the gene to analyze.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <returns>Gene to analyze</returns>
        string GetGeneToAnalyze(DimExperiment experiment);
    }
}
