namespace Telvimex.LC120.Analysis.TmCalling
{
  using System.Collections.Generic;
  using Telvimex.LC120.Analysis.TmCalling.DataModel;
  using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
  using System.ComponentModel;
  using System.Drawing;


  /// <summary>
  /// Defines the interface for the amplification curves view.
  /// </summary>
  public interface IAmplificationFluorescenceCycleView
  {
    /// <summary>
    /// The reference to the common view controller. Needed for mutually notifying about changes in both views.
    /// </summary>
    AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the chart legend should be visible.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if LegendVisible; otherwise, <c>false</c>.
    /// </value>
    bool LegendVisible { get; set; }

    /// <summary>
    /// Sets the X and Y axis of the chart.
    /// </summary>
    /// <param name="data">The binding source.</param>
    /// <param name="dyeOrderDefinition">The dye order definition.</param>
    void SetDataSource( BindingList<TmCallingDataSource> data, IEnumerable<string> dyeOrderDefinition );

    /// <summary>
    /// Requests the export of the chart bitmap. Used for printing purposes.
    /// </summary>
    /// <returns>The created chart bitmap.</returns>
    Bitmap CreateChartBitmap();
  }
}
