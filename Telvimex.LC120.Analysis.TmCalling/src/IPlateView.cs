namespace Telvimex.LC120.Analysis.TmCalling
{
  using Telvimex.LC120.Analysis.TmCalling.DataModel;
  using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
  using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
  using Telvimex.LC120.Infrastructure.Interface.Services;
  using System.Collections.Generic;
  using Telvimex.LC120.Reports.Interface;

  /// <summary>
  /// Defines the interface for the HeatMap user control.
  /// </summary>
  public interface IPlateView : IMaximizable
  {
    /// <summary>
    /// Provides colors of cells of the <see cref="HeatMap{T}"/> owned by this <see cref="PlateView"/>.
    /// </summary>
    IColorResolvers ColorResolvers { get; set; }

    /// <summary>
    /// Gets the HeatMap instance of the control.
    /// </summary>
    HeatMap<TmCallingDataSource> HeatMap { get; }

    /// <summary>
    /// Sets the size of the current plate view.
    /// </summary>
    void SetPlateSize(System.Drawing.Size size);

    /// <summary>
    /// Returns one exported heat-map image per dye in the given dyes, in that order. The caller
    /// passes the distinct dyes, ordered by the dye order definition.
    /// </summary>
    IEnumerable<HeatMapReportInfo> ExportHeatMapBitmaps( IEnumerable<string> dyes );
  }
}
