/*
 * Drives the difference plot. OnViewReady subscribes to the view's reference-curve request, loads
 * the HrmDataModel from the work item state and hands it to the view. Each request recomputes the
 * reference curve from the model's data sources and settings. AssignGroup opens a group selector
 * for the curves selected in the analytical controller and applies the choice through the group
 * management service. SelectReferenceSamples replaces the model's reference sample positions and
 * raises a settings change. Every operation reads the dataModel field, so OnViewReady must run
 * first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Interop;
using Telvimex.LC120.Analysis.Hrm.Services;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.Hrm
{
    public class DifferencePlotPresenter : Presenter<IDifferencePlot>
    {
        /// <summary>
        /// Set in OnViewReady and null before then.
        /// </summary>
        private HrmDataModel dataModel;

        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return View.AnalyticalViewsControllerBase; }
            set
            {
                View.AnalyticalViewsControllerBase = value;
            }
        }

        /// <summary>
        /// Service that provides windows for the presenter
        /// </summary>
        [ServiceDependency]
        public IWindowsProviderService WindowsProviderService { get; set; }

        [ServiceDependency]
        public IHrmGroupManagementService GroupManagementService { get; set; }

        [ServiceDependency]
        public IHrmDialogsService HrmDialogsService { get; set; }

        [ServiceDependency]
        public IHrmCalculator HrmCalculator { get; set; }

        /// <summary>
        /// Keeps the data sources whose GraphId is among the controller's selected graphs,
        /// materialised with ToArray, and yields an empty sequence when there is no selection. For
        /// example, selected graphs {A, C} over sources with GraphIds A, B and C give the A and C
        /// sources.
        /// </summary>
        private IEnumerable<HrmDataSource> SelectedDataSources
        {
            get
            {
                return AnalyticalViewsControllerBase.SelectedGraphs != null ? dataModel.DataSource
                        .Where(
                            d =>
                            AnalyticalViewsControllerBase.SelectedGraphs.Contains(
                                d.GraphId)).ToArray() : Enumerable.Empty<HrmDataSource>();
            }
        }

        public override void OnViewReady()
        {
            base.OnViewReady();

            // Subscribed before SetChartData because the view raises its request during that call.
            View.ReferenceCurveRequired += ReferenceCurveRequiredOnView;

            dataModel = WorkItem.State["AnalysisInstanceState"] as HrmDataModel;
            if (dataModel == null)
            {
                throw new InvalidOperationException("Data model not available");
            }
            View.SetChartData(dataModel);
        }

        private void ReferenceCurveRequiredOnView(object sender, EventArgs eventArgs)
        {
            SetupReferenceCurve();
        }

        private void SetupReferenceCurve()
        {
            View.SetReferenceCurve(HrmChartSeriesCreator.CreateReferenceCurve(dataModel.DataSource,
                                                                              dataModel.Settings));
        }

        /// <summary>
        /// Does nothing when no curves are selected or when the service reports that their groups
        /// cannot be changed.
        /// </summary>
        public void AssignGroup()
        {
            IEnumerable<HrmDataSource> dataSources = SelectedDataSources;
            if (dataSources.Any() && GroupManagementService.AreGroupsChangeable(SelectedDataSources))
            {
                BindingList<HrmGroup> availableGroups =
                    new BindingList<HrmGroup>(dataModel.GroupsAvailable.ToList());

                // The non-grouping entry is removed from the dialog's choices, so it cannot be
                // picked.
                HrmGroup noneGroup = availableGroups.FirstOrDefault(g => g.GroupType == GroupingEnum.NonGrouping);
                if (noneGroup != null)
                {
                    availableGroups.Remove(noneGroup);
                }

                HrmGroup selectedGroup = null;
                // A group is preselected only when all selected sources share one. For example,
                // two sources in group G and one in H give a count of two, so nothing is
                // preselected.
                if (dataSources.GroupBy(d => d.Group).Count() == 1)
                {
                    selectedGroup = dataSources.First().Group;
                }

                HrmGroup dialogResultGroup;
                bool result = HrmDialogsService.ShowGroupSelector(availableGroups, selectedGroup, out dialogResultGroup);

                // A false result leaves the groups unchanged. A null group from a confirmed dialog
                // goes to AssignNewGroup, and any other group goes to UpdateGroups.
                if (result)
                {
                    if (dialogResultGroup == null)
                    {
                        //Create new Group
                        GroupManagementService.AssignNewGroup(dataSources, dataModel);
                    }
                    else
                    {
                        GroupManagementService.UpdateGroups(dataSources, dialogResultGroup, dataModel);
                    }
                }
            }
        }

        /// <summary>
        /// A null result from the selector leaves the settings untouched.
        /// </summary>
        public void SelectReferenceSamples()
        {
            IEnumerable<string> result = HrmDialogsService.ShowReferenceSamplesSelector(dataModel);
            if (result != null)
            {
                // List-change events are paused during the clear and re-add. Listeners then get a
                // single ResetBindings notification instead of one per item.
                dataModel.Settings.ReferenceSamplePositions.RaiseListChangedEvents = false;
                dataModel.Settings.ReferenceSamplePositions.Clear();
                foreach (var pos in result)
                {
                    dataModel.Settings.ReferenceSamplePositions.Add(pos);
                }
                dataModel.Settings.ReferenceSamplePositions.RaiseListChangedEvents = true;
                dataModel.Settings.ReferenceSamplePositions.ResetBindings();

                // The settings-changed notification runs under a wait cursor. It is marked as
                // delegated analysis with the ReferenceSamplesUpdated change type.
                WindowsProviderService.PerformWithWaitCursor(() => dataModel.Settings.NotifySettingsChanged(new HrmSettingsChangedEventArgs(AnalysisSettingsChangeType.AnalysisDelegated,
                        HrmSettingsChangeType.ReferenceSamplesUpdated)));
            }
        }
    }
}
