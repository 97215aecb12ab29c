namespace Telvimex.LC120.Analysis.TmCalling
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using Telvimex.LC120.Analysis.TmCalling.DataModel;
  using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
  using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
  using Telvimex.LC120.Infrastructure.Interface.DomainModel;

  /// <summary>
  /// Defines the interface for the result table user control. The result table is used by the Tm analysis module.
  /// </summary>
  public interface IResultTable
  {
    /// <summary>
    /// The reference to the common view controller. Needed for mutually notifying about changes in both views.
    /// </summary>
    AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

    /// <summary>
    /// Indicates that this view should prepare the user interface for losing focus.
    /// </summary>
    void HandleLosingFocus();


    /// <summary>
    /// Selects the series whose graph ids are given. This lets a selection made in another
    /// analytical view be mirrored in the table through the common view controller.
    /// </summary>
    void SelectSeries( IEnumerable<System.Guid> graphIds );

    /// <summary>
    /// Sets the x and y axis of the charts
    /// </summary>
    /// <param name="data">The binding source.</param>
    /// <param name="dyeOrderDefinition">The dye order definition.</param>
    void SetDataSource( BindingList<TmCallingDataSource> data, IEnumerable<string> dyeOrderDefinition );
  }
}
