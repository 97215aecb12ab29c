using Telvimex.LC120.Analysis.Hrm.DataModel;

using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using System.Drawing;

namespace Telvimex.LC120.Analysis.Hrm
{
    /// <summary>
    /// Melting peak chart view, fed with the whole data model and exportable as a bitmap.
    /// </summary>
    public interface IMeltingPeaks
    {
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

        /// <summary>
        /// Sets the chart data.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        void SetChartData(HrmDataModel dataModel);

        Bitmap CreateChartBitmap();

    }
}
