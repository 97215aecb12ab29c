namespace Telvimex.LC120.Analysis.QualDetection.Services
{
    using Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionCalculated;
    using Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionGeneral;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// Used to deserialize qual detection module data.
    /// </summary>
    public interface IQualDetectionDataModelDeserializer
    {
        /// <summary>
        /// Deserializes the general data.
        /// </summary>
        /// <param name="moduleData">The module data.</param>
        /// <returns>The <see cref="qualDetectionDataModelGeneralType"/>.</returns>
        qualDetectionDataModelGeneralType DeserializeGeneralData(ModuleData moduleData);

        /// <summary>
        /// Deserializes the calculated data.
        /// </summary>
        /// <param name="moduleData">The module data.</param>
        /// <returns>The <see cref="qualDetectionDataModelCalculatedType"/>.</returns>
        qualDetectionDataModelCalculatedType DeserializeCalculatedData(ModuleData moduleData);
    }
}
