using Telvimex.LC120.Infrastructure.Common.Analysis.Quant;
using Telvimex.LC120.Infrastructure.Common.Controls.StandardCurves;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.Infrastructure.Common.DataModel
{
    /// <summary>
    /// extensions for linq
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// returns clear gene name without graph details
        /// </summary>
        private static string GetGeneName<T>(FactGraph graph)
            where T : DataSourceBase, IReplicateProvider
        {
            // Reads the name through DimReaction and DimPosition. A null graph, or a null link in
            // that chain, throws NullReferenceException.
            return graph.DimReaction.DimPosition.Name;
        }
    }
}
