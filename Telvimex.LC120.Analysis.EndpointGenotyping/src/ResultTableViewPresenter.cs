using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgGeneral;
using Telvimex.LC120.Infrastructure.Common.Services;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
   /// <summary>
   /// Result table presenter
   /// </summary>
   public class ResultTableViewPresenter : Presenter<IResultTableView>
   {
      #region Private fields

      /// <summary>
      /// The associated analytical views controller.
      /// </summary>
      private AnalyticalViewsControllerBase analyticalViewsControllerBase;

      /// <summary>
      /// Reference to the datamodel
      /// </summary>
      private EndpointGenotypingDataModel endpointGenotypingDataModel;

      #endregion Private fields

      #region Public methods

      /// <summary>
      /// The associated analytical views controller.
      /// </summary>
      public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
      {
         get { return analyticalViewsControllerBase; }
         set { analyticalViewsControllerBase = value; }
      }

      ///<summary>
      /// Called by the framework when the work item containing the view is terminated.
      ///</summary>
      public override void OnCloseView()
      {
         // Subscriptions on the controller's work item are removed only if a controller was set,
         // which mirrors the condition used when subscribing.
         CloseView();
         if (analyticalViewsControllerBase != null)
         {
            this.AnalyticalViewsControllerBase.WorkItem.EventTopics["topic://LosingFocus"].RemoveSubscription(this, "LosingFocusHandler");
         }
         // The topic name is spelled "Loosing"; it must match the topic used by the publisher and
         // the one used in OnViewReady.
         this.WorkItem.EventTopics["topic://AnalysisLoosingFocus"].RemoveSubscription(this, "AnalysisLoosingFocus");
      }

      /// <summary>
      /// Called by the owner view via the “init” method supported by the visualizer architecture 
      /// when the view being presented has been loaded.
      /// </summary>
      public override void OnViewReady()
      {
         base.OnViewReady();
         // This is the principal mechanism by which the result view is informed of population att the result
         // instance level.
         this.endpointGenotypingDataModel = this.WorkItem.State["AnalysisInstanceState"] as EndpointGenotypingDataModel;
         if (this.endpointGenotypingDataModel != null)
         {
            // The view takes the dye order separately, but here it always comes from the same data
            // model.
            this.View.SetDataSource(this.endpointGenotypingDataModel, this.endpointGenotypingDataModel.DyeOrderDefinition);
            ControlledWorkItem<EndpointGenotypingWorkItemController> endpointGenotypingWorkItem =
               this.WorkItem as ControlledWorkItem<EndpointGenotypingWorkItemController>;
            // The cast assumes a controlled endpoint genotyping work item; any other work item
            // type gives null and this line throws.
            this.View.EndpointGenotypingWorkItemController = endpointGenotypingWorkItem.Controller;

            // The AnalyticalViewsControllerBase property must be set before OnViewReady runs, or
            // the LosingFocus subscription is skipped for the lifetime of this presenter.
            if (analyticalViewsControllerBase != null)
            {
               this.AnalyticalViewsControllerBase.WorkItem.EventTopics["topic://LosingFocus"].AddSubscription(this, "LosingFocusHandler", this.AnalyticalViewsControllerBase.WorkItem, ThreadOption.UserInterface);
            }
            // Subscribing is skipped when there is no data model, yet OnCloseView always removes
            // this subscription.
            this.WorkItem.EventTopics["topic://AnalysisLoosingFocus"].AddSubscription(this, "AnalysisLoosingFocus", this.WorkItem, ThreadOption.UserInterface);
         }
      }

      /// <summary>
      /// Handles AnalysisLoosingFocus in analysis
      /// </summary>
      /// <param name="sender">whom called</param>
      /// <param name="e">event</param>
      [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "CAB event handler.")]
      public void AnalysisLoosingFocus(object sender, AnalysisLoosingFocusEventArgs e)
      {
         // The topic is shared by the work item's event broker, so only events for this analysis
         // instance close the grid's column customization.
         if (this.WorkItem.ID == e.AnalysisInstanceId)
         {
            this.View.HandleLosingFocus();
         }
      }

      /// <summary>
      /// Handles LososingFocusHandler in analysis viewlist
      /// </summary>
      /// <param name="sender">whom called</param>
      /// <param name="e">event</param>
      [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "CAB event handler.")]
      public void LosingFocusHandler(object sender, LosingFocusEventArgs e)
      {
         // Every LosingFocus event on the controller's work item closes the customization, because
         // no instance check is made here.
         this.View.HandleLosingFocus();
      }

      #endregion Public methods
   }

}
