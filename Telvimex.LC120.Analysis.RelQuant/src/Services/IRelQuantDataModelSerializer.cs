using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.RelQuant.Services
{
    /// <summary>
    /// Analysis model serializer service for the relative quantification analysis.
    /// </summary>
    public interface IRelQuantDataModelSerializer
    {
        /// <summary>
        /// Serializes the given relative quantification data model into module data.
        /// </summary>
        /// <param name="dataModel">The data model to serialize.</param>
        /// <returns>The serialized module data.</returns>
        ModuleData Serialize(RelQuantDataModel dataModel);
    }
}
