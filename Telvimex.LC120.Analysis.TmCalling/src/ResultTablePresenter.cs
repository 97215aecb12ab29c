/*
 * Connects the result table view to the shared TmCalling model and to two focus-loss event topics.
 * On view ready it hands the table the model's data source, dye order and the work item's
 * controller. It then subscribes by method name to a LosingFocus topic on the controller's work
 * item and to an AnalysisLoosingFocus topic on its own work item. Either event makes the view
 * handle losing focus, and closing the view removes both subscriptions.
 */
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.TmCalling
{
    public class ResultTablePresenter : Presenter<IResultTable>
    {
        /// <summary>
        /// Set from outside this presenter; OnViewReady assigns the view's controller property, not
        /// this one.
        /// </summary>
        private AnalyticalViewsControllerBase analyticalViewsControllerBase;
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get { return analyticalViewsControllerBase; } set { analyticalViewsControllerBase = value; } }

        /// <summary>
        /// Called by CAB through the subscription added by name in OnViewReady, so renaming the
        /// method breaks that subscription.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
           Justification = "CAB event handler.")]
        public void AnalysisLoosingFocus(object sender, AnalysisLoosingFocusEventArgs e)
        {
             // The topic carries events for any analysis; only the one whose ID matches this work
             // item reacts.
             if (WorkItem.ID == e.AnalysisInstanceId)
            {
                View.HandleLosingFocus();
            }
        } 

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "CAB event handler.")]
        public void LosingFocusHandler(object sender, LosingFocusEventArgs e)
        {
            View.HandleLosingFocus();
        }

        public override void OnCloseView()
        {
            CloseView();
            
            // Same condition as the subscribe in OnViewReady, so the LosingFocus subscription is
            // removed only when it could have been added.
            if(analyticalViewsControllerBase != null)
            {
                AnalyticalViewsControllerBase.WorkItem.EventTopics["topic://LosingFocus"].RemoveSubscription(this, "LosingFocusHandler");
            }
            WorkItem.EventTopics["topic://AnalysisLoosingFocus"].RemoveSubscription(this, "AnalysisLoosingFocus");
        }

        public override void OnViewReady()
        {
            base.OnViewReady();

            // view is created multiple times so lets just get the instance to the model from the work item
            var model = WorkItem.State["AnalysisInstanceState"] as TmCallingDataModel;

            // When the model is missing, the view gets no data and neither subscription is added.
            if (model != null)
            {
                View.SetDataSource(model.DataSource, model.DyeOrderDefinition);

                var controlledWorkItem = WorkItem as ControlledWorkItem<TmCallingWorkItemController>;
                View.AnalyticalViewsControllerBase = controlledWorkItem.Controller;

                if (AnalyticalViewsControllerBase != null)
                {
                    // ThreadOption.UserInterface makes CAB call the handler on the UI thread, as
                    // the view calls require.
                    AnalyticalViewsControllerBase.WorkItem.EventTopics["topic://LosingFocus"].AddSubscription(this, "LosingFocusHandler", AnalyticalViewsControllerBase.WorkItem, ThreadOption.UserInterface);
                }

                WorkItem.EventTopics["topic://AnalysisLoosingFocus"].AddSubscription(this, "AnalysisLoosingFocus", WorkItem, ThreadOption.UserInterface);
            }

        }
    }
}
