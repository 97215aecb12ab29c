namespace Telvimex.LC120.Analysis.TmCalling
{
  using Telvimex.LC120.Analysis.TmCalling.DataModel;
  using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
  using System.Drawing;


  /// <summary>
  /// Defines the interface for the melting curves view.
  /// </summary>
  public interface IMeltingFluorescenceTimeView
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
    /// Sets the data from the <see cref="TmCallingDataModel"/>.
    /// </summary>
    /// <param name="dataModel">The value objects for the view.</param>
    void SetData( TmCallingDataModel dataModel );

    /// <summary>
    /// Requests the export of the chart bitmap. Used for printing purposes.
    /// </summary>
    /// <returns>The created chart bitmap.</returns>
    Bitmap CreateChartBitmap();
  }
}
