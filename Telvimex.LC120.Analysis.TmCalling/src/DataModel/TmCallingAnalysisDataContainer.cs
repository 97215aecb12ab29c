using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmCallingGeneral;
using Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmCallingCalculated;

namespace Telvimex.LC120.Analysis.TmCalling.DataModel
{
    /// <summary>
    /// Serves as data container for the Tm Calling analysis data serialization/deserialization.
    /// </summary>
    public class TmCallingAnalysisDataContainer : AnalysisDataContainer<TmCallingDataSource>
    {
        /// <summary>
        /// Schema objects as read during load; null for a new analysis.
        /// </summary>
        public tmDataModelGeneralType GeneralLoadedData { get; set; }
        public tmDataModelCalculatedType CalculatedLoadedData { get; set; }
    }
}
