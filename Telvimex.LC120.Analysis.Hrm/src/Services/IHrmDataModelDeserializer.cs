using System.Diagnostics.CodeAnalysis;
using Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmCalculated;
using Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmGeneral;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.Hrm.Services
{
    /// <summary>
    /// HRM module data deserialization interface
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Deserialize", Justification = "Interface provides deserialization")]
    public interface IHrmDataModelDeserializer
    {
        /// <summary>
        /// Deserializes the general data of the data model. This data is available after a raw analysis.
        /// </summary>
        /// <param name="moduleData">Module data serialized as <see cref="ModuleData"/></param>
        /// <returns>Deserialized module data object <see cref="hrmDataModelGeneralType"/></returns>
        hrmDataModelGeneralType DeserializeGeneralData(ModuleData moduleData);

        /// <summary>
        /// Deserializes the calculated data of the data model. This data is available after reanalysis.
        /// </summary>
        /// <param name="moduleData">Module data serialized as <see cref="ModuleData"/></param>
        /// <returns>Deserialized module data object <see cref="hrmDataModelCalculatedType"/></returns>
        hrmDataModelCalculatedType DeserializeCalculatedData(ModuleData moduleData);
    }
}
