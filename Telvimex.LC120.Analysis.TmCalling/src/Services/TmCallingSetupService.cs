using System;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Analysis.TmCalling.Properties;

namespace Telvimex.LC120.Analysis.TmCalling.Services
{
    /// <summary>
    /// TmCalling setup service.
    /// </summary>
    public class TmCallingSetupService : AnalysisSetupProvider, ITmCallingSetupService
    {
        /// <summary>
        /// Gets melting step number if analysis has more than one melting step.
        /// </summary>
        /// <param name="experiment">Experiment.</param>
        /// <param name="meltingStepNumber">Melting step number.</param>
        /// <returns>
        /// True if user confirm selection,
        /// False if user break operation.
        /// </returns>
        public bool GetMeltingStepNumber(DimExperiment experiment, out int? meltingStepNumber)
        {
            // Checked here so the caller gets an ArgumentNullException naming this method's
            // parameter.
            if (experiment == null)
            {
                throw new ArgumentNullException("experiment");
            }

            // The base provider shows the step selection to the user with this module's prompt
            // text; false means the user cancelled.
            return
                base.GetMeltingStepNumber(experiment, Resources.MeltingStepSelectionText, out meltingStepNumber);
        }
    }
}
