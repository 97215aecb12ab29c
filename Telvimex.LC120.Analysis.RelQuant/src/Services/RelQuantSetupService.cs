/*
 * Looks up an experiment's melting step number by rejecting a null experiment and then handing the
 * lookup to the inherited provider, along with a resource text.
 */
using System;
using Telvimex.LC120.Analysis.RelQuant.Properties;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Analysis.RelQuant.Services
{
    public class RelQuantSetupService : AnalysisSetupProvider, IRelQuantSetupService
    {
        public bool GetMeltingStepNumber(DimExperiment experiment, out int? meltingStepNumber)
        {
            // A null experiment throws here, so the inherited lookup is never called with null.
            if (experiment == null)
            {
                throw new ArgumentNullException("experiment");
            }
            // Both the bool result and the out value come unchanged from the inherited overload.
            return base.GetMeltingStepNumber(experiment, Resources.MeltingSelectionText, out meltingStepNumber);
        }
    }
}
