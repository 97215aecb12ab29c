/*
 * A WinForms user control that draws melting curves in a threshold chart, with a horizontal slider
 * for the manual temperature shift and a lookup for choosing the shift type. It acts as a passive
 * view: slider moves, slider presses and releases, shift-type picks and chart group assignment are
 * forwarded to the presenter, which pushes data and settings back through SetChartData,
 * SetSettings and the other interface methods. The presenter must be injected through the
 * Presenter property before OnLoad, because OnLoad starts it with OnViewReady. Dye filter
 * selections leave through GetUserSettings and come back through InitializeFromUserSettings,
 * applied at once or held until OnLoad.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Properties;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

#endregion

namespace Telvimex.LC120.Analysis.Hrm
{
    /// <summary>
    /// Chart of the normalized melting fluorescence
    /// </summary>
    [SmartPart]
    public class NormalizedMeltingFluorescence : UserControl, INormalizedMeltingFluorescence, IUserSettingsSupport
    {
        #region Constants

        /// <summary>
        /// Bottom plot margin used only while CreateChartBitmap renders; the previous margin is put
        /// back afterwards.
        /// </summary>
        private const int BitmapExportBottomMargin = 65;
        /// <summary>
        /// Standard .NET numeric format: the slider shows its value with two decimals and group
        /// separators.
        /// </summary>
        private const string ManualShiftSliderNumberFormat = "n2";

        #endregion

        #region Private fields

        private BasicAnalysisChartControl<HrmDataSource, ThresholdChart> chartControl;
        /// <summary>
        /// Set when the lookup raises EditValueChanging and cleared in EditValueChanged, so the
        /// presenter only hears about value changes preceded by a Changing event.
        /// </summary>
        private bool isUserChangingShiftType;
        private IThresholdSlider manualThresholdSlider;

        #endregion

        #region Property implementations

        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return chartControl.AnalyticalViewsControllerBase; }
            set { chartControl.AnalyticalViewsControllerBase = value; }
        }

        /// <summary>
        /// The slider holds a fraction and this exposes a percentage: setting 25 stores 0.25,
        /// reading 0.25 returns 25.
        /// </summary>
        public double ManualShiftPercentage
        {
            get { return manualThresholdSlider.ThresholdValue*100.0; }
            set { manualThresholdSlider.ThresholdValue = value/100.0; }
        }

        public bool ManualShiftEditingEnabled
        {
            get { return manualThresholdSlider.Enabled; }
            set { manualThresholdSlider.Enabled = value; }
        }

        /// <summary>
        /// True while the slider is held; the presenter uses this to show normalized instead of
        /// shifted series during the drag.
        /// </summary>
        public bool IsManualThresholdSettingInProgress
        {
            get { return manualThresholdSlider.IsSliderClicked; }
        }

        #endregion

        #region Constructor

        public NormalizedMeltingFluorescence()
        {
            InitializeComponent();
            DisposeHelper.SafePerformAction<ThresholdChart>((out ThresholdChart chart) =>
                {
                    chart = new ThresholdChart();
                    chartControl = new BasicAnalysisChartControl<HrmDataSource, ThresholdChart>(chart);
                });
            #region Init Chart Layout

            Controls.Add(chartControl);
            chartControl.Dock = DockStyle.Fill;
            // Keeps the docked chart behind the lookup and label that InitializeComponent added,
            // so they stay visible on top of it.
            chartControl.SendToBack();

            chartControl.Chart.UseCustomTooltips = true;
            chartControl.Chart.AxisX.Title.Text = Resources.TemperatureChartAxisCaption;
            chartControl.Chart.AxisY.Title.Text = Resources.FluorescenceChartAxisCaption;
            chartControl.Chart.EnableAxisScaling = false;
            chartControl.Chart.EnableGroupAssignment = true;
            chartControl.Chart.EnableHidingSelected = true;
            chartControl.Chart.AssignGroup += ChartAssignGroup;

            #endregion

            #region Manual Threshold

            // The slider starts at 0 and only gets its real position when SetSettings assigns
            // ManualShiftPercentage.
            manualThresholdSlider = chartControl.Chart.AddNewThresholdSlider(0, Orientation.Horizontal);
            manualThresholdSlider.Tooltip = Resources.ManualShiftSliderTooltip;
            manualThresholdSlider.AllowOutsideChartArea = true;
            manualThresholdSlider.ThresholdValueChanged += ManualThresholdSliderValueChanged;
            manualThresholdSlider.ValueDisplayFormat = ManualShiftSliderNumberFormat;
            manualThresholdSlider.SliderMoving += ManualThresholdSliderMoving;
            manualThresholdSlider.ClickedStateChanged += ManualThresholdSliderClickedStateChanged;

            #endregion
        }

        #endregion

        #region OnLoad event

        /// <summary>
        /// Set at the end of OnLoad; decides whether InitializeFromUserSettings applies dyes at
        /// once or stores them for OnLoad.
        /// </summary>
        private bool loaded;
        /// <summary>
        /// Settings received before load, applied once in OnLoad.
        /// </summary>
        private LcChartUserSettings userSettings;
        private NormalizedMeltingFluorescencePresenter _presenter;

        protected override void OnLoad(EventArgs e)
        {
            // Runs first so the presenter has pushed settings and chart data before stored dye
            // filters are applied; a missing presenter makes this throw.
            Presenter.OnViewReady();
            base.OnLoad(e);

            if (userSettings != null && userSettings.SelectedDyes != null)
            {
                // Take over stored ones
                chartControl.Chart.ActiveFilterValues = userSettings.SelectedDyes;
            }

            loaded = true;
        }

        #endregion

        #region INormalizedMeltingFluorescence implementation

        public void SetChartData(BindingList<HrmDataSource> data, HrmSeriesType hrmSeriesType, HrmSettings settings)
        {
            // Null data clears both the series and the dye list; otherwise a new series creator
            // decides which series type is drawn.
            if (data != null)
                chartControl.SetData(data, new HrmChartSeriesCreator(hrmSeriesType, settings));
            else
            {
                chartControl.Chart.ClearSeries();
                chartControl.Chart.ClearDyes();
            }
        }

        public void SetDyeOrderDefinition(IEnumerable<string> dyeOrderDefinition)
        {
            chartControl.Chart.DyeOrderDefinition = dyeOrderDefinition;
        }

        public void SetSettings(HrmSettings settings)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");

            // The lookup's EditValue is bound to the settings' TemperatureShiftType with
            // OnPropertyChanged, so assigning the data source also selects the current shift type.
            settingsBindingSource.DataSource = settings;
            // Moving the slider here raises ThresholdValueChanged; the presenter ignores that echo
            // because it clears its handling flag around this call.
            ManualShiftPercentage = settings.ManualShiftPercentage;
        }

        public void SetShiftTypes(IEnumerable<ShiftTypeItem> temperatureShiftTypes)
        {
            if (temperatureShiftTypes == null)
                throw new ArgumentNullException("temperatureShiftTypes");

            shiftTypeItemBindingSource.DataSource = temperatureShiftTypes;
        }

        #region Events

        private void ShiftTypeLookUpEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            isUserChangingShiftType = true;
        }

        /// <summary>
        /// Only changes announced by EditValueChanging reach the presenter; the flag is reset first
        /// so one edit produces one update.
        /// </summary>
        private void ShiftTypeLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (isUserChangingShiftType)
            {
                isUserChangingShiftType = false;
                Presenter.UpdateShiftType((TemperatureShiftType) shiftTypeLookUpEdit.EditValue);
            }
        }

        private void ManualThresholdSliderValueChanged(object sender, ControlKit.EventArgs<double> eventArgs)
        {
            Presenter.UpdateManualShiftPercentage();
        }

        private void ChartAssignGroup(object sender, EventArgs eventArgs)
        {
            Presenter.AssignGroup();
        }

        /// <summary>
        /// The presenter maps the proposed value to the closest valid shift within the current Y
        /// axis range; a null answer cancels the move and leaves the slider where it was.
        /// </summary>
        private void ManualThresholdSliderMoving(object sender, SliderMovingEventArgs sliderMovingEventArgs)
        {
            var newManualShift = Presenter.GetValidManualShift(sliderMovingEventArgs.NewValue,
                                                               chartControl.Chart.AxisY.Min, chartControl.Chart.AxisY.Max);
            if (newManualShift != null)
                sliderMovingEventArgs.NewValue = newManualShift.Value;
            else
                sliderMovingEventArgs.Cancel = true;
        }

        private void ManualThresholdSliderClickedStateChanged(object sender, EventArgs eventArgs)
        {
            Presenter.HandleManualThresholdSetting();
        }

        #endregion

        #region Bitmap Creation

        /// <summary>
        /// Enlarges the bottom margin only for the export; the finally block restores the on-screen
        /// margin even if rendering throws.
        /// </summary>
        public Bitmap CreateChartBitmap()
        {
            var margin = chartControl.Chart.PlotAreaMargin.Bottom;
            try
            {
                chartControl.Chart.PlotAreaMargin.Bottom = BitmapExportBottomMargin;
                return chartControl.Chart.ChartToBitmap();
            }
            finally
            {
                chartControl.Chart.PlotAreaMargin.Bottom = margin;
            }
        }

        /// <summary>
        /// Only detaches the slider from the chart; the field still refers to it, so the shift
        /// properties keep working on the detached slider.
        /// </summary>
        public void HideManualShiftSlider()
        {
            chartControl.Chart.RemoveThresholdSlider(manualThresholdSlider);
        }

        #endregion

        #endregion

        /// <summary>
        /// gets the current user settings (the FilterValues of the chart)
        /// </summary>
        public ViewUserSettingsBase GetUserSettings()
        {
            // A null filter leaves SelectedDyes unset in the returned settings.
            var filter = chartControl.Chart.ActiveFilterValues;
            var settings = new LcChartUserSettings();
            if (filter != null)
                settings.SelectedDyes = filter.ToArray();
            return settings;
        }

        /// <summary>
        /// applies the given user settings  to the chart
        /// (gets called from the framework when switching between layout views)
        /// </summary>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            // Anything other than LcChartUserSettings becomes null; before load that null replaces
            // any earlier stored settings.
            var settings = viewUserSettings as LcChartUserSettings;
            if (loaded)
            {
                if (settings != null && settings.SelectedDyes != null)
                {
                    // Take over stored ones
                    chartControl.Chart.ActiveFilterValues = settings.SelectedDyes;
                }
            }
            else
                userSettings = settings;
        }

        #region Dispose

        /// <summary>
        /// Disposes the injected presenter; the chart control, as a child control, is disposed by
        /// the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private IContainer components;
        private DevExpress.XtraEditors.LookUpEdit shiftTypeLookUpEdit;
        private BindingSource shiftTypeItemBindingSource;
        private BindingSource settingsBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl1;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NormalizedMeltingFluorescence));
            this.shiftTypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.settingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.shiftTypeItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.shiftTypeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.shiftTypeItemBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // shiftTypeLookUpEdit
            // 
            resources.ApplyResources(this.shiftTypeLookUpEdit, "shiftTypeLookUpEdit");
            this.shiftTypeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.settingsBindingSource, "TemperatureShiftType", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.shiftTypeLookUpEdit.Name = "shiftTypeLookUpEdit";
            this.shiftTypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("shiftTypeLookUpEdit.Properties.Buttons"))))});
            this.shiftTypeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
                new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("shiftTypeLookUpEdit.Properties.Columns"), resources.GetString("shiftTypeLookUpEdit.Properties.Columns1"))});
            this.shiftTypeLookUpEdit.Properties.DataSource = this.shiftTypeItemBindingSource;
            this.shiftTypeLookUpEdit.Properties.DisplayMember = "Name";
            this.shiftTypeLookUpEdit.Properties.DropDownRows = 3;
            this.shiftTypeLookUpEdit.Properties.PopupFormMinSize = new System.Drawing.Size(100, 0);
            this.shiftTypeLookUpEdit.Properties.ShowFooter = false;
            this.shiftTypeLookUpEdit.Properties.ShowHeader = false;
            this.shiftTypeLookUpEdit.Properties.ValueMember = "Value";
            this.shiftTypeLookUpEdit.EditValueChanged += new System.EventHandler(this.ShiftTypeLookUpEdit_EditValueChanged);
            this.shiftTypeLookUpEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ShiftTypeLookUpEdit_EditValueChanging);
            // 
            // settingsBindingSource
            // 
            this.settingsBindingSource.DataSource = typeof(HrmSettings);
            // 
            // shiftTypeItemBindingSource
            // 
            this.shiftTypeItemBindingSource.DataSource = typeof(ShiftTypeItem);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Appearance.BackColor = System.Drawing.Color.White;
            this.labelControl1.Appearance.Options.UseBackColor = true;
            this.labelControl1.Name = "labelControl1";
            // 
            // NormalizedMeltingFluorescence
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.shiftTypeLookUpEdit);
            this.Name = "NormalizedMeltingFluorescence";
            ((System.ComponentModel.ISupportInitialize)(this.shiftTypeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.shiftTypeItemBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// The setter ignores null and gives the presenter a back-reference to this view, which its
        /// calls to View rely on.
        /// </summary>
        [CreateNew]
        public NormalizedMeltingFluorescencePresenter Presenter
        {
            get { return _presenter; }
            set
            {
                if (value != null)
                {
                    _presenter = value;
                    _presenter.View = this;
                }
            }
        }
    }
}
