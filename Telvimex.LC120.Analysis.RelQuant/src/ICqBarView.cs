using System.Drawing;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.RelQuant
{
    /// <summary>
    /// This interface is used between the Cq Bar presenter and the view via CAB binding.
    /// </summary>
    public interface ICqBarView
    {
        /// <summary>
        /// Gets or sets the analytical views controller base.
        /// </summary>
        /// <value>The analytical views controller base.</value>
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { set; get; }

        /// <summary>
        /// Sets the chart data.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        void SetChartData(RelQuantDataModel dataModel);

        /// <summary>
        /// Renders the current Cq bar chart into a bitmap, for example for export or reports.
        /// </summary>
        Bitmap CreateChartBitmap();
    }
}
