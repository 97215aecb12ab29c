using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using System.Drawing;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;

namespace Telvimex.LC120.Analysis.RelQuant
{
    /// <summary>
    /// The RelQuant analysis uses this interface for communication between the presenter and the view
    /// </summary>
    public interface IRatioBarsView
    {
        /// <summary>
        /// Gets or sets the analytical views controller base.
        /// </summary>
        /// <value>The analytical views controller base.</value>
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { set; get; }

        /// <summary>
        /// Set's the setting controls enabled state 
        /// </summary>
        /// <param name="settingsEnabled">The new state</param>
        void SetSettingsEnabledState(bool settingsEnabled);

        /// <summary>
        /// Updates the view with the new specified data.
        /// </summary>
        /// <param name="dataSource">Data source containing dye, type id and values for the axes.</param>
        void Update(ThreeDimChartDataSource dataSource, bool logarithmicScaling, bool showErrorBars, string xAxisCaption, string yAxisCaption);

        /// <summary>
        /// Renders the ratio bars chart into a bitmap; the chart is drawn with the scaling, error
        /// bars and axis captions passed to Update.
        /// </summary>
        Bitmap CreateChartBitmap();
    }
}
