using System;
using System.Collections.Generic;
using System.ComponentModel;
using Telvimex.LC120.Analysis.QualDetection.DataModel;

namespace Telvimex.LC120.Analysis.QualDetection
{
    /// <summary>
    /// Interface defining the functionality required by the table view to present the results.
    /// </summary>
    public interface IResultTableView
    {
        /// <summary>
        /// Implementations may ignore null assignments, as ResultTableView does.
        /// </summary>
        QualDetectionWorkItemController QualDetectionWorkItemController { get; set; }

        /// <summary>
        /// Handles the LosingFocus events.
        /// </summary>
        void HandleLosingFocus();

        /// <summary>
        /// Selects/highlights the series reference by <paramref name="graphIds"/>
        /// </summary>
        /// <param name="graphIds">The series ids.</param>
        void SelectSeries(IEnumerable<Guid> graphIds);

        /// <summary>
        /// Performs the binding of the <paramref name="data"/> to the <see cref="ResultGridControl"/>.
        /// </summary>
        /// <param name="data">The data to bind.</param>
        /// <param name="dyeOrderDefinition">The dyes ordered</param>
        void SetDataSource(BindingList<QualDetectionDataSource> data, IEnumerable<string> dyeOrderDefinition);
    }
}
