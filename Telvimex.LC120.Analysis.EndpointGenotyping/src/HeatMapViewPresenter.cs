using System.Diagnostics.CodeAnalysis;
using Telvimex.LC120.Infrastructure.Interface;
namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
   /// <summary>
   /// Heat map presenter
   /// </summary>
   public class HeatMapViewPresenter : Presenter<IHeatMapView>
   {
      #region Private fields

      /// <summary>
      /// Reference to the datamodel
      /// </summary>
      private EndpointGenotypingDataModel endpointGenotypingDataModel;

      #endregion Private fields

      #region Overridden Methods

      ///<summary>
      /// Called by the framework when the work item containing the view is terminated.
      ///</summary>
      public override void OnCloseView()
      {
         // CloseView runs before the unsubscribe; the unsubscribe is only made when OnViewReady
         // found a data model in the work item state.
         CloseView();
         if (endpointGenotypingDataModel != null)
         {
            UnsubscribeFromEvents();
         }
      }

      /// <summary>
      /// Called by the owner view via the “init” method supported by the visualizer architecture 
      /// when the view being presented has been loaded.
      /// </summary>
      public override void OnViewReady()
      {
         base.OnViewReady();
         // The data model is shared through the work item state under this key; if it is missing
         // or of another type, the view gets no data and no list subscription is made.
         endpointGenotypingDataModel = this.WorkItem.State["AnalysisInstanceState"] as EndpointGenotypingDataModel;
         if (endpointGenotypingDataModel != null)
         {
            this.View.SetPlateSize(endpointGenotypingDataModel.PlateSize);
            this.View.HeatMap.DyeOrderDefinition = endpointGenotypingDataModel.DyeOrderDefinition;
            this.View.HeatMap.SetPlateDataSource(endpointGenotypingDataModel.DataSource);
            // Display names are pushed once here and again whenever the data source is reset, so a
            // reload of the list keeps the plate labels current.
            this.View.SetGenotypeDisplayNamesForEpg(endpointGenotypingDataModel.HeterozygoteDisplayName, endpointGenotypingDataModel.HomozygoteADisplayName,
                endpointGenotypingDataModel.HomozygoteBDisplayName, endpointGenotypingDataModel.UnknownDisplayName, endpointGenotypingDataModel.NegativeDisplayName);
            // Subscribing only after the view has its data means a Reset raised during setup does
            // not reach the handler early.
            this.SubscribeToEvents();
         }

         // The cast assumes the work item is always a controlled endpoint genotyping work item;
         // any other work item type gives null and the next line throws.
         ControlledWorkItem<EndpointGenotypingWorkItemController> endpointGenotypingWorkItem = this.WorkItem as ControlledWorkItem<EndpointGenotypingWorkItemController>;
         this.View.HeatMap.AnalyticalViewsControllerBase = endpointGenotypingWorkItem.Controller;
      }

      #endregion Overridden Methods

      #region Private methods

      /// <summary>
      /// Handles the list changed event of the underlying data structure
      /// If the list is reset, we need to change the display names for EPG view
      /// </summary>
      /// <param name="sender">event caller</param>
      /// <param name="listChangedEventArgs">event arguments</param>
      private void DataSourceOnListChanged(object sender, System.ComponentModel.ListChangedEventArgs listChangedEventArgs)
      {
         // Only a Reset refreshes the names; adds, changes and deletes of single rows leave the
         // current display names as they are.
         if (listChangedEventArgs.ListChangedType == System.ComponentModel.ListChangedType.Reset)
         {
            this.View.SetGenotypeDisplayNamesForEpg(endpointGenotypingDataModel.HeterozygoteDisplayName,
               endpointGenotypingDataModel.HomozygoteADisplayName, endpointGenotypingDataModel.HomozygoteBDisplayName,
               endpointGenotypingDataModel.UnknownDisplayName, endpointGenotypingDataModel.NegativeDisplayName);
         }
      }

      /// <summary>
      /// Subscribes to events
      /// </summary>
      private void SubscribeToEvents()
      {
         endpointGenotypingDataModel.DataSource.ListChanged += DataSourceOnListChanged;
      }

      /// <summary>
      /// Unsubscribes from events
      /// </summary>
      private void UnsubscribeFromEvents()
      {
         endpointGenotypingDataModel.DataSource.ListChanged -= DataSourceOnListChanged;
      }
      #endregion Private methods
   }
}
