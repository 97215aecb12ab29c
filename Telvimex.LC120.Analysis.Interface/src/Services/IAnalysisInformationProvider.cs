using System;
using System.Collections.Generic;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Analysis.Interface.Services
{
    /// <summary>
    /// Reads the analyses saved with an experiment (without opening them).
    /// </summary>
    public interface IAnalysisInformationProvider
    {
        /// <summary>
        /// Gets the saved data of the given analyses, by analysis id.
        /// </summary>
        Dictionary<Guid, ModuleData> GetAnalysisData(DomainModelContainer domainModelContainer, string experimentId, IEnumerable<Guid> analysisIds);

        /// <summary>
        /// Gets the analyses saved with the experiment; problems found are added to errors.
        /// </summary>
        IEnumerable<DimAnalysis> GetAnalysisInstances(DomainModelContainer domainModelContainer, string experimentId, IList<string> errors);
    }
}
