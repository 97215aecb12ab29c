using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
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
        /// Fills the replicate of every data source: the wells of one replicate group (as
        /// <see cref="Common.Extensions.GetFactGraphsByReplicate"/> gives them) get the position of
        /// the group's first well, e.g. "A1"; a well that is not replicated gets none.
        /// </summary>
        /// <param name="dataSources">The data sources.</param>
        /// <param name="replicates">The fact graphs of each replicate group.</param>
        /// <param name="plateSize">The plate size, to name the positions.</param>
        public static void FillReplicateData<T>(this IEnumerable<T> dataSources, Dictionary<string, IEnumerable<FactGraph>> replicates, Size plateSize)
            where T : DataSourceBase, IReplicateProvider
        {
            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            if (replicates == null)
            {
                throw new ArgumentNullException("replicates");
            }

            Dictionary<Guid, T> dataSourcesByGraph = dataSources.GroupBy(d => d.GraphId).ToDictionary(g => g.Key, g => g.First());
            foreach (IEnumerable<FactGraph> group in replicates.Values)
            {
                FactGraph[] graphs = group.ToArray();
                // A group holds one graph per dye of each of its wells, so it is a replicate group
                // only when it spans more than one well.
                string replicate = null;
                if (graphs.Select(g => g.DimReaction).Distinct().Count() > 1)
                {
                    replicate = NumberToPositionConverter.Convert(GetGeneName<T>(graphs[0]), plateSize);
                }

                foreach (FactGraph graph in graphs)
                {
                    T dataSource;
                    if (dataSourcesByGraph.TryGetValue(graph.ID, out dataSource))
                    {
                        dataSource.Replicate = replicate;
                    }
                }
            }
        }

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
