using System.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.QualDetection
{
    /// <summary>
    /// The presenter for <see cref="IResultTableView"/>
    /// </summary>
    public class ResultTableViewPresenter : Presenter<IResultTableView>
    {
        #region Private Data Members

        /// <summary>
        /// The business entity providing the data for result table.
        /// </summary>
        private QualDetectionDataModel qualDetectionDataModel;

        /// <summary>
        /// The analytical views controller.
        /// </summary>
        private AnalyticalViewsControllerBase analyticalViewsControllerBase;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets and Sets the analytical views controller.
        /// </summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return analyticalViewsControllerBase;
            }

            set
            {
                analyticalViewsControllerBase = value;
            }
        }
        #endregion

        #region Cab Event subscribers

        /// <summary>
        /// AbalysisLoosingFocus event handler to hide the auto-filter.
        /// </summary>
        public void AnalysisLoosingFocus(object sender, AnalysisLoosingFocusEventArgs e)
        {
            // The topic can be raised for any analysis instance, so only the instance whose ID
            // matches this work item reacts to it.
            if (e != null && WorkItem.ID == e.AnalysisInstanceId)
            {
                View.HandleLosingFocus();
            }
        }

        /// <summary>
        /// Loosing-focus- event handler to hide the auto-filter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "CAB event handler.")]
        public void LosingFocusHandler(object sender, LosingFocusEventArgs e)
        {
            // There is no instance check here. The subscription is made on the analytical views
            // controller's work item, which limits its scope.
            View.HandleLosingFocus();
        }
        #endregion

        #region Overrides from Presenter
        /// <summary>
        /// Called to inform the presenter that the view was closed.
        /// </summary>
        public override void OnCloseView()
        {
            // The removals below mirror the subscriptions made in OnViewReady and use the same
            // topic names and handler names.
            CloseView();

            if (analyticalViewsControllerBase != null)
            {
                // This removal runs under the same null check as the matching AddSubscription. If
                // the controller were replaced in between, the removal would target a different
                // work item.
                AnalyticalViewsControllerBase.WorkItem.EventTopics["topic://LosingFocus"].RemoveSubscription(this, "LosingFocusHandler");
            }

            WorkItem.EventTopics["topic://AnalysisLoosingFocus"].RemoveSubscription(this, "AnalysisLoosingFocus");
        }

        /// <summary>
        /// Provide any processing necessary once the view is ready.
        /// This method is called when the view is loaded.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();

            // If the state is missing or of another type, no data is bound and the view stays
            // empty.
            qualDetectionDataModel = WorkItem.State["AnalysisInstanceState"] 
                as QualDetectionDataModel;
            if (qualDetectionDataModel != null)
            {
                View.SetDataSource(qualDetectionDataModel.DataSource, qualDetectionDataModel.DyeOrderDefinition);
                ControlledWorkItem<QualDetectionWorkItemController> qualDetectionWorkItem =
                    WorkItem as ControlledWorkItem<QualDetectionWorkItemController>;
                // The view's setter ignores null, so a work item without a controller leaves the
                // previous controller in place.
                View.QualDetectionWorkItemController = qualDetectionWorkItem.Controller;
            }

            if (analyticalViewsControllerBase != null)
            {
                // UserInterface makes the handler run on the UI thread, which it needs because it
                // touches grid controls.
                AnalyticalViewsControllerBase.WorkItem.EventTopics["topic://LosingFocus"].AddSubscription(this, "LosingFocusHandler", analyticalViewsControllerBase.WorkItem, ThreadOption.UserInterface);
            }

            // This subscription is always made, matching the unconditional removal in OnCloseView.
            WorkItem.EventTopics["topic://AnalysisLoosingFocus"].AddSubscription(this, "AnalysisLoosingFocus",
                WorkItem, ThreadOption.UserInterface);
        }
        #endregion
    }
}
