/*
 * Feeds the result table view from the analysis data model held in the work item's state and
 * relays focus-loss events to it. OnViewReady reads the model, passes the data rows and the
 * statistical rows to the view with the dye order, and gives the view the work item's controller.
 * It then subscribes to two focus-loss topics, which OnCloseView removes again. The LosingFocus
 * topic belongs to the controller's work item, so it is only subscribed when
 * AnalyticalViewsControllerBase is set.
 */
namespace Telvimex.LC120.Analysis.AbsQuant
{
    using Microsoft.Practices.CompositeUI.EventBroker;

    using Telvimex.LC120.Analysis.AbsQuant.DataModel;
    using Telvimex.LC120.Infrastructure.Common.DataModel;
    using Telvimex.LC120.Infrastructure.Interface;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// The presenter.
    /// </summary>
    public class ResultTablePresenter : Presenter<IResultTable>
    {
        /// <summary>
        /// The data model.
        /// </summary>
        private AbsQuantDataModel absQuantDataModel;

        /// <summary>
        /// Gets or sets AnalyticalViewsControllerBase.
        /// </summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

        /// <summary>
        /// Handles the AnalysisLoosingFocus event.
        /// </summary>
        /// <param name="sender">the firing object</param>
        /// <param name="e">the event args</param>
        public void AnalysisLoosingFocus(object sender, AnalysisLoosingFocusEventArgs e)
        {
            // Every analysis instance may receive this topic, so the handler reacts only when the
            // event's instance id matches this work item; null event args are ignored.
            if (e != null && this.WorkItem.ID == e.AnalysisInstanceId)
            {
                this.View.HandleLosingFocus();
            }
        }

        /// <summary>
        /// Handles the losing focus.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Telvimex.LC120.Infrastructure.Interface.LosingFocusEventArgs"/> instance containing the event data.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "CAB event handler.")]
        public void LosingFocusHandler(object sender, LosingFocusEventArgs e)
        {
            this.View.HandleLosingFocus();
        }

        /// <summary>
        /// The on close view.
        /// </summary>
        public override void OnCloseView()
        {
            this.CloseView();
            if (this.AnalyticalViewsControllerBase != null)
            {
                // The topic name, handler name and null check must match the AddSubscription in
                // OnViewReady, or the presenter stays subscribed on the controller's work item
                // after the view closes.
                this.AnalyticalViewsControllerBase.WorkItem.EventTopics["topic://LosingFocus"].RemoveSubscription(this, "LosingFocusHandler");
            }

            this.WorkItem.EventTopics["topic://AnalysisLoosingFocus"].RemoveSubscription(this, "AnalysisLoosingFocus");
        }

        /// <summary>
        /// The on view ready.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
            // If the state holds no AbsQuantDataModel, the view gets no data and no controller,
            // but the focus subscriptions below are still added.
            this.absQuantDataModel = this.WorkItem.State["AnalysisInstanceState"] as AbsQuantDataModel;
            if (this.absQuantDataModel != null)
            {
                this.View.SetDataSource(this.absQuantDataModel.DataSource, this.absQuantDataModel.DyeOrderDefinition);
                this.View.SetStatisticalDataSource(this.absQuantDataModel.StatisticalDataSource, this.absQuantDataModel.DyeOrderDefinition);
                // The controller is read through the typed ControlledWorkItem wrapper, and the
                // result of the cast is used without a null check.
                var absQuantWorkItem = this.WorkItem as ControlledWorkItem<AbsQuantWorkItemController>;
                this.View.AbsQuantWorkItemController = absQuantWorkItem.Controller;
            }
            
            if (this.AnalyticalViewsControllerBase != null)
            {
                this.AnalyticalViewsControllerBase.WorkItem.EventTopics["topic://LosingFocus"].AddSubscription(this, "LosingFocusHandler", this.AnalyticalViewsControllerBase.WorkItem, ThreadOption.UserInterface);
            }
            
            this.WorkItem.EventTopics["topic://AnalysisLoosingFocus"].AddSubscription(this, "AnalysisLoosingFocus", this.WorkItem, ThreadOption.UserInterface);
        }
    }
}
