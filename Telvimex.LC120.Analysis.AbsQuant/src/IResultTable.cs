namespace Telvimex.LC120.Analysis.AbsQuant
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using Telvimex.LC120.Analysis.AbsQuant.DataModel;

    /// <summary>
    /// The resulte table interface.
    /// </summary>
    public interface IResultTable
    {
        /// <summary>
        /// Gets or sets AbsQuantWorkItemController.
        /// </summary>
        AbsQuantWorkItemController AbsQuantWorkItemController { get; set; }

        /// <summary>
        /// The handle losing focus.
        /// </summary>
        void HandleLosingFocus();

        /// <summary>
        /// The select series.
        /// </summary>
        /// <param name="graphIds">
        /// The graph ids.
        /// </param>
        void SelectSeries(IEnumerable<Guid> graphIds);

        /// <summary>
        /// The set data source.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="dyeOrderDefinition">
        /// The dye order definition.
        /// </param>
        void SetDataSource(BindingList<AbsQuantDataSource> data, IEnumerable<string> dyeOrderDefinition);

        /// <summary>
        /// The set statistical data source.
        /// </summary>
        /// <param name="absQuantStatisticalDataSource">
        /// The abs quant statistical data source.
        /// </param>
        /// <param name="dyeOrderDefinition">
        /// The dye order definition.
        /// </param>
        void SetStatisticalDataSource(BindingList<AbsQuantStatisticalRow> absQuantStatisticalDataSource, IEnumerable<string> dyeOrderDefinition);
    }
}
