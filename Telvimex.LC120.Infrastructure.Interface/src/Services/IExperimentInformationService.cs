using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    /// <summary>
    /// The experiment informations service is responsible to deliver common information about experiments.
    /// </summary>
    public interface IExperimentInformationService
    {
        /// <summary>
        /// Gets a value indicating whether the given experiment was createde in a cloud environment
        /// </summary>
        /// <param name="domainModelContainer">The domainModelContainer.</param>
        /// <param name="experimentFilePath">The experiment file path.</param>
        /// <returns>true if the domainModelContainer has comefrom a thirdparty system; otherwise false.</returns>
        bool IsThirdParty(DomainModelContainer domainModelContainer, string experimentFilePath);

        /// <summary>
        /// Gets the IdField of plate for this container or null
        /// </summary>
        /// <param name="domainModelContainer">The domainModelContainer.</param>
        /// <returns>IdField of plate for the given container or null</returns>
        string GetPlateId(DomainModelContainer domainModelContainer);

        /// <summary>
        /// Reports whether the container carries experiment data. A definition is an experiment
        /// without data, and the definition loaders reject files that contain data. GetDyeNames
        /// returns names in arbitrary order, so pass them through OrderDyesByWaveLength wherever
        /// wavelength order matters.
        /// </summary>
        bool HasExperimentData(DomainModelContainer domainModelContainer);

        /// <summary>
        /// Gets the dye count for current global configuration setting.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <returns>dye count for the given dye set</returns>
        int GetDyeCount(DimExperiment experiment);

        /// <summary>
        /// Gets the array of dye names in arbitrary order for current global configuration setting.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <returns>array of dye names</returns>
        string[] GetDyeNames(DimExperiment experiment);

        /// <summary>
        /// Returns the dye names ordered by wave length.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <param name="dyeNames">The dye names to order.</param>
        /// <returns>dye names ordered by wave length</returns>
        string[] OrderDyesByWaveLength(DimExperiment experiment, string[] dyeNames);
    }
}
