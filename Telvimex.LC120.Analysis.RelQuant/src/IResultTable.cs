using System.Collections.Generic;
using System.ComponentModel;

using Telvimex.LC120.Analysis.RelQuant.DataModel;

namespace Telvimex.LC120.Analysis.RelQuant
{
    /// <summary>
    /// This interface represents the view for displaying the result table.
    /// </summary>
    public interface IResultTable
    {
        /// <summary>
        /// Set by the result table presenter when the view becomes ready.
        /// </summary>
        RelQuantWorkItemController RelQuantWorkItemController { get; set; }

        /// <summary>
        /// Called on both the global and the per-analysis losing focus events, so it must tolerate
        /// being called repeatedly.
        /// </summary>
        void HandleLosingFocus();

        /// <summary>
        /// Selects the series.
        /// </summary>
        /// <param name="graphIds">The graph ids.</param>
        void SelectSeries(IEnumerable<System.Guid> graphIds);

        /// <summary>
        /// Sets the data source.
        /// </summary>
        /// <param name="data">The data.</param>
        void SetDataSource(BindingList<RelQuantDataSource> data, IEnumerable<string> dyeOrderDefinition);

        /// <summary>
        /// Sets the statistical data source.
        /// </summary>
        /// <param name="relQuantStatisticalDataSource">The relative quantification statistical data source.</param>
        void SetStatisticalDataSource(BindingList<RelQuantStatisticalRow> relQuantStatisticalDataSource, IEnumerable<string> dyeOrderDefinition);
    }
}
