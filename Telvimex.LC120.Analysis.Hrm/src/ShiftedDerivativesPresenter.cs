/*
 * Drives the shifted-derivatives view: OnViewReady takes the HrmDataModel from the work item's
 * "AnalysisInstanceState" state and passes its dye order, then its data and settings, to the view.
 * AssignGroup, called when the chart raises its group-assignment event, maps the controller's
 * selected graph IDs to data sources and offers the available groups, without the calibrator
 * group, in a selector dialog. It then either creates a new group or applies the chosen one
 * through IHrmGroupManagementService.
 */
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Collections.Generic;
using System.ComponentModel;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Services;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.Hrm
{
    public class ShiftedDerivativesPresenter : Presenter<IShiftedDerivatives>
    {
        #region Member Variables

        /// <summary>
        /// Assigned in OnViewReady; SelectedDataSources and AssignGroup read it, so they need
        /// OnViewReady to have run.
        /// </summary>
        private HrmDataModel dataModel;
        #endregion Member Variables


        #region AnalyticalViewsControllerBase
        /// <summary>
        /// Passes through to the view, which in turn stores the value on its chart control.
        /// </summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return View.AnalyticalViewsControllerBase; }
            set { View.AnalyticalViewsControllerBase = value; }
        }
        #endregion

        #region GroupManagementService
        /// <summary>
        /// Gets or sets the group management service.
        /// </summary>
        /// <value>The group management service.</value>
        [ServiceDependency]
        public IHrmGroupManagementService GroupManagementService
        { get; set; }
        #endregion

        #region DialogsService
        /// <summary>
        /// Gets or sets the HRM dialogs service.
        /// </summary>
        /// <value>The HRM dialogs service.</value>
        [ServiceDependency]
        public IHrmDialogsService HrmDialogsService
        { get; set; }
        #endregion

        #region SelectedDataSources
        /// <summary>
        /// Matches each data source's GraphId against the controller's selected graph IDs and
        /// copies the matches into an array; with selected IDs {A, C} and data sources A, B, C it
        /// returns A and C in data-source order. A null selection yields an empty sequence.
        /// </summary>
        private IEnumerable<HrmDataSource> SelectedDataSources
        {
            get
            {
                IEnumerable<System.Guid> selectedGraphs = AnalyticalViewsControllerBase.SelectedGraphs;
                if (selectedGraphs != null)
                {
                    return dataModel.DataSource.Where(d => selectedGraphs.Contains(d.GraphId)).ToArray();
                }
                return Enumerable.Empty<HrmDataSource>();
            }
        } 
        #endregion

		#region Methods related to data change (model/view)
		
		#region OnViewReady
		/// <summary>
		/// Called when [view ready].
		/// </summary>
		public override void OnViewReady()
		{
		    base.OnViewReady();
		    dataModel = WorkItem.State["AnalysisInstanceState"] as HrmDataModel;
		    if (dataModel == null)
		    {
		        // Unlike ResultTablePresenter, a missing model is an error here rather than a
		        // skipped step.
		        throw new System.InvalidOperationException("Data model not available");
		    }
		    View.SetDyeOrderDefinition(dataModel.DyeOrderDefinition);

		    View.SetChartData(dataModel.DataSource, dataModel.Settings);
		}
		#endregion
		#endregion

        #region AssignGroup
        /// <summary>
        /// Assigns a group to the selected samples.
        /// </summary>
        public void AssignGroup()
        {
            IEnumerable<HrmDataSource> selectedDataSources = SelectedDataSources;
            // An empty selection ends here without showing any dialog.
            if (selectedDataSources.Any())
            {
                if (GroupManagementService.AreGroupsChangeable(SelectedDataSources))
                {
                    // The available groups are copied into a new list, so removing the calibrator
                    // group changes only what the dialog offers, not dataModel.GroupsAvailable;
                    // only the first calibrator group found is removed.
                    var groups = new BindingList<HrmGroup>(dataModel.GroupsAvailable.ToList());
                    var calibratorGroup = groups.FirstOrDefault(g => g.GroupType == Hrm.Interop.GroupingEnum.CalibratorGroup);
                    if (calibratorGroup != null)
                        groups.Remove(calibratorGroup);

                    HrmGroup toBeChecked = null;
                    // A group is pre-checked only when all selected samples share one group: three
                    // samples in the same group check it, while samples spread over two groups
                    // check none.
                    if (selectedDataSources.GroupBy(d => d.Group).Count() == 1)
                    {
                        toBeChecked = selectedDataSources.First().Group;
                    }

                    HrmGroup group;
                    bool result = HrmDialogsService.ShowGroupSelector(groups, toBeChecked, out group);

                    // A false result leaves the groups unchanged; a true result with no group
                    // picked creates a new group for the selection, otherwise the picked group is
                    // applied.
                    if (result)
                    {
                        if (group == null)
                        {
                            GroupManagementService.AssignNewGroup(selectedDataSources, dataModel);
                        }
                        else
                        {
                            GroupManagementService.UpdateGroups(selectedDataSources, group, dataModel);
                        }
                    }
                }
            }
        }
        #endregion

        #region OnCloseView
        public override void OnCloseView()
        {
            base.OnCloseView();
        }
        #endregion
    }
}
