using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.Interface
{
    /// <summary>
    /// One open analysis of an <see cref="IAnalysisModule"/> (its work item controller).
    /// </summary>
    public interface IAnalysisInstance
    {
        /// <summary>
        /// Gets the analysis' name as the user gave it.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the analysis' data as saved with the experiment.
        /// </summary>
        ModuleData GetSerializedData();
    }
}
