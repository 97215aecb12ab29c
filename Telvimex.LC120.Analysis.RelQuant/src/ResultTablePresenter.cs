/*
 * Feeds the result table view and relays focus-loss events to it. OnViewReady reads the
 * RelQuantDataModel from the work item state under "AnalysisInstanceState", passes its data rows,
 * statistical rows and dye order to the view, and hands the view the controller of the owning
 * ControlledWorkItem. It then subscribes both event handlers by method name, and OnCloseView
 * removes them under the same topic and name. Both handlers end in View.HandleLosingFocus.
 */
using System.Diagnostics.CodeAnalysis;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.RelQuant
{
    /// <summary>
    /// This presenter handles the interactions between the model and the result table view.
    /// </summary>
    public class ResultTablePresenter : Presenter<IResultTable>
    {
        /// <summary>
        /// Injected from outside. When null, the LosingFocus subscription on the controller's work
        /// item is neither added nor removed.
        /// </summary>
        private AnalyticalViewsControllerBase analyticalViewsControllerBase;
        private RelQuantDataModel relQuantDataModel;

        /// <summary>
        /// Gets or sets the analytical views controller base.
        /// </summary>
        /// <value>The analytical views controller base.</value>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            set { analyticalViewsControllerBase = value; }
            get { return analyticalViewsControllerBase; }
        }

        #region TOPICS
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "CAB event handler.")]
        public void AnalysisLoosingFocus(object sender, AnalysisLoosingFocusEventArgs e)
        {
            // This topic fires for every analysis instance, so only the instance whose ID matches
            // this work item's ID makes its table react.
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

        #endregion

            #region PRESENTER EVENT HANDLERS

        public override void OnCloseView()
        {
            CloseView();
            if (analyticalViewsControllerBase != null)
            {
                // The topic name, the handler name string and the null check must match the
                // subscription in OnViewReady. Otherwise this presenter stays registered after the
                // view closes.
                AnalyticalViewsControllerBase.WorkItem.EventTopics["topic://LosingFocus"].RemoveSubscription(this, "LosingFocusHandler");
            }
            WorkItem.EventTopics["topic://AnalysisLoosingFocus"].RemoveSubscription(this, "AnalysisLoosingFocus");
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            // A missing or differently typed state entry yields null through "as". In that case
            // the view gets no data and no topics are subscribed.
            relQuantDataModel = WorkItem.State["AnalysisInstanceState"] as RelQuantDataModel;
            if (relQuantDataModel != null)
            {
                View.SetDataSource(relQuantDataModel.DataSource, relQuantDataModel.DyeOrderDefinition);
                View.SetStatisticalDataSource(relQuantDataModel.StatisticalDataSource, relQuantDataModel.DyeOrderDefinition);

                // The controller is taken from the work item's generic type, so this works only
                // when the work item is a ControlledWorkItem of RelQuantWorkItemController.
                var controlledWorkItem = WorkItem as ControlledWorkItem<RelQuantWorkItemController>;
                View.RelQuantWorkItemController = controlledWorkItem.Controller;

                if (analyticalViewsControllerBase != null)
                {
                    // LosingFocus lives on the analytical views controller's work item rather than
                    // this one. ThreadOption.UserInterface delivers the handler call on the UI
                    // thread.
                    AnalyticalViewsControllerBase.WorkItem.EventTopics["topic://LosingFocus"].AddSubscription(this, "LosingFocusHandler", analyticalViewsControllerBase.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.ThreadOption.UserInterface);
                }
                WorkItem.EventTopics["topic://AnalysisLoosingFocus"].AddSubscription(this, "AnalysisLoosingFocus", WorkItem, Microsoft.Practices.CompositeUI.EventBroker.ThreadOption.UserInterface);
            }
        }
        #endregion
    }
}
