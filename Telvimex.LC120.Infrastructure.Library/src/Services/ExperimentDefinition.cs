using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// Turns a loaded experiment into the definition of a new one ("new from existing", "new from
    /// template"): programmes, detection format, plate and samples stay; raw data, run events,
    /// the run's dates and instrument, calculated values and the modules' calculated data go.
    /// The experiment gets a new id (its module data moves with it).
    /// </summary>
    internal static class ExperimentDefinition
    {
        public static DomainModelContainer Copy(DomainModelContainer container)
        {
            DimExperiment experiment = container.Experiment;
            if (experiment == null)
            {
                return container;
            }

            foreach (DimRun run in experiment.DimRun)
            {
                run.RunDate = null;
                run.RunEndDate = null;
                run.RunAbortDate = null;
                run.Instrument = null;
                run.InstrumentSoftware = null;
                run.InstrumentSoftwareVersion = null;
                run.CalculationAlgoSignature = null;
                foreach (FactRunEvent runEvent in run.FactRunEvents.ToArray())
                {
                    runEvent.DimPositions.Clear();
                    run.FactRunEvents.Remove(runEvent);
                }
            }
            foreach (FactGraph graph in experiment.DimReaction.SelectMany(r => r.FactGraph))
            {
                graph.FactAmplificationValue.Clear();
                graph.FactMeltingValue.Clear();
                graph.FactMeltingFirstDerivativeValue.Clear();
                graph.QantificationCycle = null;
                graph.QuantificationFluorescence = null;
                graph.EndPointFluorescence = null;
                graph.QuantityBasedOnStandards = null;
                graph.CalculatedCall = null;
                graph.Slope = null;
                graph.IsExcluded = null;
                graph.ExcludingReason = null;
            }

            string oldId = experiment.ExperimentId;
            string newId = Guid.NewGuid().ToString();
            experiment.ExperimentId = newId;
            if (oldId != null)
            {
                container.UpdateExperimentId(oldId, newId);
            }
            Dictionary<string, ModuleData> modules = container.GetModulesDataForExperiment(newId);
            if (modules != null)
            {
                foreach (ModuleData data in modules.Values.Where(m => m != null))
                {
                    data.CalculatedData = null;
                }
            }

            container.CalculationPerformed = false;
            container.HasNewCalculatedValues = false;
            container.CreatedFromExisting = true;
            return container;
        }
    }
}
