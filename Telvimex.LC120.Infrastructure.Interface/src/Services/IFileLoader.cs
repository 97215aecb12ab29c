using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    /// <summary>
    /// Provides access to Experiment Definitions, equals Experiments without Data. 
    /// If an experiment with Data is provided, InvalidFileFormatException is thrown. 
    /// Intended to be used to access ExperimentTemplates, Clinical- and Analytical-Definitions.
    /// </summary>
    public interface IFileLoader
    {
        /// <summary>
        /// Loads the file and ensures readonly-constraint if requested.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="mappingResolver">The RDML mapping resolver.</param>
        /// <param name="loadAsReadOnly">if set to <c>true</c> [load as read only].</param>
        /// <returns>Returns a <see cref="DomainModelContainer"/> containing the experiment, if the file 
        /// contains an Algorithm Definition File.</returns>
        DomainModelContainer LoadFile(string filePath, IRdmlMappingResolver mappingResolver, bool loadAsReadOnly);

        /// <summary>
        /// Loads a definition without a read-only option. Under this contract, a file that contains
        /// experiment data is rejected with InvalidFileFormatException rather than loaded.
        /// </summary>
        DomainModelContainer LoadDefinitionFromFile(string filePath, IRdmlMappingResolver mappingResolver);
    }
}
