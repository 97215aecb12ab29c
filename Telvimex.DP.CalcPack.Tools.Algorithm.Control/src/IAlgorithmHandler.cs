using System.Collections.Generic;
using Telvimex.DP.CalcPack.AdfConfiguration.Parser;
using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;
using Telvimex.DP.CalcPack.Tools.Data;

namespace Telvimex.DP.CalcPack.Tools.Algorithm.Control
{
    /// <summary>
    /// Wrap the algorithm
    /// </summary>
    public interface IAlgorithmHandler
    {

        /// <summary>
        /// Load the algorithm described by the library definition
        /// </summary>
        /// <param name="libraryDefinition">library definition</param>
        /// <returns>Returns the loaded algorithm template information if successful otherwise null.</returns>
        AlgorithmTemplate LoadAlgorithm(LibraryDefinition libraryDefinition);

        /// <summary>
        /// Retrieve Algorithm Template
        /// </summary>
        /// <param name="assemblyFullName">assembly full name</param>
        /// <param name="algoName">algorithm name</param>
        KeyValuePair<IAlgorithm, AlgorithmTemplate> GetAlgorithm(string assemblyFullName, string algoName);
    }
}
