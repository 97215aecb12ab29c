using System.Collections.Generic;

namespace Telvimex.LC120.Analysis.Interface.Services
{
    /// <summary>
    /// The analysis host's register of analysis modules.
    /// </summary>
    public interface IAnalysisModuleRegistration
    {
        /// <summary>
        /// Registers an analysis module.
        /// </summary>
        void RegisterAnalysisModule(IAnalysisModule analysisModule);

        /// <summary>
        /// Gets the registered modules, in the order they were registered.
        /// </summary>
        IEnumerable<IAnalysisModule> GetRegisteredAnalysisModules();
    }
}
