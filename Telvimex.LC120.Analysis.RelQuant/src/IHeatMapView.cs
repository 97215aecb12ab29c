using System.Collections.Generic;
using System.Drawing;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;

using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.Analysis.RelQuant
{
    /// <summary>
    /// Defines members for the RelQuant result dialog heat map tab view.
    /// </summary>
    /// <remarks>
    /// The view is part of an MVP Passive View implementation.
    /// See Martin Fowler for further details on MVP.
    /// </remarks>
    public interface IHeatMapView : IMaximizable
    {
        /// <summary>
        /// The heat map control, bound to the relative quantification data sources.
        /// </summary>
        HeatMap<RelQuantDataSource> HeatMap { get; }

        /// <summary>
        /// Sets the plate dimensions the heat map grid is drawn for.
        /// </summary>
        void SetPlateSize(Size size);

        /// <summary>
        /// Builds one heat map report image for each requested dye.
        /// </summary>
        IEnumerable<HeatMapReportInfo> ExportHeatMapBitmaps(IEnumerable<string> dyes);
    }
}
