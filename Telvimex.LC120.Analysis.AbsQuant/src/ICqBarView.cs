namespace Telvimex.LC120.Analysis.AbsQuant
{
    using System.Drawing;

    using Telvimex.LC120.Analysis.AbsQuant.DataModel;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// The CqBarView interface.
    /// </summary>
    public interface ICqBarView
    {
        /// <summary>
        /// Gets or sets AnalyticalViewsControllerBase.
        /// </summary>
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

        /// <summary>
        /// The set chart data.
        /// </summary>
        /// <param name="dataModel">
        /// The data model.
        /// </param>
        void SetChartData(AbsQuantDataModel dataModel);

        /// <summary>
        /// The create cq bar bitmap.
        /// </summary>
        /// <returns>
        /// The <see cref="Bitmap"/> instance.
        /// </returns>
        Bitmap CreateChartBitmap();
    }
}
