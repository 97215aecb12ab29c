using System.Drawing;
using DevExpress.XtraEditors;

namespace Telvimex.LC120.Infrastructure.Common.Controls.HeatMap
{
    /// <summary>
    /// Provides an interface for eat map data provider.
    /// </summary>
    /// <remarks>
    /// Common meaning of heat map data provider whose provide source of color and tooltip for his.
    /// </remarks>
    public interface IHeatMapDataProvider
    {
        /// <summary>
        /// Gets name of data provider.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets a color by datasource.
        /// </summary>
        /// <param name="item">Heat map item.</param>
        /// <returns>Color.</returns>
        Color GetColor(IHeatMapItem item);

        /// <summary>
        /// Gets text for heatmap item tooltip. 
        /// </summary>
        /// <param name="item">HeatMap item.</param>
        /// <returns>A part of a tooltip.</returns>
        string GetToolTipPart(IHeatMapItem item);

        /// <summary>
        /// Gets width for legend.
        /// </summary>
        int LegendWidth { get; }

        /// <summary>
        /// Creates a control for legend.
        /// </summary>
        /// <returns>Legend control.</returns>
        XtraUserControl CreateLegendControl();
    }
}
