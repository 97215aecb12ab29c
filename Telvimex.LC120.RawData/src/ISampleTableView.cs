/*
 * Contract for the sample table view: bindable raw data rows with a dye order, selection of series
 * by graph ID, and a losing-focus hook.
 */
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace Telvimex.LC120.RawData
{
    public interface ISampleTableView
    {
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

        void HandleLosingFocus();

        void SelectSeries(IEnumerable<Guid> graphIds);

        void SetDataSource(BindingList<RawDataSource> dataSource, IEnumerable<string> dyeOrderDefinition);
    }
}
