namespace Telvimex.LC120.Analysis.AbsQuant.Services
{
    using Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantCalculated;
    using Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantGeneral;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// Used to deserialize abs quant module data.
    /// </summary>
    public interface IAbsQuantDataModelDeserializer
    {
        /// <summary>
        /// The deserialize general data.
        /// </summary>
        /// <param name="moduleData">
        /// The module data.
        /// </param>
        /// <returns>
        /// The <see cref="absQuantDataModelGeneralType"/>.
        /// </returns>
        absQuantDataModelGeneralType DeserializeGeneralData(ModuleData moduleData);

        /// <summary>
        /// The deserialize calculated data.
        /// </summary>
        /// <param name="moduleData">
        /// The module data.
        /// </param>
        /// <returns>
        /// The <see cref="absQuantDataModelCalculatedType"/>.
        /// </returns>
        absQuantDataModelCalculatedType DeserializeCalculatedData(ModuleData moduleData);
    }
}
