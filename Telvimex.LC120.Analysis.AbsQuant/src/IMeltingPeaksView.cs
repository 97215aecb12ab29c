namespace Telvimex.LC120.Analysis.AbsQuant
{
    using System.Drawing;

    using Telvimex.LC120.Analysis.AbsQuant.DataModel;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// The MeltingPeaksView interface.
    /// </summary>
    public interface IMeltingPeaksView
    {
        /// <summary>
        /// Gets or sets AnalyticalViewsControllerBase.
        /// </summary>
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether LegendVisible.
        /// </summary>
        bool LegendVisible { get; set; }

        /// <summary>
        /// The set data.
        /// </summary>
        /// <param name="dataModel">
        /// The data model.
        /// </param>
        void SetData(AbsQuantDataModel dataModel);

        /// <summary>
        /// The create chart bitmap.
        /// </summary>
        /// <returns>
        /// The <see cref="Bitmap"/> instance.
        /// </returns>
        Bitmap CreateChartBitmap();
    }
}
