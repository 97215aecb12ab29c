#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Core;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

#endregion

namespace Telvimex.LC120.Analysis.TmCalling
{
  /// <summary>
  /// Represents the interface for the IMeltingPeaksView and its implementing classes.
  /// </summary>
  public interface IMeltingPeaksView
  {
    /// <summary>
    /// This event is raised when the user moves a <see cref="MarkArea">peak area</see> of the melting peaks view.
    /// </summary>
    event EventHandler<PeakAreasChangedEventArgs> PeakAreasChanged;  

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
    /// Sets user or calculated peak areas (Start and Stop).
    /// Through raiseMarkAreaChangedEvent, we specify if we want to raise the even <see cref="PeakAreasChanged"/>.
    /// Using this event we are able to update the <see cref="TmCallingDataModel.PeakAreas"/> Dictionary.
    /// This is done not only after the the user but after calling this function, too.
    /// In this way, the Peak area sync mechanism can be unified.
    /// </summary>
    /// <param name="areas">The peak areas.</param>
    /// <param name="raiseMarkAreaChangedEvent">if set to <c>true</c>, sets off the peak area sync mechanism.</param>
    void SetPeakAreas( IEnumerable<MarkArea> areas, bool raiseMarkAreaChangedEvent );

    /// <summary>
    /// Requests the export of the chart bitmap. Used for printing purposes.
    /// </summary>
    /// <returns>The created chart bitmap.</returns>
    Bitmap CreateChartBitmap();
  }
}
