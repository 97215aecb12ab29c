/*
 * Presents the HRM result table: on view ready it takes the HrmDataModel from the work item's
 * "AnalysisInstanceState" state, binds its data sources, groups and dye order to the view and
 * subscribes to two focus-loss event topics, which OnCloseView unsubscribes again. Group changes
 * and removals start from the view's current selection and go through IHrmGroupManagementService
 * or the model's settings notification. The model field stays null until OnViewReady, and
 * RemoveSelected dereferences it directly.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Services;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Resources;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.Hrm
{
    public class ResultTablePresenter : Presenter<IResultTable>
    {
        #region Datamodel
        /// <summary>
        /// Set in OnViewReady from the work item state; null before that or when the state holds no
        /// HrmDataModel.
        /// </summary>
        private HrmDataModel hrmDataModel;
        #endregion

        #region public members
        #region AnalyticalViewsControllerBase (handling external events)
        /// <summary>
        /// Supplied from outside; when it is null at OnViewReady the LosingFocus subscription on
        /// its work item is skipped, and OnCloseView skips the matching removal the same way.
        /// </summary>
        private AnalyticalViewsControllerBase analyticalViewsControllerBase;
        
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return analyticalViewsControllerBase; }
            set { analyticalViewsControllerBase = value; }
        }
        #endregion
        #region ValidationService
        /// <summary>
        /// Gets or sets the validation service.
        /// </summary>
        /// <value>The validation service.</value>
        [ServiceDependency]
        public IHrmValidationService ValidationService
        { get; set; }
        #endregion

        #region DialogsService
        [ServiceDependency]
        public IHrmDialogsService DialogsService
        { get; set; }
        #endregion

        #region WindowsProviderService
        [ServiceDependency]
        public IWindowsProviderService WindowsProviderService
        { get; set; }
        #endregion

        #region GroupManagementService
        [ServiceDependency]
        public IHrmGroupManagementService GroupManagementService
        { get; set; }
        #endregion
        #endregion

        #region Methods related to data change (model/view)
        #region AnalysisLoosingFocus
        /// <summary>
        /// Handles the AnalysisLoosingFocus event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Telvimex.LC120.Infrastructure.Interface.AnalysisLoosingFocusEventArgs"/> instance containing the event data.</param>
        public void AnalysisLoosingFocus(object sender, AnalysisLoosingFocusEventArgs e)
        {
            // Only events whose AnalysisInstanceId equals this work item's ID reach the view;
            // events for other IDs and null arguments are ignored.
            if (e != null && this.WorkItem.ID == e.AnalysisInstanceId)
            {
                this.View.HandleLosingFocus();
            }
        }
        #endregion

        #region LosingFocusHandler
        /// <summary>
        /// Subscribed by name in OnViewReady on the controller's work item topic; unlike
        /// AnalysisLoosingFocus it forwards every event without filtering.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "CAB event handler.")]
        public void LosingFocusHandler(object sender, LosingFocusEventArgs e)
        {
            View.HandleLosingFocus();
        }
        #endregion
        #endregion

        public void AssignNewGroupForSelected()
        {
            // Nothing happens when the service reports the selected samples' groups as not
            // changeable.
            if (GroupManagementService.AreGroupsChangeable(View.SelectedDataSources))
            {
                GroupManagementService.AssignNewGroup(View.SelectedDataSources, hrmDataModel);
            }
        }

        public void SetGroupForSelected(HrmGroup group)
        {
            // The && short-circuits, so the selection's changeability is only checked once the
            // group itself passes validation.
            if (GroupManagementService.ValidateGroupToBeSet(group) && GroupManagementService.AreGroupsChangeable(View.SelectedDataSources))
            {
                GroupManagementService.UpdateGroups(View.SelectedDataSources, group, hrmDataModel);
            }
        }

        /// <summary>
        /// Removes the selected data sources from the data source and the chart.
        /// </summary>
        public void RemoveSelected()
        {
            IEnumerable<HrmDataSource> selectedDataSources = View.SelectedDataSources;
            // An empty selection leaves the model and the view untouched and sends no
            // notification.
            if (selectedDataSources.Any())
            {
                // The view's selection is moved first, before the selected rows are flagged as
                // removed.
                View.SelectUnselectedRow();
                // List change notifications of the binding list are suspended while each item is
                // flagged, and after they are re-enabled a single settings notification reports
                // the change instead.
                hrmDataModel.DataSource.RaiseListChangedEvents = false;
                foreach (HrmDataSource dataSource in selectedDataSources)
                {
                    dataSource.Removed = true;
                }
                hrmDataModel.DataSource.RaiseListChangedEvents = true;
                // Listeners learn of the removal through this settings change, with
                // AnalysisSettingsChangeType.Updated and
                // HrmSettingsChangeType.RemovedStateChanged, not through list events.
                hrmDataModel.Settings.NotifySettingsChanged(new HrmSettingsChangedEventArgs(AnalysisSettingsChangeType.Updated, HrmSettingsChangeType.RemovedStateChanged));
                
            }
        }

        public void AddDataSources()
        {
            // Adding data sources goes through the settings dialog of IHrmDialogsService on the
            // current model.
            DialogsService.ShowSettings(hrmDataModel, true);
        }
        public override void OnCloseView()
        {
            CloseView();

            if (analyticalViewsControllerBase != null)
            {
                // Topic names and handler method names here must match those used in OnViewReady,
                // because subscriptions are registered and removed by method name.
                this.AnalyticalViewsControllerBase.WorkItem.EventTopics["topic://LosingFocus"].RemoveSubscription(this, "LosingFocusHandler");
            }

            this.WorkItem.EventTopics["topic://AnalysisLoosingFocus"].RemoveSubscription(this, "AnalysisLoosingFocus");
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            // The model may be null here, so it is checked before HasMeasuredData is read.
            this.hrmDataModel = this.WorkItem.State["AnalysisInstanceState"] as HrmDataModel;

            // Group editing is switched off only for a model without measured data; otherwise the
            // view keeps its own setting.
            if (hrmDataModel != null && !hrmDataModel.HasMeasuredData)
            {
                View.GroupEditingEnabled = false;
            }

            if (hrmDataModel != null)
            {
                // The view is bound to the model's own binding lists, so edits made in the table
                // act on the model.
                View.SetDataSource(hrmDataModel.DataSource, hrmDataModel.GroupsAvailable, hrmDataModel.DyeOrderDefinition);

                // The work item is expected to be a ControlledWorkItem<HrmWorkItemController>; its
                // controller is handed to the view.
                var controlledWorkItem = this.WorkItem as ControlledWorkItem<HrmWorkItemController>;
                View.HrmWorkItemController = controlledWorkItem.Controller;
            }


            if (analyticalViewsControllerBase != null)
            {
                // ThreadOption.UserInterface makes CAB deliver the event on the UI thread, since
                // the handler works on the view.
                this.AnalyticalViewsControllerBase.WorkItem.EventTopics["topic://LosingFocus"].AddSubscription(this, "LosingFocusHandler", analyticalViewsControllerBase.WorkItem, ThreadOption.UserInterface);                
            }

            // This subscription is on the presenter's own work item and is made whether or not a
            // controller was supplied.
            this.WorkItem.EventTopics["topic://AnalysisLoosingFocus"].AddSubscription(this, "AnalysisLoosingFocus", this.WorkItem, ThreadOption.UserInterface);
 
        }
    }
}
