namespace Telvimex.LC120.Analysis.EndpointGenotyping.Services
{
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// Used to serialize the Endpoint Genotyping data model into module data (saved with the experiment).
    /// </summary>
    public interface IEpgDataModelSerializer
    {
        /// <summary>
        /// Serializes the data model.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <returns>The module data holding the general and the calculated part.</returns>
        ModuleData Serialize(EndpointGenotypingDataModel dataModel);
    }
}
