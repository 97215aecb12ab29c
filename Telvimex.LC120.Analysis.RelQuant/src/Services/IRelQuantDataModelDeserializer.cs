using Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantCalculated;
using Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantGeneral;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.RelQuant.Services
{
    /// <summary>
    /// Analysis model deserializer service for the relative quantification analysis.
    /// </summary>
    public interface IRelQuantDataModelDeserializer
    {
        /// <summary>
        /// Deserializes the general data of the relative quantification data model from the given module data.
        /// </summary>
        /// <param name="moduleData">Module data to read the general data model from. </param>
        /// <returns>The deserialized general data of the relative quantification data model. </returns>
        relQuantDataModelGeneralType DeserializeGeneralData(ModuleData moduleData);

        /// <summary>
        /// Deserializes the calculated data of the relative quantification data model from the given module data.
        /// </summary>
        /// <param name="moduleData">Module data to read the calculated data model from. </param>
        /// <returns>The deserialized calculated data of the relative quantification data model. </returns>
        relQuantDataModelCalculatedType DeserializeCalculatedData(ModuleData moduleData);
    }
}
