/*
 * Implemented by ShiftedDerivatives and driven by ShiftedDerivativesPresenter, which sets the dye
 * order and then the chart data during OnViewReady; the controller property is forwarded, and
 * CreateChartBitmap renders the chart for export.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.Hrm
{
    public interface IShiftedDerivatives
    {
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }


        void SetChartData(BindingList<HrmDataSource> data, HrmSettings settings);

        /// <summary>
        /// Sets the dye order definition.
        /// </summary>
        /// <param name="dyeOrderDefinition">The dye order definition.</param>
        void SetDyeOrderDefinition(IEnumerable<string> dyeOrderDefinition);

        Bitmap CreateChartBitmap();
    }
}
