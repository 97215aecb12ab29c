using System;
using Telvimex.LC120.Analysis.AbsQuant.Properties;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Analysis.AbsQuant.Services
{
    /// <summary>
    /// Abs Quant setup service: asks for the melting step of a new analysis.
    /// </summary>
    public class AbsQuantSetupService : AnalysisSetupProvider, IAbsQuantSetupService
    {
        /// <summary>
        /// Gets the melting step number for specified experiment; with more than one melting step the
        /// user picks one.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <param name="meltingStepNumber">The melting step number, null without melting steps.</param>
        /// <returns>False when the user cancelled the choice, otherwise true.</returns>
        public bool GetMeltingStepNumber(DimExperiment experiment, out int? meltingStepNumber)
        {
            if (experiment == null)
            {
                throw new ArgumentNullException("experiment");
            }

            return base.GetMeltingStepNumber(experiment, Resources.MeltingSelectionText, out meltingStepNumber);
        }
    }
}
