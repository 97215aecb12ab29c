using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
   /// <summary>
   /// Interface definition of the view for the Endpoint Fluorescence chart in Endpoint Genotyping.
   /// </summary>
   public interface IEndpointFluorescenceView
   {
      // Data Population Methods
      /// <summary>
      /// Sets the data source that provides the samples with raw data and analysis results.
      /// </summary>
      /// <param name="data">the data source to bind to</param>
      void SetDataSource(EndpointGenotypingDataModel data);

      /// <summary>
      /// Gets or sets the EPG work item controller.
      /// </summary>
      /// <value>The endpoint genotyping work item controller.</value>
      EndpointGenotypingWorkItemController EndpointGenotypingWorkItemController { get; set; }

      /// <summary>
      /// Gets or sets the AnalyticalViewsControllerBase assoctiated with the view.
      /// </summary>
      /// <value></value>
      AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }
   }
}
