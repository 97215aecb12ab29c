/*
 * Presenter for the sample table view. When the view is ready, it loads the raw data model from
 * work item state and subscribes to the losing-focus topic. On close, it removes that
 * subscription, and the handler forwards the event to the view.
 */
using Microsoft.Practices.CompositeUI.EventBroker;
using Telvimex.LC120.Infrastructure.Interface;
namespace Telvimex.LC120.RawData
{
    /// <summary>
    /// Sample Table Controller
    /// </summary>
    public class SampleTableViewPresenter : Presenter<ISampleTableView>
    {
        /// <summary>
        /// Perform all the necessary closing operations 
        /// </summary>
        public override void OnCloseView()
        {
            // The removal must use the same topic and handler name as in OnViewReady, or the
            // presenter stays subscribed.
            CloseView();
            (View.AnalyticalViewsControllerBase as WorkItemController).WorkItem.EventTopics["topic://LosingFocus"].RemoveSubscription(this, "LosingFocusHandler");
        }

        /// <summary>
        /// The event broker finds this handler by the name string passed to AddSubscription and
        /// RemoveSubscription, so renaming it breaks both calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "CAB event handler.")]
        public void LosingFocusHandler(object sender, LosingFocusEventArgs e)
        {
            View.HandleLosingFocus();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();

            // If no model is stored under this key, the data source and controller are left unset,
            // and no losing-focus subscription is made.
            RawDataModel model = WorkItem.State["RawDataModelId"] as RawDataModel;
            if (model != null)
            {
                View.SetDataSource(model.DataSource, model.DyeOrderDefinition);
                ControlledWorkItem<RawDataWorkItemController> workItem = WorkItem as ControlledWorkItem<RawDataWorkItemController>;
                View.AnalyticalViewsControllerBase = workItem.Controller;
            }
            // A controller that is not a WorkItemController casts to null here, so no subscription
            // is added.
            WorkItemController controller = View.AnalyticalViewsControllerBase as WorkItemController;
            if (controller != null)
            {
                // ThreadOption.UserInterface makes the broker call the handler on the UI thread.
                controller.WorkItem.EventTopics["topic://LosingFocus"].AddSubscription(this, "LosingFocusHandler",
                    controller.WorkItem, ThreadOption.UserInterface);
            }
        }
    }
}
