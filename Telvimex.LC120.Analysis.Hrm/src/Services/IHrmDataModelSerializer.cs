using System.Diagnostics.CodeAnalysis;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.Hrm.Services
{
    /// <summary>
    /// HRM module data serialization interface
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Serialize", Justification = "Interface provides serialization")]
    public interface IHrmDataModelSerializer
    {
        /// <summary>
        /// Serializes the specified data model.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <returns>Serialized module data</returns>
        ModuleData Serialize(HrmDataModel dataModel);
    }
}
