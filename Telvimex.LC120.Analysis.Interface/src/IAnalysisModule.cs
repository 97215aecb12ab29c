using System.Collections.Generic;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Analysis.Interface
{
    /// <summary>
    /// An analysis module (Abs Quant, Rel Quant, HRM...), registered with the analysis host
    /// through <see cref="Services.IAnalysisModuleRegistration"/>. The host lists the registered
    /// modules, opens analyses of them in the experiment's analysis workspace and saves each
    /// analysis' data with the experiment.
    /// </summary>
    public interface IAnalysisModule
    {
        /// <summary>
        /// Gets the module's identifier, stored as the type of each of its analyses.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the name shown to the user.
        /// </summary>
        string AnalysisName { get; }

        /// <summary>
        /// Tells whether the experiment has the data this analysis needs.
        /// </summary>
        bool CanPerformAnalysis(DimExperiment experiment);

        /// <summary>
        /// Opens an analysis of this module in the given workspace of the analysis work item.
        /// </summary>
        /// <returns>true when the analysis was added.</returns>
        bool AddAnalysis(string experimentId, string analysisWorkItemId, string analysisWorkspaceId, string analysisName, string analysisId, ModuleData instanceData);

        /// <summary>
        /// Closes the analysis with the given id.
        /// </summary>
        void RemoveAnalysis(string experimentId, string analysisInstanceId);

        /// <summary>
        /// Gets the data of the analysis to be saved with the experiment.
        /// </summary>
        ModuleData GetInstanceData(string experimentId, string analysisInstanceId);

        /// <summary>
        /// Gets the open analyses of this module in the experiment.
        /// </summary>
        IEnumerable<IAnalysisInstance> GetAnalysisInstances(string experimentId);
    }
}
