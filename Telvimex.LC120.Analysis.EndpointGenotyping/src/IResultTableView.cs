using System.Collections.Generic;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
   /// <summary>
   /// This is the view to the functionality to present and manipulate the end point genotyping results.
   /// </summary>
   public interface IResultTableView
   {
      #region Public Properties

      /// <summary>
      /// Gets or sets the endpoint genotyping work item controller.
      /// </summary>
      EndpointGenotypingWorkItemController EndpointGenotypingWorkItemController { get; set; }
      #endregion Public Properties

      #region Public Methods
      /// <summary>
      /// Handles the losing focus.
      /// </summary>
      void HandleLosingFocus();

      /// <summary>
      /// Selects the series.
      /// </summary>
      /// <param name="graphIds">The graph ids.</param>
      void SelectSeries(IEnumerable<System.Guid> graphIds);

      /// <summary>
      /// Sets the data source to the view
      /// </summary>
      /// <param name="data">datamodel</param>
      /// <param name="dyeOrderDefinition">Dye order definition list</param>
      void SetDataSource(EndpointGenotypingDataModel data, IEnumerable<string> dyeOrderDefinition);
      #endregion Public Methods
   }
}
