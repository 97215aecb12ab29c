/*
 * Drives the melting chart view: OnViewReady takes the HRM data model from the work item state,
 * pushes settings, dye order, chart data and the allowed shift types to the view, then subscribes
 * to settings changes that OnCloseView unsubscribes. View actions come back through the public
 * methods: shift type and manual shift changes are written to the settings and announced through
 * NotifySettingsChanged under a wait cursor, slider press and release switch between normalized
 * and shifted series, and group assignment runs a dialog and the group management service. Two
 * flags stop the slider and the ManualShiftPercentage setting from echoing each change back to
 * each other.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Services;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;

#endregion

namespace Telvimex.LC120.Analysis.Hrm
{
    public class NormalizedMeltingFluorescencePresenter : Presenter<INormalizedMeltingFluorescence>
    {
        #region Private fields

        /// <summary>
        /// Assigned in OnViewReady; every other method assumes it is already set.
        /// </summary>
        private HrmDataModel dataModel;

        /// <summary>
        /// While false, slider value changes are not written to the settings; cleared whenever the
        /// presenter itself moves the slider.
        /// </summary>
        private bool handleManualShiftValueChange = true;
        /// <summary>
        /// While false, a ManualShiftPercentage change is not copied back to the slider; cleared
        /// while a slider change is being written to the settings.
        /// </summary>
        private bool handleManualShiftSettingsValueChange = true;

        #endregion

        #region Properties

        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return View.AnalyticalViewsControllerBase; }
            set { View.AnalyticalViewsControllerBase = value; }
        }

        [ServiceDependency]
        public IWindowsProviderService WindowsProviderService { get; set; }

        [ServiceDependency]
        public IHrmValidationService ValidationService { get; set; }

        [ServiceDependency]
        public IHrmGroupManagementService GroupManagementService { get; set; }

        [ServiceDependency]
        public IHrmDialogsService HrmDialogsService { get; set; }

        /// <summary>
        /// Selected graph ids come from the controller; null gives an empty sequence, otherwise
        /// matching data sources are materialized into an array.
        /// </summary>
        private IEnumerable<HrmDataSource> SelectedDataSources
        {
            get
            {
                var selectedGraphs = AnalyticalViewsControllerBase.SelectedGraphs;
                return selectedGraphs == null
                           ? Enumerable.Empty<HrmDataSource>()
                           : dataModel.DataSource.Where(d => selectedGraphs.Contains(d.GraphId)).ToArray();
            }
        }

        #endregion

        #region Presenter implementation

        public override void OnViewReady()
        {
            base.OnViewReady();
            // A missing entry or one of another type becomes null and stops the view with
            // InvalidOperationException.
            dataModel = WorkItem.State["AnalysisInstanceState"] as HrmDataModel;
            if (dataModel == null)
                throw new InvalidOperationException("Data model not available");

            // SetSettings moves the slider, which calls back into UpdateManualShiftPercentage; the
            // flag suppresses that write-back and notification, and finally restores it even if
            // SetSettings throws.
            handleManualShiftValueChange = false;
            try
            {
                View.SetSettings(dataModel.Settings);
            }
            finally
            {
                handleManualShiftValueChange = true;
            }
            View.SetDyeOrderDefinition(dataModel.DyeOrderDefinition);
            // The chart starts in Shifted mode; HandleManualThresholdSetting switches modes later.
            View.SetChartData(dataModel.DataSource, HrmSeriesType.Shifted, dataModel.Settings);

            SetupShiftTypes();
            UpdateManualShiftEditingMode();

            // Subscriptions come after the initial view state is set, so building that state does
            // not trigger these handlers.
            dataModel.Settings.TemperatureShiftTypes.ListChanged += TemperatureShiftTypesListChanged;
            dataModel.Settings.PropertyChanged += SettingsPropertyChanged;
        }

        #endregion

        #region OnCloseView

        public override void OnCloseView()
        {
            base.OnCloseView();
            // dataModel stays null if OnViewReady never ran or threw before assigning it.
            if (dataModel != null)
            {
                dataModel.Settings.TemperatureShiftTypes.ListChanged -= TemperatureShiftTypesListChanged;
                dataModel.Settings.PropertyChanged -= SettingsPropertyChanged;
            }
        }

        #endregion

        #region Event methods

        /// <summary>
        /// Items are always added in the order NoShift, AutomaticShift, ManualShift; automatic
        /// shift also needs CalibratorEnabled, and a null list yields an empty item list, never
        /// null.
        /// </summary>
        private void SetupShiftTypes()
        {
            var shiftTypeItems = new List<ShiftTypeItem>();

            var temperatureShiftTypes = dataModel.Settings.TemperatureShiftTypes;
            if (temperatureShiftTypes != null)
            {
                if (temperatureShiftTypes.Contains(TemperatureShiftType.NoShift))
                    shiftTypeItems.Add(new ShiftTypeItem { Name = TemperatureShiftType.NoShift.GetDescription(), Value = TemperatureShiftType.NoShift });
                if (temperatureShiftTypes.Contains(TemperatureShiftType.AutomaticShift) && Properties.Settings.Default.CalibratorEnabled)
                    shiftTypeItems.Add(new ShiftTypeItem { Name = TemperatureShiftType.AutomaticShift.GetDescription(), Value = TemperatureShiftType.AutomaticShift });
                if (temperatureShiftTypes.Contains(TemperatureShiftType.ManualShift))
                    shiftTypeItems.Add(new ShiftTypeItem { Name = TemperatureShiftType.ManualShift.GetDescription(), Value = TemperatureShiftType.ManualShift });
            }

            View.SetShiftTypes(shiftTypeItems);
        }

        private void UpdateManualShiftEditingMode()
        {
            // The slider is editable only while the shift type is ManualShift.
            View.ManualShiftEditingEnabled = dataModel.Settings.TemperatureShiftType == TemperatureShiftType.ManualShift;
        }

        private void TemperatureShiftTypesListChanged(object sender, ListChangedEventArgs listChangedEventArgs)
        {
            SetupShiftTypes();
        }

        private void SettingsPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            switch (propertyChangedEventArgs.PropertyName)
            {
                case "ManualShiftPercentage":
                    // Skipped when the change came from the slider; otherwise the slider is
                    // updated with the other flag cleared so its value-changed event does not
                    // write back and notify again.
                    if (handleManualShiftSettingsValueChange)
                    {
                        handleManualShiftValueChange = false;
                        try
                        {
                            View.ManualShiftPercentage = dataModel.Settings.ManualShiftPercentage;
                        }
                        finally
                        {
                            handleManualShiftValueChange = true;
                        }
                    }
                    break;
                case "TemperatureShiftType":
                    UpdateManualShiftEditingMode();
                    break;
            }
        }

        #endregion

        #region Public API

        /// <summary>
        /// Called when the slider's pressed state flips; each call rebuilds the chart series for
        /// the whole data source.
        /// </summary>
        public void HandleManualThresholdSetting()
        {
            if (View.IsManualThresholdSettingInProgress)
            {
                // temporarily use normalized calculation
                View.SetChartData(dataModel.DataSource, HrmSeriesType.Normalized, dataModel.Settings);
            }
            else
            {
                // back to normal (shifted) mode
                View.SetChartData(dataModel.DataSource, HrmSeriesType.Shifted, dataModel.Settings);
            }
        }

        public void UpdateShiftType(TemperatureShiftType temperatureShiftType)
        {
            // The setting is written first so handlers of NotifySettingsChanged see the new shift
            // type.
            dataModel.Settings.TemperatureShiftType = temperatureShiftType;

            WindowsProviderService.PerformWithWaitCursor(() => dataModel.Settings.NotifySettingsChanged(new HrmSettingsChangedEventArgs(AnalysisSettingsChangeType.AffectsResultsAndDiagram, HrmSettingsChangeType.ShiftTypeChanged)));
        }

        public void UpdateManualShiftPercentage()
        {
            // Writing ManualShiftPercentage raises PropertyChanged, and the cleared flag keeps
            // SettingsPropertyChanged from pushing the value back to the slider.
            if (handleManualShiftValueChange)
            {
                handleManualShiftSettingsValueChange = false;
                try
                {
                    dataModel.Settings.ManualShiftPercentage = View.ManualShiftPercentage;
                }
                finally
                {
                    handleManualShiftSettingsValueChange = true;
                }

                WindowsProviderService.PerformWithWaitCursor(() => dataModel.Settings.NotifySettingsChanged(new HrmSettingsChangedEventArgs(AnalysisSettingsChangeType.AffectsResultsAndDiagram, HrmSettingsChangeType.ManualShiftValueChanged)));
            }
        }

        /// <summary>
        /// Null means no valid value exists; the view then cancels the slider move.
        /// </summary>
        public double? GetValidManualShift(double value, double minimum, double maximum)
        {
            return ValidationService.GetClosestValidManualShiftValue(value, minimum, maximum);
        }

        public void AssignGroup()
        {
            var selectedDataSources = SelectedDataSources;
            // Nothing happens when no graph is selected or the service reports that the
            // selection's groups cannot be changed.
            if (selectedDataSources.Any() && GroupManagementService.AreGroupsChangeable(SelectedDataSources))
            {
                // ToList makes a copy, so removing the empty group does not alter the model's own
                // group list.
                var groupsAvailable = new BindingList<HrmGroup>(dataModel.GroupsAvailable.ToList());
                // IMPORTANT: remove empty group in this context
                var emptyGroup = groupsAvailable.FirstOrDefault(g => g.GroupType == Interop.GroupingEnum.Empty);
                if (emptyGroup != null)
                    groupsAvailable.Remove(emptyGroup);

                HrmGroup groupInUse = null;
                // A group is preselected only when all selected curves share it: three curves in
                // group A preselect A, a mix of A and B preselects nothing.
                if (selectedDataSources.GroupBy(d => d.Group).Count() == 1)
                {
                    groupInUse = selectedDataSources.First().Group;
                }

                // show group selection
                HrmGroup selectedGroup;
                var hasSelected = HrmDialogsService.ShowGroupSelector(groupsAvailable, groupInUse, out selectedGroup);
                // A false result from the dialog leaves all groups unchanged.
                if (hasSelected)
                {
                    if (selectedGroup == null) // new group selected
                        GroupManagementService.AssignNewGroup(selectedDataSources, dataModel);
                    else
                        GroupManagementService.UpdateGroups(selectedDataSources, selectedGroup, dataModel);
                }
            }
        }

        #endregion
    }

    #region ShiftTypeItem

    /// <summary>
    /// Lookup entry: Name is the shown text and Value the member bound to the settings'
    /// TemperatureShiftType.
    /// </summary>
    public class ShiftTypeItem
    {
        public string Name { get; set; }
        public TemperatureShiftType Value { get; set; }
    }

    #endregion
}
