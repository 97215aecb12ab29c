using System.Collections.Generic;
using System.Drawing;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.RelQuant
{
    /// <summary>
    /// This method describes the view displaying the amplification fluorescence curves.
    /// </summary>
    public interface IAmplificationFluorescenceCycleView
    {
        /// <summary>
        /// Shows or hides the chart legend.
        /// </summary>
        bool LegendVisible { get;set; }

        /// <summary>
        /// Gets or sets the analytical views controller base.
        /// </summary>
        /// <value>The analytical views controller base.</value>
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { set; get; }

        /// <summary>
        /// Setups the control with the data.
        /// </summary>
        /// <param name="newDataModel">The new managed data</param>
        void SetDataSource(RelQuantDataModel newDataModel);

        /// <summary>
        /// Initializes the dyethresholds.
        /// </summary>
        /// <param name="dyeThresholds">The dye thresholds.</param>
        void InitializeDyeThresholds(Dictionary<string, double> dyeThresholds);

        /// <summary>
        /// Renders the current chart into a new bitmap, for example for export or reports.
        /// </summary>
        Bitmap CreateChartBitmap();
    }
}
