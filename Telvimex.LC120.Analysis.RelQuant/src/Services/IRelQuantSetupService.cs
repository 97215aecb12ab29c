using System;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Analysis.RelQuant.Services
{
    /// <summary>
    /// Provides access to experiment<->setup interactions which are specific to relative quantification.
    /// </summary>
    public interface IRelQuantSetupService
    {
        /// <summary>
        /// Evaluates if the given experiment has got a defined melting step and returns its number.
        /// </summary>
        /// <param name="experiment">The experiment to get the melting step from.</param>
        /// <param name="meltingStepNumber">The melting step number.</param>
        /// <returns>Indicates whether the experiment has got defined at least one melting step.</returns>
        bool GetMeltingStepNumber(DimExperiment experiment, out Int32? meltingStepNumber);
    }
}
