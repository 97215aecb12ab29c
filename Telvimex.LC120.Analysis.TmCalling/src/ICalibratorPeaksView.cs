namespace Telvimex.LC120.Analysis.TmCalling
{
  using System;
  using Telvimex.LC120.Analysis.TmCalling.DataModel;
  using Telvimex.LC120.ControlKit;
  using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;


  /// <summary>
  /// Represents the interface for the ICalibratorPeaksView and its implementing classes.
  /// </summary>
  public interface ICalibratorPeaksView
  {
    /// <summary>
    /// This event is raised when the user moves PeakArea of Calibrator peaks view.
    /// </summary>
    event EventHandler<MarkedAreasChangedEventArgs> PeakAreasChanged;  

    /// <summary>
    /// The reference to the common view controller. Needed for mutually notifying about changes in both views.
    /// </summary>
    AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

    /// <summary>
    /// Sets the data from the <see cref="TmCallingDataModel"/>.
    /// </summary>
    /// <param name="dataModel">The value objects for the view.</param>
    void SetData( TmCallingDataModel dataModel );

    /// <summary>
    /// Sets user or calculated PeakArea limits (Start and Stop).
    /// <see cref="MeltingPeaksView.SetPeakAreas">MeltingPeaksView.SetPeakAreas</see> for the unified Area Sync mechanism.
    /// </summary>
    /// <param name="area">The peak area.</param>
    void SetPeakArea( MarkArea area );
  }
}
