/*
 * Contract for a view fed a bindable list of raw data rows and a dye order, holding an analytical
 * views controller.
 */
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telvimex.LC120.RawData
{
    public interface IAmplificationFluorescenceCycleView
    {
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

        void SetDataSource(BindingList<RawDataSource> data, IEnumerable<string> dyeOrderDefinition);
    }
}
