using System.Collections.Generic;
using System.Data;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.BatchExporter.Interface
{
    /// <summary>
    /// Represents an entity that supports the batch-export.
    /// </summary>
    public interface IBatchExportable
    {
        /// <summary>
        /// Exports the processor-dependent task-related results for the given analysis data.
        /// </summary>
        /// <param name="domainModelContainer">Contains a DomainModelFacade instance for each DomainModel.</param>
        /// <param name="analysisName">Name of the analysis with which the data is associated.</param>
        /// <param name="analysisData">An analysis data that matches the filter of the additional-result-element.</param>
        /// <param name="batchResultType">The type of the given task result to export.</param>
        /// <param name="dataTable">Defines an in-memory cache of data.</param>
        /// <param name="globalConfigurationService">A service that provides a method to get system-dependent-configurations.</param>
        /// <param name="errors">An error message to be reported.</param>
        int Export(
            DomainModelContainer domainModelContainer,
            string analysisName,
            ModuleData analysisData,
            IBatchResultType batchResultType,
            DataTable dataTable,
            IGlobalConfigurationService globalConfigurationService,
            IList<string> errors);

        /// <summary>
        /// Gets the supported batch result types.
        /// </summary>
        IEnumerable<IBatchResultType> GetSupportedBatchResultTypes();

        /// <summary>
        /// Updates the result table definition.
        /// </summary>
        /// <param name="batchResultType">The type of the given task result to export.</param>
        /// <param name="dataTable">Defines an in-memory cache of data.</param>
        void UpdateResultTableDefinition(IBatchResultType batchResultType, DataTable dataTable);
    }
}
