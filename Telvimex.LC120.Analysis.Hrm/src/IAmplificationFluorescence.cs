/*
 * Contract for a chart view that takes the controller reference and an HrmDataModel, and can
 * render its current chart as a Bitmap for export.
 */
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using System.Drawing;

namespace Telvimex.LC120.Analysis.Hrm
{
    public interface IAmplificationFluorescence
    {
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

        void SetChartData(HrmDataModel dataModel);

        /// <summary>
        /// Creates the chart bitmap.
        /// </summary>
        Bitmap CreateChartBitmap();
    }
}
