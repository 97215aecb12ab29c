/*
 * A WinForms user control that plots melting fluorescence curves in a threshold chart. It lets the
 * user drag four vertical temperature sliders, which mark the pre-melting start, the active
 * melting start and end, and the post-melting end, plus one horizontal positive threshold slider.
 * While a slider is dragged, the presenter is asked for a valid value, which either replaces the
 * proposed value or cancels the move. Once a value is committed, the presenter is told to update
 * the regions or the threshold. The presenter arrives through the Presenter property, which links
 * it back to this view; OnLoad calls its OnViewReady and then applies dye filter settings that
 * were saved before loading.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Interop;
using Telvimex.LC120.Analysis.Hrm.Properties;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.Hrm
{
    [SmartPart]
    public class MeltingFluorescence :UserControl
        ,IMeltingFluorescence, IUserSettingsSupport
    {
        /// <summary>
        /// Both accessors forward to the chart control, so this view stores no controller of its
        /// own.
        /// </summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get => this.chartControl.AnalyticalViewsControllerBase; set => this.chartControl.AnalyticalViewsControllerBase = value; }

        /// <summary>
        /// Standard .NET numeric format with three decimals and group separators, so a temperature
        /// of 72.5 shows as "72.500".
        /// </summary>
        private const string TemperatureSliderNumberFormat = "n3";
        /// <summary>
        /// Two decimals for the fluorescence threshold, so 0.5 shows as "0.50";
        /// UpdatePositiveNegativeSlider switches back to it in manual mode.
        /// </summary>
        private const string PositiveSliderNumberFormat = "n2";

        /// <summary>
        /// Used only while CreateChartBitmap renders, and the on-screen margin is restored
        /// afterwards.
        /// </summary>
        private const int BitmapExportBottomMargin = 65;

        /// <summary>
        /// Assigned inside CreateChartControl rather than in InitializeComponent; every later
        /// constructor step relies on it being set by the call made there.
        /// </summary>
        private BasicAnalysisChartControl<HrmDataSource, ThresholdChart> chartControl;

        /// <summary>
        /// All five sliders are created in the constructor, and the public threshold properties
        /// below read and write them directly.
        /// </summary>
        private IThresholdSlider preMeltingRegionStartSlider;
        private IThresholdSlider activeMeltingRegionStartSlider;
        private IThresholdSlider activeMeltingRegionEndSlider;
        private IThresholdSlider postMeltingRegionEndSlider;
        private IThresholdSlider positiveThresholdSlider;

        private IContainer components = null;
        private DevExpress.XtraEditors.LabelControl normalizationMethodLabelControl;
        private DevExpress.XtraEditors.RadioGroup normalizationModeRadioGroup;

        /// <summary>
        /// Getter and setter go straight to the slider, so the slider's ThresholdValue is the only
        /// place this boundary is stored.
        /// </summary>
        public double PreMeltingRegionStart
        {
            get { return this.preMeltingRegionStartSlider.ThresholdValue; }
            set { this.preMeltingRegionStartSlider.ThresholdValue = value; }
        }

        public double ActiveMeltingRegionStart
        {
            get { return this.activeMeltingRegionStartSlider.ThresholdValue; }
            set { this.activeMeltingRegionStartSlider.ThresholdValue = value; }
        }

        public double ActiveMeltingRegionEnd
        {
            get { return this.activeMeltingRegionEndSlider.ThresholdValue; }
            set { this.activeMeltingRegionEndSlider.ThresholdValue = value; }
        }

        public double PostMeltingRegionEnd
        {
            get { return this.postMeltingRegionEndSlider.ThresholdValue; }
            set { this.postMeltingRegionEndSlider.ThresholdValue = value; }
        }

        public double PositiveThreshold
        {
            get { return this.positiveThresholdSlider.ThresholdValue; }
            set { this.positiveThresholdSlider.ThresholdValue = value; }
        }

        /// <summary>
        /// The cast works because InitializeNormalizationModeUI gives each radio item a
        /// NormalizationMode value, so EditValue holds that enum once an item is selected or the
        /// property is set.
        /// </summary>
        public NormalizationMode NormalizationMode { get => (NormalizationMode)this.normalizationModeRadioGroup.EditValue; set => this.normalizationModeRadioGroup.EditValue = value; }

        public MeltingFluorescence()
        {
            // Must run first, because InitializeNormalizationModeUI at the end of the constructor
            // uses the label and radio group that it creates.
            InitializeComponent();

            // The helper calls CreateChartControl, which sets chartControl as a side effect; the
            // returned chart itself is not used here.
            DisposeHelper.SafePerformAction<ThresholdChart>(new ResultAction<ThresholdChart>(this.CreateChartControl));

            this.chartControl.Dock = DockStyle.Fill;

            this.chartControl.Chart.UseCustomTooltips = true;
            this.chartControl.Chart.EnableAxisScaling = false;

            this.chartControl.Chart.AxisX.Title.Text = Resources.TemperatureChartAxisCaption;
            this.chartControl.Chart.AxisY.Title.Text = Resources.FluorescenceChartAxisCaption;

            // Added after the designer's label and radio group, so it sits below them in z-order
            // and those bottom-right controls stay drawn over the filled chart.
            this.Controls.Add(this.chartControl);

            // The horizontal slider marks a fluorescence level on the Y axis and starts at 0 until
            // the presenter sets PositiveThreshold.
            this.positiveThresholdSlider = this.chartControl.Chart.AddNewThresholdSlider(0, Orientation.Horizontal);
            this.positiveThresholdSlider.Tooltip = Resources.PositiveNegativeManualSliderTooltip;
            this.positiveThresholdSlider.ThresholdValueChanged += this.PositiveThresholdSliderValueChanged;
            this.positiveThresholdSlider.SliderMoving += this.PositiveThresholdSliderMoving;
            this.positiveThresholdSlider.AllowOverlay = true;
            this.positiveThresholdSlider.AllowOutsideChartArea = true;
            this.positiveThresholdSlider.ValueDisplayFormat = PositiveSliderNumberFormat;

            this.chartControl.Chart.AddBackgroundContextMenuCommand(Resources.PositiveNegativeSliderSetHereCommandText, 15);

            // The four vertical sliders share one value-changed handler but each has its own
            // moving handler, because the presenter validates each boundary with a separate
            // method.
            this.preMeltingRegionStartSlider = this.chartControl.Chart.AddNewThresholdSlider(0, Orientation.Vertical);
            this.preMeltingRegionStartSlider.Tooltip = Resources.PreMeltingStartSliderTooltip;
            this.preMeltingRegionStartSlider.ThresholdValueChanged += this.MeltingRegionSliderValueChanged;
            this.preMeltingRegionStartSlider.SliderMoving += this.PreMeltingRegionStartSliderMoving;
            this.preMeltingRegionStartSlider.AllowOverlay = true;
            this.preMeltingRegionStartSlider.AllowOutsideChartArea = true;
            this.preMeltingRegionStartSlider.ValueDisplayFormat = TemperatureSliderNumberFormat;

            this.activeMeltingRegionStartSlider = this.chartControl.Chart.AddNewThresholdSlider(0, Orientation.Vertical);
            this.activeMeltingRegionStartSlider.Tooltip = Resources.ActiveMeltingStartSliderTooltip;
            this.activeMeltingRegionStartSlider.ThresholdValueChanged += this.MeltingRegionSliderValueChanged;
            this.activeMeltingRegionStartSlider.SliderMoving += this.ActiveMeltingRegionStartSliderMoving;
            this.activeMeltingRegionStartSlider.AllowOverlay = true;
            this.activeMeltingRegionStartSlider.AllowOutsideChartArea = true;
            this.activeMeltingRegionStartSlider.ValueDisplayFormat = TemperatureSliderNumberFormat;

            this.activeMeltingRegionEndSlider = this.chartControl.Chart.AddNewThresholdSlider(0, Orientation.Vertical);
            this.activeMeltingRegionEndSlider.Tooltip = Resources.ActiveMeltingEndSliderTooltip;
            this.activeMeltingRegionEndSlider.ThresholdValueChanged += this.MeltingRegionSliderValueChanged;
            this.activeMeltingRegionEndSlider.SliderMoving += this.ActiveMeltingRegionEndSliderMoving;
            this.activeMeltingRegionEndSlider.AllowOverlay = true;
            this.activeMeltingRegionEndSlider.AllowOutsideChartArea = true;
            this.activeMeltingRegionEndSlider.ValueDisplayFormat = TemperatureSliderNumberFormat;

            this.postMeltingRegionEndSlider = this.chartControl.Chart.AddNewThresholdSlider(0, Orientation.Vertical);
            this.postMeltingRegionEndSlider.Tooltip = Resources.PostMeltingEndSliderTooltip;
            this.postMeltingRegionEndSlider.ThresholdValueChanged += this.MeltingRegionSliderValueChanged;
            this.postMeltingRegionEndSlider.SliderMoving += this.PostMeltingRegionEndSliderMoving;
            this.postMeltingRegionEndSlider.AllowOverlay = true;
            this.postMeltingRegionEndSlider.AllowOutsideChartArea = true;
            this.postMeltingRegionEndSlider.ValueDisplayFormat = TemperatureSliderNumberFormat;

            InitializeNormalizationModeUI();
        }

        /// <summary>
        /// The out parameter matches the ResultAction&lt;ThresholdChart&gt; signature expected by
        /// the helper in the constructor.
        /// </summary>
        private void CreateChartControl(out ThresholdChart chart)
        {
            chart = new ThresholdChart();
            this.chartControl = new BasicAnalysisChartControl<HrmDataSource, ThresholdChart>(chart);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is notified before base.OnLoad raises the Load event, so it can
            // prepare before Load subscribers run.
            this._presenter.OnViewReady();

            base.OnLoad(e);

            // Dye selections passed to InitializeFromUserSettings before loading are kept in
            // settings and applied here.
            if (this.settings != null && settings.SelectedDyes != null)
            {
                this.chartControl.Chart.ActiveFilterValues = settings.SelectedDyes; //reactivate previously selected filter values
            }
            // Set last, so InitializeFromUserSettings applies settings directly only after the
            // saved ones have been restored.
            this.loaded = true;
        }

        private void InitializeNormalizationModeUI()
        {
            // Replaces the designer's items, whose values are null, with items carrying enum
            // values so the NormalizationMode getter can cast EditValue.
            this.normalizationModeRadioGroup.Properties.Items.Clear();
            this.normalizationModeRadioGroup.Properties.Items.Add(new RadioGroupItem(NormalizationMode.Proportional, NormalizationMode.Proportional.GetDescription()));
            this.normalizationModeRadioGroup.Properties.Items.Add(new RadioGroupItem(NormalizationMode.Linear, NormalizationMode.Linear.GetDescription()));
            // When editing is not allowed, only the label and radio group are hidden;
            // NormalizationMode can still be read and set in code.
            if (!Settings.Default.AllowNormalizationModeEdit)
            {
                this.normalizationMethodLabelControl.Visible = false;
                this.normalizationModeRadioGroup.Visible = false;
            }
        }

        public void SetChartData(HrmDataModel dataModel)
        {
            if (dataModel == null)
            {
                // A null model throws before any chart state is touched.
                throw new ArgumentNullException("dataModel");
            }

            // The dye order is assigned even when there is no data source, in which case the else
            // branch below clears the chart.
            this.chartControl.Chart.DyeOrderDefinition = dataModel.DyeOrderDefinition;
            if (dataModel.DataSource != null)
            {
                // The series creator is given the melting series type, the model settings and the
                // count of melting points to leave out.
                this.chartControl.SetData(dataModel.DataSource, new HrmChartSeriesCreator(HrmSeriesType.Melting, dataModel.Settings, dataModel.MeltingPointsToLeaveOutCount));
            }
            else
            {
                this.chartControl.Chart.ClearSeries();
                this.chartControl.Chart.ClearDyes();
            }
        }

        private void MeltingRegionSliderValueChanged(object sender, ControlKit.EventArgs<double> eventArgs)
        {
            // Runs after a committed change on any of the four vertical sliders.
            this.Presenter.UpdateMeltingRegions();
        }

        private void PositiveThresholdSliderValueChanged(object sender, ControlKit.EventArgs<double> eventArgs)
        {
            // The tooltip and format switch to manual mode before the presenter is told about the
            // new threshold.
            this.UpdatePositiveNegativeSlider(true);
            this.Presenter.UpdatePositiveThreshold();
        }

        private void PreMeltingRegionStartSliderMoving(object sender, SliderMovingEventArgs sliderMovingEventArgs)
        {
            // The presenter returns a nullable value: a value replaces the proposed position, for
            // example a proposed 71.25 becomes whatever is returned, and null cancels the move so
            // the slider stays put. The other three moving handlers follow the same pattern.
            var newValue = this.Presenter.GetValidPreMeltingRegionStart(sliderMovingEventArgs.NewValue);

            if (newValue.HasValue)
            {
                sliderMovingEventArgs.NewValue = newValue.Value;
            }
            else
            {
                sliderMovingEventArgs.Cancel = true;
            }
        }

        private void ActiveMeltingRegionStartSliderMoving(object sender, SliderMovingEventArgs sliderMovingEventArgs)
        {
            var newValue = this.Presenter.GetValidActiveMeltingRegionStart(sliderMovingEventArgs.NewValue);

            if (newValue.HasValue)
            {
                sliderMovingEventArgs.NewValue = newValue.Value;
            }
            else
            {
                sliderMovingEventArgs.Cancel = true;
            }
        }

        private void ActiveMeltingRegionEndSliderMoving(object sender, SliderMovingEventArgs sliderMovingEventArgs)
        {
            var newValue = this.Presenter.GetValidActiveMeltingRegionEnd(sliderMovingEventArgs.NewValue);

            if (newValue.HasValue)
            {
                sliderMovingEventArgs.NewValue = newValue.Value;
            }
            else
            {
                sliderMovingEventArgs.Cancel = true;
            }
        }

        private void PostMeltingRegionEndSliderMoving(object sender, SliderMovingEventArgs sliderMovingEventArgs)
        {
            var newValue = this.Presenter.GetValidPostMeltingRegionEnd(sliderMovingEventArgs.NewValue);

            if (newValue.HasValue)
            {
                sliderMovingEventArgs.NewValue = newValue.Value;
            }
            else
            {
                sliderMovingEventArgs.Cancel = true;
            }
        }

        private void PositiveThresholdSliderMoving(object sender, SliderMovingEventArgs sliderMovingEventArgs)
        {
            // Dragging counts as manual, so the tooltip and numeric format change at the first
            // move.
            this.UpdatePositiveNegativeSlider(true);

            // The current Y-axis minimum and maximum are passed, so the presenter can judge the
            // proposed threshold against the visible fluorescence range.
            var newValue = this.Presenter.GetValidPositiveThreshold(sliderMovingEventArgs.NewValue, chartControl.Chart.AxisY.Min, chartControl.Chart.AxisY.Max);

            if (newValue.HasValue)
            {
                sliderMovingEventArgs.NewValue = newValue.Value;
            }
            else
            {
                sliderMovingEventArgs.Cancel = true;
            }
        }

        /// <summary>
        /// In manual mode the slider shows its value as a two-decimal number. Otherwise it gets the
        /// automatic tooltip, and the resource caption is used as its display format instead of a
        /// numeric one.
        /// </summary>
        public void UpdatePositiveNegativeSlider(bool isManual)
        {
            if (isManual)
            {
                this.positiveThresholdSlider.Tooltip = Resources.PositiveNegativeManualSliderTooltip;
                this.positiveThresholdSlider.ValueDisplayFormat = PositiveSliderNumberFormat;
            }
            else
            {
                this.positiveThresholdSlider.Tooltip = Resources.PositiveNegativeSliderTooltip;
                this.positiveThresholdSlider.ValueDisplayFormat = Resources.PositiveNegativeSliderCaption;
            }
        }

        private void NormalizationModeRadioGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Wired in InitializeComponent; the presenter reads the new choice through
            // NormalizationMode.
            this.Presenter.UpdateNormalizationMode();
        }

        /// <summary>
        /// CreateNew makes ObjectBuilder build a new presenter for this view during build-up.
        /// </summary>
        [CreateNew]
        public MeltingFluorescencePresenter Presenter
        {
            get { return this._presenter; }
            // A null value is ignored, and a non-null presenter gets this control as its View
            // before any event handler uses it.
            set { if (value != null) { this._presenter = value; this._presenter.View = this; } }
        }
        private MeltingFluorescencePresenter _presenter;

        /// <summary>
        /// Stays false until OnLoad has finished, and decides whether InitializeFromUserSettings
        /// stores settings or applies them directly.
        /// </summary>
        private bool loaded;


        public Bitmap CreateChartBitmap()
        {
            // The current margin is kept so the finally block can restore it even if rendering
            // throws.
            int originalChartBottomMargin = this.chartControl.Chart.PlotAreaMargin.Bottom;
            try
            {
                this.chartControl.Chart.PlotAreaMargin.Bottom = BitmapExportBottomMargin;
                return this.chartControl.Chart.ChartToBitmap();
            }
            finally
            {
                this.chartControl.Chart.PlotAreaMargin.Bottom = originalChartBottomMargin;
            }
        }

        public ViewUserSettingsBase GetUserSettings()
        {
            // The active dyes are copied into an array. When they are null, SelectedDyes is left
            // unset in the returned settings.
            var selectedDyes = this.chartControl.Chart.ActiveFilterValues;
            var userSettings = new LcChartUserSettings();
            if (selectedDyes != null)
            {
                userSettings.SelectedDyes = selectedDyes.ToArray();
            }
            return userSettings;
        }

        /// <summary>
        /// Holds only settings received before load; OnLoad reads nothing but SelectedDyes from it.
        /// </summary>
        private LcChartUserSettings settings;

        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            // Settings of another type become null here: before load they clear any stored
            // settings, and after load they change nothing.
            var userSettings = viewUserSettings as LcChartUserSettings;

            if (!this.loaded)
            {
                settings = userSettings;
                // save the settings so that they can be applied when the control is loaded
                return;
            }

            if (userSettings != null && userSettings.SelectedDyes != null)
            {
                this.chartControl.Chart.ActiveFilterValues = userSettings.SelectedDyes;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The chart control is a child in Controls, so base.Dispose disposes it along with the
            // designer controls.
            if (disposing)
            {
                if (this._presenter != null)
                {
                    this._presenter.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout; its two radio items are replaced at runtime by
        /// InitializeNormalizationModeUI.
        /// </summary>
        private void InitializeComponent()
        {
            this.normalizationMethodLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.normalizationModeRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.normalizationModeRadioGroup.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // normalizationMethodLabelControl
            // 
            this.normalizationMethodLabelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.normalizationMethodLabelControl.Appearance.BackColor = System.Drawing.Color.White;
            this.normalizationMethodLabelControl.Appearance.Options.UseBackColor = true;
            this.normalizationMethodLabelControl.Location = new System.Drawing.Point(155, 300);
            this.normalizationMethodLabelControl.Name = "normalizationMethodLabelControl";
            this.normalizationMethodLabelControl.Size = new System.Drawing.Size(107, 13);
            this.normalizationMethodLabelControl.TabIndex = 4;
            this.normalizationMethodLabelControl.Text = "Normalization Method:";
            // 
            // normalizationModeRadioGroup
            // 
            this.normalizationModeRadioGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.normalizationModeRadioGroup.Location = new System.Drawing.Point(278, 293);
            this.normalizationModeRadioGroup.Name = "normalizationModeRadioGroup";
            this.normalizationModeRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.normalizationModeRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.normalizationModeRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.normalizationModeRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Proportional"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Linear")});
            this.normalizationModeRadioGroup.Size = new System.Drawing.Size(193, 29);
            this.normalizationModeRadioGroup.TabIndex = 5;
            this.normalizationModeRadioGroup.SelectedIndexChanged += new System.EventHandler(this.NormalizationModeRadioGroup_SelectedIndexChanged);
            // 
            // MeltingFluorescence
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.normalizationModeRadioGroup);
            this.Controls.Add(this.normalizationMethodLabelControl);
            this.Name = "MeltingFluorescence";
            this.Size = new System.Drawing.Size(435, 329);
            ((System.ComponentModel.ISupportInitialize)(this.normalizationModeRadioGroup.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
