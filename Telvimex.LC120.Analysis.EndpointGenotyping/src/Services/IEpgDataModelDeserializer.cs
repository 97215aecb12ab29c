namespace Telvimex.LC120.Analysis.EndpointGenotyping.Services
{
    using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgCalculated;
    using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgGeneral;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// Used to deserialize Endpoint Genotyping module data.
    /// </summary>
    public interface IEpgDataModelDeserializer
    {
        /// <summary>
        /// Deserializes the general part (user data and layout) of the module data.
        /// </summary>
        /// <param name="moduleData">The module data.</param>
        /// <returns>The general data, or null when the module data has none.</returns>
        epgDataModelGeneralType DeserializeGeneralData(ModuleData moduleData);

        /// <summary>
        /// Deserializes the calculated part (results) of the module data.
        /// </summary>
        /// <param name="moduleData">The module data.</param>
        /// <returns>The calculated data, or null when the module data has none.</returns>
        epgDataModelCalculatedType DeserializeCalculatedData(ModuleData moduleData);
    }
}
