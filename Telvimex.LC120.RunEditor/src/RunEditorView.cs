using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.DMCore.CUI;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.RunEditor.Charting;
using Telvimex.LC120.RunEditor.Controls;
using Telvimex.LC120.RunEditor.Properties;
using Telvimex.LC120.Core;
using Telvimex.LC120.RunEditor.Interface;
using Telvimex.LC120.RunEditor.Interface.ExperimentDefinition;

namespace Telvimex.LC120.RunEditor
{
    /// <summary>
    /// Implements the View for the Run Editor.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Not possible to avoid in this case.")]
    [SmartPart]
    public partial class RunEditorView : XtraUserControl, IRunEditorView
    {
        private const int TemperatureProfileYAxisDecimals = 2;
        private const int ExperimentDurationLimit = 1000;
        private GradientDetails gradientDetails;
        private bool isRunEditorModificationDisabled;
        private PredefinedProgramDialog predefinedProgramDialog;
        private ChartFX.WinForms.TitleDockable warningTitle;
        private RunEditorViewPresenter _presenter;

        /// <summary>
        /// Creates an instance of the <see cref="RunEditorView"/>.
        /// </summary>
        public RunEditorView()
        {
            InitializeComponent();

            // Thermal profile chart
            lcChartThermalProfile.IsTimeChart = true;
            // This overrides the designer settings, which turn the filter panel on and the time
            // axis off for this chart.
            lcChartThermalProfile.IsFilterPanelVisible = false;
            lcChartThermalProfile.AxisY.LabelsFormat.Decimals = TemperatureProfileYAxisDecimals;

            // Set combined panel
            scrollableControlPanel1.AlwaysScrollActiveControlIntoView = false;

            // Duration warning tile
            warningTitle = new ChartFX.WinForms.TitleDockable
            {
                Text = string.Format("The estimated duration of the experiment exceeded {0} hours. Please shorten the duration.", ExperimentDurationLimit),
                Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold),
                Dock = ChartFX.WinForms.DockArea.Bottom
                };

            // These replace the tooltip texts the designer set from resources, so the warnings
            // come from Resources instead.
            toolTipControllerGradientRdGrp.SetToolTip(grpStepTouchDown, Resources.TouchDownNotAvailableWarning);
            toolTipControllerGradientRdGrp.SetToolTip(grpStepGradient, Resources.GradientNotAvailableWarning);
        }

        /// <summary>
        /// Gets or sets the presenter associated with this view.
        /// </summary>
        [CreateNew]
        public RunEditorViewPresenter Presenter
        {
            get
            {
                return _presenter;
            }

            set
            {
                // A null presenter is ignored and keeps the current one. Setting a presenter also
                // links it back to this view.
                if (value != null)
                {
                    _presenter = value;
                    _presenter.View = this;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the run editor has an experiment with raw data.
        /// </summary>
        public bool RunEditorModificationDisabled
        {
            get { return isRunEditorModificationDisabled; }
        }

        /// <summary>
        /// Gets the selected program in the program list.
        /// </summary>
        public Program SelectedProgram
        {
            // The cast assumes the program grid is bound to Program rows. This is null when no row
            // is focused.
            get { return (Program)gridViewProgram.GetFocusedRow(); }
        }

        /// <summary>
        /// Gets the selected step in the step list.
        /// </summary>
        public Step SelectedStep
        {
            // The cast assumes the step grid is bound to Step rows. This is null when no row is
            // focused.
            get { return (Step)gridViewStepDefinition.GetFocusedRow(); }
        }

        /// <summary>
        /// Overrides OnLoad
        /// </summary>
        /// <param name="e">Event args.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Thermal profile chart
            lcChartThermalProfile.AxisX.Title.Text = Presenter.RunEditorConstraintsConfiguration.ThermalProfileChartXAxisTitle;
            lcChartThermalProfile.AxisY.Title.Text = Presenter.RunEditorConstraintsConfiguration.ThermalProfileChartYAxisTitle;

            // Predefined programs
            predefinedProgramDialog = new PredefinedProgramDialog();
            predefinedProgramDialog.SetPredefinedProgramDefinitionDataSource(
                Presenter.RunEditorPredefinedThermalProfiles.PredefinedProgramDefinition.PredefinedPrograms, 
                "Name", "Id", "IconIndex");

            gradientDetails = new GradientDetails(Presenter.RunEditorConstraintsConfiguration.GradientChartXAxisTitle, Presenter.RunEditorConstraintsConfiguration.ThermalProfileChartYAxisTitle);

            // OnViewReady runs only after the chart titles, the predefined program dialog and
            // gradientDetails exist, because the presenter may call back into
            // SetGradientChartDataSource or AddPredefinedProgram, which use those fields.
            _presenter.OnViewReady();

            // The editors are locked only after base.OnLoad, so they stay editable for the
            // presenter's first pass and are then switched off for experiments with raw data.
            base.OnLoad(e);

            // The assignment inside the condition is intended: it stores whether the experiment
            // has raw data in the field that RunEditorModificationDisabled and SetDetectionFormat
            // read, and then tests that same value.
            if (isRunEditorModificationDisabled = Presenter.Experiment.HasRawData)
            {
                DisableExperimentDefinitionModification();
            }
        }

        /// <summary>
        /// Adds a new predefined program.
        /// </summary>
        public void AddPredefinedProgram()
        {
            predefinedProgramDialog.ShowDialog(Presenter.AddPredefinedProgram);
        }

        /// <summary>
        /// Enables or disables the step properties controls.
        /// </summary>
        /// <param name="enable">True to enable; False to disable.</param>
        public void EnableStepDetailPropertiesControls(bool enable)
        {
            foreach (Control control in pnlStepProperties.Controls)
            {
                control.Enabled = enable;
            }
        }

        /// <summary>
        /// Selects a program in the program list.
        /// </summary>
        /// <param name="programIndex">Index of the program to be selected.</param>
        public void SelectProgram(int programIndex)
        {
            // The row is both selected and focused. Changing the focused handle raises
            // FocusedRowChanged, and that handler reloads the step list through the presenter.
            gridViewProgram.SelectRow(programIndex);
            gridViewProgram.FocusedRowHandle = programIndex;
        }

        /// <summary>
        /// Selects a step in the step list.
        /// </summary>
        /// <param name="stepIndex">Index of the step to be selected.</param>
        public void SelectStep(int stepIndex)
        {
            // Changing the focused handle raises FocusedRowChanged, which makes the presenter
            // reload the step detail bindings.
            gridViewStepDefinition.SelectRow(stepIndex);
            gridViewStepDefinition.FocusedRowHandle = stepIndex;
        }

        /// <summary>
        /// Sets the acquisition mode.
        /// </summary>
        /// <param name="acquisitionMode">Acquisition mode.</param>
        public void SetAcquisitionMode(AcquisitionMode acquisitionMode)
        {
            switch (acquisitionMode)
            {
                case AcquisitionMode.None:
                    SetAcquisitionModeNone();
                    break;
                case AcquisitionMode.Single:
                    SetAcquisitionModeSingle();
                    break;
                case AcquisitionMode.Continuous:
                    SetAcquisitionModeContinuous();
                    break;
            }
        }

        /// <summary>
        /// Sets the mode for adding or removing a program.
        /// </summary>
        /// <param name="addEnabled">Is the add control enabled?</param>
        /// <param name="removeEnabled">Is the remove control enabled?</param>
        public void SetAddRemoveProgramMode(bool addEnabled, bool removeEnabled)
        {
            toolStripMenuItemAddProgram.Enabled = addEnabled;
            toolStripMenuItemRemoveProgram.Enabled = removeEnabled;

            btnProgAdd.Enabled = addEnabled;
            btnProgRemove.Enabled = removeEnabled;
        }

        /// <summary>
        /// Sets the mode for adding or removing a step.
        /// </summary>
        /// <param name="addEnabled">Is the add control enabled?</param>
        /// <param name="removeEnabled">Is the remove control enabled?</param>
        public void SetAddRemoveStepMode(bool addEnabled, bool removeEnabled)
        {
            toolStripMenuItemAddStep.Enabled = addEnabled;
            toolStripMenuItemRemoveStep.Enabled = removeEnabled;

            btnStepAdd.Enabled = addEnabled;
            btnStepRemove.Enabled = removeEnabled;
        }

        /// <summary>
        /// Sets the selected dyes.
        /// </summary>
        /// <param name="currentDetectionFormat">Current selected dyes.</param>
        /// <returns>Updated dye selection. Null if cancelled.</returns>
        public Interface.RunEditorConfiguration.ChannelDefinition SetDetectionFormat(Interface.RunEditorConfiguration.ChannelDefinition currentDetectionFormat)
        {
            DetectionFormatDialog detectionFormatDialog = new DetectionFormatDialog(Presenter.RunEditorPredefinedThermalProfiles, 
                Presenter.RunEditorConstraintsConfiguration);

            detectionFormatDialog.SetDetectionFormat(currentDetectionFormat);
            // The dialog opens read-only when the experiment has raw data, but the user can still
            // view the dyes.
            detectionFormatDialog.SetModificationEnabled(!isRunEditorModificationDisabled);

            if (detectionFormatDialog.ShowDialog() == DialogResult.OK)
            {
                return detectionFormatDialog.DetectionFormat;
            }

            // Null means the user cancelled, and the caller should keep the current detection
            // format.
            return null;
        }

        /// <summary>
        /// Sets the data for the duration from the configuration file.
        /// </summary>
        /// <param name="maxDuration">Value for max duration.</param>
        /// <param name="minDuration">Value for min duration.</param>
        /// <param name="incrementDuration">Value for increment duration.</param>
        public void SetDurationConfig(decimal maxDuration, decimal minDuration, decimal incrementDuration)
        {
            spinEditStepDuration.Properties.MaxValue = maxDuration;
            spinEditStepDuration.Properties.MinValue = minDuration;
            spinEditStepDuration.Properties.Increment = incrementDuration;
        }

        /// <summary>
        /// Sets the experiment binding source object.
        /// </summary>
        /// <param name="experimentBindingSource">Experiment binding source.</param>
        public void SetExperimentBindingSource(BindingSource experimentBindingSource)
        {
            // OnPropertyChanged writes each change of the spin value to Volume right away, without
            // waiting for focus to leave.
            spinEditSampleVolume.DataBindings.Add("Value", experimentBindingSource, "Volume", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Sets the gradient chart data source.
        /// </summary>
        /// <param name="points">Points to draw in the chart.</param>
        public void SetGradientChartDataSource(IEnumerable<DoublePoint> points)
        {
            // The chart is cleared even for null points, so an empty gradient leaves no old line
            // behind. The description labels keep their last text in that case.
            gradientDetails.lcChartGradient.ClearSeries();

            if (points != null)
            {
                SerieData serieData = new SerieData { Color = CUIColor.MiddleBlue, GalleryType = ChartFX.WinForms.Gallery.Lines };
                serieData.SetDataPoints(points);

                gradientDetails.lcChartGradient.AddSerie(serieData);
                gradientDetails.lblColumn.Text = Presenter.GradientChartDescriptionText.Item1;
                gradientDetails.lblTemperature.Text = Presenter.GradientChartDescriptionText.Item2;
            }
        }

        /// <summary>
        /// Sets the mode for setting the target/first target column/last target column temperature.
        /// </summary>
        /// <param name="enabled">True for enable gradient mode; False to disable it.</param>
        public void SetGradientMode(bool enabled)
        {
            // Gradient and single target temperature are mutually exclusive. The first/last column
            // editors are enabled exactly when the single target editor is disabled.
            lblGradientColumnFirstTargetTemp.Enabled = enabled;
            spinEditStepGradientColumnFirstTargetTemp.Enabled = enabled;
            lblGradientColumnFirstTargetTempMeasureUnit.Enabled = enabled;
            lblGradientColumnLastTargetTemp.Enabled = enabled;
            spinEditstepGradientColumnLastTargetTemp.Enabled = enabled;
            lblGradientColumnLastTargetTempMeasureUnit.Enabled = enabled;
            btnGradientDetails.Enabled = enabled;

            lblStepTargetTemp.Enabled = !enabled;
            spinEditStepTargetTemp.Enabled = !enabled;
            lblTargetMeasureUnit.Enabled = !enabled;
        }

        /// <summary>
        /// Sets the Touchdown properties for being enabled or disabled.
        /// </summary>
        /// <param name="enabled">True for enable Touchdown properties; False to disable it.</param>
        public void SetTouchdownPropertiesEnabled(bool enabled)
        {
            lblStepTouchDownTemperatureChange.Enabled = enabled;
            spinEditStepTouchDownTempChange.Enabled = enabled;
            lblStepTouchDownTemperatureChangeMeasureUnit.Enabled = enabled;
            lblStepTouchDownLandingTemperature.Enabled = enabled;
            spinEditStepTouchDownLandingTemperature.Enabled = enabled;
            lblStepTouchDownLandingTempMeasureUnit.Enabled = enabled;
            lblStepTouchDownDelay.Enabled = enabled;
            spinEditStepTouchDownDelay.Enabled = enabled;
            lblStepTouchDownDelayMeasureUnit.Enabled = enabled;
        }

        /// <summary>
        /// Sets the data for the measurement from the configuration file.
        /// </summary>
        /// <param name="maxMeasurement">Value for max measurement.</param>
        /// <param name="minMeasurement">Value for min measurement.</param>
        /// <param name="incrementMeasurement">Value for increment measurement.</param>
        public void SetMeasurementConfig(decimal maxMeasurement, decimal minMeasurement, decimal incrementMeasurement)
        {
            spinEditStepMeasurement.Properties.MaxValue = maxMeasurement;
            spinEditStepMeasurement.Properties.MinValue = minMeasurement;
            spinEditStepMeasurement.Properties.Increment = incrementMeasurement;
        }

        /// <summary>
        /// Sets the mode for moving a program.
        /// </summary>
        /// <param name="moveUpEnabled">Is the move up control enabled?</param>
        /// <param name="moveDownEnabled">Is the move down control enabled?</param>
        public void SetMoveProgramMode(bool moveUpEnabled, bool moveDownEnabled)
        {
            btnProgMoveUp.Enabled = moveUpEnabled;
            btnProgMoveDown.Enabled = moveDownEnabled;
        }

        /// <summary>
        /// Sets the mode for moving steps.
        /// </summary>
        /// <param name="moveUpEnabled">Is the move up control enabled?</param>
        /// <param name="moveDownEnabled">Is the move down control enabled?</param>
        public void SetMoveStepMode(bool moveUpEnabled, bool moveDownEnabled)
        {
            btnStepMoveUp.Enabled = moveUpEnabled;
            btnStepMoveDown.Enabled = moveDownEnabled;
        }

        /// <summary>
        /// Sets the program binding source object.
        /// </summary>
        /// <param name="programBindingSource">Binding source of programs.</param>
        public void SetProgramBindingSource(BindingSource programBindingSource)
        {
            // BeginUpdate and EndUpdate wrap the rebinding so that the grid redraws only once.
            gridProgram.BeginUpdate();
            gridProgram.DataSource = programBindingSource;
            gridProgram.EndUpdate();
        }

        /// <summary>
        /// Selects the program mode.
        /// </summary>
        /// <param name="meltingProgramMode"><code>true</code>if melting program mode, otherwise <code>false</code>.</param>
        public void SetProgramMode(bool meltingProgramMode)
        {
            if (meltingProgramMode)
            {
                SetMeltingMode();
            }
            else
            {
                SetNotMeltingMode();
            }
        }

        /// <summary>
        /// Sets the data for the ramp rate from the configuration file.
        /// </summary>
        /// <param name="maxRampRate">Value for max ramp rate.</param>
        /// <param name="minRampRate">Value for min ramp rate.</param>
        /// <param name="incrementRampRate">Value for increment ramp rate.</param>
        public void SetRampRateConfig(decimal maxRampRate, decimal minRampRate, decimal incrementRampRate)
        {
            spinEditStepRamp.Properties.MaxValue = maxRampRate;
            spinEditStepRamp.Properties.MinValue = minRampRate;
            spinEditStepRamp.Properties.Increment = incrementRampRate;
        }

        /// <summary>
        /// Sets the sample volume limits.
        /// </summary>
        /// <param name="maxSampleVolume">Max sample volume.</param>
        /// <param name="minSampleVolume">Min sample volume.</param>
        /// <param name="incrementSampleVolume">Increment sample volume.</param>
        public void SetSampleVolumeConfig(decimal maxSampleVolume, decimal minSampleVolume, decimal incrementSampleVolume)
        {
            spinEditSampleVolume.Properties.MaxValue = maxSampleVolume;
            spinEditSampleVolume.Properties.MinValue = minSampleVolume;
            spinEditSampleVolume.Properties.Increment = incrementSampleVolume;
        }

        /// <summary>
        /// Sets the step definition binding source object.
        /// </summary>
        /// <param name="stepDefinitionBindingSource">Step definition binding source.</param>
        public void SetStepDefinitionBindingSource(BindingSource stepDefinitionBindingSource)
        {
            // Replacing the data source raises DataSourceChanged on the view, and that handler
            // selects the first step.
            gridStepDefinition.BeginUpdate();
            gridStepDefinition.DataSource = stepDefinitionBindingSource;
            gridStepDefinition.EndUpdate();
        }

        /// <summary>
        /// Sets the binding for the step detail properties controls.
        /// </summary>
        /// <param name="stepDetailPropertiesBindingSource">Binding source of the step detail properties.</param>
        public void SetStepDetailPropertiesBindingSource(BindingSource stepDetailPropertiesBindingSource)
        {
            // Each call adds new bindings. Binding the same property of a control twice throws, so
            // this must be called only once per view. All of these bindings write back on every
            // change.
            spinEditStepRamp.DataBindings.Add("Value", stepDetailPropertiesBindingSource, "RampRate", false, DataSourceUpdateMode.OnPropertyChanged);
            spinEditStepDuration.DataBindings.Add("Value", stepDetailPropertiesBindingSource, "Duration", false, DataSourceUpdateMode.OnPropertyChanged);

            spinEditStepTargetTemp.DataBindings.Add("Value", stepDetailPropertiesBindingSource, "TargetTemperature", false, DataSourceUpdateMode.OnPropertyChanged);
            spinEditStepGradientColumnFirstTargetTemp.DataBindings.Add("Value", stepDetailPropertiesBindingSource, "GradientTempFirstColumn", false, DataSourceUpdateMode.OnPropertyChanged);
            spinEditstepGradientColumnLastTargetTemp.DataBindings.Add("Value", stepDetailPropertiesBindingSource, "GradientTempLastColumn", false, DataSourceUpdateMode.OnPropertyChanged);

            // The radio group is bound by index, not by enum value. See
            // StepMeasurementTypeEditValueChanged.
            rdGrpStepMeasurementType.DataBindings.Add("EditValue", stepDetailPropertiesBindingSource, "AcquisitionModeIndex", false, DataSourceUpdateMode.OnPropertyChanged);
            spinEditStepMeasurement.DataBindings.Add("Value", stepDetailPropertiesBindingSource, "AcquisitionInterval", false, DataSourceUpdateMode.OnPropertyChanged);

            spinEditStepTouchDownTempChange.DataBindings.Add("Value", stepDetailPropertiesBindingSource, "TemperatureChange", false, DataSourceUpdateMode.OnPropertyChanged);
            spinEditStepTouchDownLandingTemperature.DataBindings.Add("Value", stepDetailPropertiesBindingSource, "LandingTemperature", false, DataSourceUpdateMode.OnPropertyChanged);
            spinEditStepTouchDownDelay.DataBindings.Add("Value", stepDetailPropertiesBindingSource, "Delay", false, DataSourceUpdateMode.OnPropertyChanged);

            // SelectedIndex is bound to StepModeIndex, so the combo item order must match the
            // index the step exposes.
            cmbStepMode.DataBindings.Add("SelectedIndex", stepDetailPropertiesBindingSource, "StepModeIndex", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Sets the data for the target temperature from the configuration file.
        /// </summary>
        /// <param name="maxTargetTemp">Value for max target temperature.</param>
        /// <param name="minTargetTemp">Value for min target temperature.</param>
        /// <param name="incrementTargetTemp">Value for increment target temperature.</param>
        public void SetTargetTempConfig(decimal maxTargetTemp, decimal minTargetTemp, decimal incrementTargetTemp)
        {
            // The single target temperature and both gradient column temperatures share the same
            // limits and step.
            spinEditStepTargetTemp.Properties.MaxValue = maxTargetTemp;
            spinEditStepGradientColumnFirstTargetTemp.Properties.MaxValue = maxTargetTemp;
            spinEditstepGradientColumnLastTargetTemp.Properties.MaxValue = maxTargetTemp;

            spinEditStepTargetTemp.Properties.MinValue = minTargetTemp;
            spinEditStepGradientColumnFirstTargetTemp.Properties.MinValue = minTargetTemp;
            spinEditstepGradientColumnLastTargetTemp.Properties.MinValue = minTargetTemp;

            spinEditStepTargetTemp.Properties.Increment = incrementTargetTemp;
            spinEditStepGradientColumnFirstTargetTemp.Properties.Increment = incrementTargetTemp;
            spinEditstepGradientColumnLastTargetTemp.Properties.Increment = incrementTargetTemp;
        }

        /// <summary>
        /// Sets the thermal profile chart data source.
        /// </summary>
        /// <param name="chartData">Thermal profile chart data.</param>
        /// <param name="acquisitionData">Acquisition data.</param>
        /// <param name="chartDataGradient">Thermal profile chart data end of gradient.</param>
        /// <param name="acquisitionDataGradient">Acquisition data end of gradient.</param>
        public void SetThermalProfileChartDataSource(
            IEnumerable<DoublePoint> chartData,
            IEnumerable<IEnumerable<DoublePoint>> acquisitionData, 
            IEnumerable<DoublePoint> chartDataGradient, 
            IEnumerable<IEnumerable<DoublePoint>> acquisitionDataGradient)
        {
            lcChartThermalProfile.ClearSeries();

            // The warning title is removed on every redraw, so it is only shown when the new
            // profile again goes past the threshold further down.
            if (lcChartThermalProfile.Titles.Contains(warningTitle))
            {
                lcChartThermalProfile.Titles.RemoveAt(lcChartThermalProfile.Titles.IndexOf(warningTitle));
            }

            // A null or empty profile leaves the chart cleared, with no series and no warning. The
            // gradient and acquisition series are drawn only when a base profile exists.
            if (chartData != null)
            {
                DoublePoint[] profile = chartData.ToArray();

                if (profile.Any())
                {
                    SerieData serieData = new SerieData
                        {
                            Description = "Thermal Profile", 
                            Color = CUIColor.MiddleBlue, 
                            GalleryType = ChartFX.WinForms.Gallery.Lines
                        };

                    // Plot chart
                    serieData.SetDataPoints(profile);
                    lcChartThermalProfile.AddSerie(serieData);

                    // The end-of-gradient profile is a second line series with no description. It
                    // is only drawn when the main profile has points.
                    if (chartDataGradient != null)
                    {
                        DoublePoint[] profileGradient = chartDataGradient.ToArray();

                        if (profileGradient.Any())
                        {
                            serieData = new SerieData
                                {
                                    Color = CUIColor.MiddleBlue, 
                                    GalleryType = ChartFX.WinForms.Gallery.Lines
                                };

                            // Plot chart
                            serieData.SetDataPoints(profileGradient);
                            lcChartThermalProfile.AddSerie(serieData);
                        }
                    }

                    // Plot acquisition fluorescence point series
                    System.Drawing.Color[] colorList = new[] { CUIColor.DarkBlue, CUIColor.MiddleBlue, CUIColor.LightBlue, CUIColor.IceBlue };

                    if (acquisitionData != null)
                    {
                        IEnumerable<DoublePoint>[] acquisitionPoints = acquisitionData.ToArray();

                        if (acquisitionPoints.Any())
                        {
                            // Starts at the first color for each call. Each inner enumerable
                            // becomes its own scatter series.
                            int i = 0;

                            foreach (IEnumerable<DoublePoint> acquisitionSerie in acquisitionPoints)
                            {
                                SerieData acquisitionSerieData = new SerieData
                                    {
                                        Description = "Acquisition points", 
                                        MarkerShape = ChartFX.WinForms.MarkerShape.Circle, 
                                        MarkerSize = 2, 
                                        GalleryType = ChartFX.WinForms.Gallery.Scatter, 
                                        Color = colorList[i++]
                                    };

                                acquisitionSerieData.SetDataPoints(acquisitionSerie);
                                lcChartThermalProfile.AddSerie(acquisitionSerieData);
                            }
                        }
                    }

                    if (acquisitionDataGradient != null)
                    {
                        IEnumerable<DoublePoint>[] acquisitionPointsGradient = acquisitionDataGradient.ToArray();

                        if (acquisitionPointsGradient.Any())
                        {
                            // Restarts at the first color, so the gradient acquisition series
                            // match the colors of the normal acquisition series.
                            int i = 0;

                            foreach (IEnumerable<DoublePoint> acquisitionSerieGradient in acquisitionPointsGradient)
                            {
                                SerieData acquisitionSerieDataGradient = new SerieData
                                    {
                                        Description = "Acquisition points", 
                                        MarkerShape = ChartFX.WinForms.MarkerShape.Circle, 
                                        MarkerSize = 2, 
                                        GalleryType = ChartFX.WinForms.Gallery.Scatter, 
                                        Color = colorList[i++]
                                    };

                                acquisitionSerieDataGradient.SetDataPoints(acquisitionSerieGradient);
                                lcChartThermalProfile.AddSerie(acquisitionSerieDataGradient);
                            }
                        }
                    }

                    // 60 * 60 * ExperimentDurationLimit is 3,600,000 seconds, and it is compared with the
                    // X value of the last profile point. The warning title is added at most once, because
                    // the earlier step in this method removes any previous copy.
                    if (profile.Last().X > 60 * 60 * ExperimentDurationLimit)
                    {
                        if (!lcChartThermalProfile.Titles.Contains(warningTitle))
                        {
                            lcChartThermalProfile.Titles.Add(warningTitle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the data for the touchdown delay from the configuration file.
        /// </summary>
        /// <param name="maxDelay">Value for max touchdown delay.</param>
        /// <param name="minDelay">Value for min touchdown delay.</param>
        /// <param name="incrementDelay">Value for increment touchdown delay.</param>
        public void SetTouchdownDelayConfig(decimal maxDelay, decimal minDelay, decimal incrementDelay)
        {
            spinEditStepTouchDownDelay.Properties.MaxValue = maxDelay;
            spinEditStepTouchDownDelay.Properties.MinValue = minDelay;
            spinEditStepTouchDownDelay.Properties.Increment = incrementDelay;
        }

        /// <summary>
        /// Sets the data for the touchdown landing temperature from the configuration file.
        /// </summary>
        /// <param name="maxLandingTemp">Value for max touchdown landing temperature.</param>
        /// <param name="minLandingTemp">Value for min touchdown landing temperature.</param>
        /// <param name="incrementLandingTemp">Value for increment touchdown landing temperature.</param>
        public void SetTouchdownLandingTempConfig(decimal maxLandingTemp, decimal minLandingTemp, decimal incrementLandingTemp)
        {
            spinEditStepTouchDownLandingTemperature.Properties.MaxValue = maxLandingTemp;
            spinEditStepTouchDownLandingTemperature.Properties.MinValue = minLandingTemp;
            spinEditStepTouchDownLandingTemperature.Properties.Increment = incrementLandingTemp;
        }

        /// <summary>
        /// Sets the data for the touchdown temperature change from the configuration file.
        /// </summary>
        /// <param name="maxTempChange">Value for max touchdown temperature change.</param>
        /// <param name="minTempChange">Value for min touchdown temperature change.</param>
        /// <param name="incrementTempChange">Value for increment touchdown temperature change.</param>
        public void SetTouchdownTempChangeConfig(decimal maxTempChange, decimal minTempChange, decimal incrementTempChange)
        {
            spinEditStepTouchDownTempChange.Properties.MaxValue = maxTempChange;
            spinEditStepTouchDownTempChange.Properties.MinValue = minTempChange;
            spinEditStepTouchDownTempChange.Properties.Increment = incrementTempChange;
        }

        /// <summary>
        /// Shows an information message.
        /// </summary>
        /// <param name="message">The information message to display.</param>
        public void ShowInformationMessage(string message)
        {
            XtraMessageBox.Show(LookAndFeel, message, "Run Editor", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Shows a warning message.
        /// </summary>
        /// <param name="message">The warning message to display.</param>
        public void ShowWarningMessage(string message)
        {
            XtraMessageBox.Show(LookAndFeel, message, "Run Editor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Sets the behavior of the cursor.
        /// </summary>
        /// <param name="value">True for changing the cursor; False for normal cursor.</param>
        public void ShowWaitCursor(bool value)
        {
            // Any false value resets the cursor to the arrow, not to the control's default cursor.
            if (value)
            {
                Cursor = Cursors.WaitCursor;
            }
            else
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Updates the names of the displayed dyes.
        /// </summary>
        /// <param name="firstDye">Name of the first dye.</param>
        /// <param name="secondDye">Name of the second dye.</param>
        /// <param name="thirdDye">Name of the third dye.</param>
        /// <param name="fourthDye">Name of the fourth dye.</param>
        public void UpdateDyeNames(string firstDye, string secondDye, string thirdDye, string fourthDye)
        {
            lblDye1Name.Text = firstDye;
            lblDye2Name.Text = secondDye;
            lblDye3Name.Text = thirdDye;
            lblDye4Name.Text = fourthDye;
        }

        /// <summary>
        /// Converts the internal chart in a bitmap.
        /// </summary>
        /// <returns>Bitmap.</returns>
        public System.Drawing.Image GetTemperatureProfileImage()
        {
            // Returns a new bitmap of the chart as it is currently drawn, including any duration
            // warning title.
            return lcChartThermalProfile.ChartToBitmap();
        }

        #region Private methods
        /// <summary>
        /// Disables all the controls that are used to create an experiment definition,
        /// in case opened experiment has raw data.
        /// </summary>
        private void DisableExperimentDefinitionModification()
        {
            // Duplicated code to enable/disable the controls here to avoid wasting memory
            // if this part of the code is not executed.

            // Measurement group panel
            spinEditSampleVolume.Properties.ReadOnly = true;

            // Step Definition Group Panel
            SetAddRemoveStepMode(false, false);
            SetMoveStepMode(false, false);

            // Step detail properties
            spinEditStepRamp.Properties.ReadOnly = true;
            // AllowFocused is cleared together with ReadOnly so the user cannot tab into a locked
            // editor.
            spinEditStepRamp.Properties.AllowFocused = false;

            spinEditStepDuration.Properties.ReadOnly = true;
            spinEditStepDuration.Properties.AllowFocused = false;

            spinEditStepTargetTemp.Properties.ReadOnly = true;
            spinEditStepTargetTemp.Properties.AllowFocused = false;
            spinEditStepGradientColumnFirstTargetTemp.Properties.ReadOnly = true;
            spinEditStepGradientColumnFirstTargetTemp.Properties.AllowFocused = false;
            spinEditstepGradientColumnLastTargetTemp.Properties.ReadOnly = true;
            spinEditstepGradientColumnLastTargetTemp.Properties.AllowFocused = false;

            // A radio group has no read-only setting in this method, so it is disabled instead.
            rdGrpStepMeasurementType.Enabled = false;
            spinEditStepMeasurement.Properties.ReadOnly = true;
            spinEditStepMeasurement.Properties.AllowFocused = false;

            spinEditStepTouchDownTempChange.Properties.ReadOnly = true;
            spinEditStepTouchDownTempChange.Properties.AllowFocused = false;
            spinEditStepTouchDownLandingTemperature.Properties.ReadOnly = true;
            spinEditStepTouchDownLandingTemperature.Properties.AllowFocused = false;
            spinEditStepTouchDownDelay.Properties.ReadOnly = true;
            spinEditStepTouchDownDelay.Properties.AllowFocused = false;

            // The step mode combo is disabled instead of set read-only.
            cmbStepMode.Enabled = false;

            // Program Detection 
            SetAddRemoveProgramMode(false, false);

            // Program List
            SetMoveProgramMode(false, false);

            // The grid's name and cycle editors are repository items shared by all rows, so one
            // ReadOnly flag locks the whole column. AllowFocus stops the cell from taking focus.
            repItemTextEditName.ReadOnly = true;
            _colName.OptionsColumn.AllowFocus = false;

            _repItemSpinEditCycleNr.ReadOnly = true;
            _colCycleNr.OptionsColumn.AllowFocus = false;
        }

        /// <summary>
        /// Sets the acquisition mode to continuous.
        /// </summary>
        private void SetAcquisitionModeContinuous()
        {
            spinEditStepMeasurement.Enabled = true;
            lblStepMeasurementUnit.Enabled = true;
            spinEditStepRamp.Enabled = false;
            spinEditStepDuration.Enabled = false;
            // In continuous mode the ramp rate shows two decimals and cannot be edited, together
            // with the duration. The other modes use one decimal.
            spinEditStepRamp.Properties.EditMask = "n2";
        }

        /// <summary>
        /// Sets the acquisition mode to none.
        /// </summary>
        private void SetAcquisitionModeNone()
        {
            spinEditStepMeasurement.Enabled = false;
            lblStepMeasurementUnit.Enabled = false;
            spinEditStepRamp.Enabled = true;
            spinEditStepDuration.Enabled = true;
            // None and Single set the controls in the same way.
            spinEditStepRamp.Properties.EditMask = "n1";
        }

        /// <summary>
        /// Sets the acquisition mode to single.
        /// </summary>
        private void SetAcquisitionModeSingle()
        {
            spinEditStepMeasurement.Enabled = false;
            lblStepMeasurementUnit.Enabled = false;
            spinEditStepRamp.Enabled = true;
            spinEditStepDuration.Enabled = true;
            spinEditStepRamp.Properties.EditMask = "n1";
        }

        /// <summary>
        /// Sets the controls for the melting mode
        /// </summary>
        private void SetMeltingMode()
        {
            cmbStepMode.Enabled = false;
            // Item indexes follow the AcquisitionMode order used in
            // StepMeasurementTypeEditValueChanged. In melting mode the first item cannot be chosen
            // and the step mode combo is locked.
            rdGrpStepMeasurementType.Properties.Items[0].Enabled = false;
            rdGrpStepMeasurementType.Properties.Items[1].Enabled = true;
            rdGrpStepMeasurementType.Properties.Items[2].Enabled = true;
        }

        /// <summary>
        /// Selects the normal mode.
        /// </summary>
        private void SetNotMeltingMode()
        {
            cmbStepMode.Enabled = true;
            // Outside melting mode the second item is the one that cannot be chosen, and the other
            // two are enabled.
            rdGrpStepMeasurementType.Properties.Items[0].Enabled = true;
            rdGrpStepMeasurementType.Properties.Items[1].Enabled = false;
            rdGrpStepMeasurementType.Properties.Items[2].Enabled = true;
        }
        #endregion

        #region Event Handlers
        private void AddProgramClick(object sender, EventArgs e)
        {
            AddPredefinedProgram();
        }

        private void AddStepClick(object sender, EventArgs e)
        {
            Program selectedProgram = (Program)gridViewProgram.GetFocusedRow();

            // The program is read from the grid focus at click time. It is null when no program
            // row is focused.
            _presenter.AddPredefinedStep(selectedProgram);
        }

        private void BtnGradientDetailsClick(object sender, EventArgs e)
        {
            gradientDetails.ShowDialog();
        }

        private void BtnProgMoveDownClick(object sender, EventArgs e)
        {
            _presenter.MoveProgram(false);
        }

        private void BtnProgMoveUpClick(object sender, EventArgs e)
        {
            _presenter.MoveProgram(true);
        }

        private void BtnStepMoveDownClick(object sender, EventArgs e)
        {
            _presenter.MoveStep(false);
        }

        private void BtnStepMoveUpClick(object sender, EventArgs e)
        {
            _presenter.MoveStep(true);
        }

        private void DetectionFormatClick(object sender, EventArgs e)
        {
            _presenter.SetDetectionFormat();
        }

        private void GridViewProgramFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Changing the program replaces the step list. That raises DataSourceChanged, which
            // then selects the first step.
            _presenter.UpdateStepListDataSource();
        }

        private void GridViewStepDefinitionDataSourceChanged(object sender, EventArgs e)
        {
            // Select first step after grid control has been populated and selection moved to top element
            SelectStep(0);
            // After rebinding, the step details must follow the first row even if the focused
            // handle did not change. In that case FocusedRowChanged would not fire.
            _presenter.UpdateStepDetailDataSource();
        }

        private void GridViewStepDefinitionFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            _presenter.UpdateStepDetailDataSource();
        }

        private void RemoveProgramClick(object sender, EventArgs e)
        {
            Program selectedProgram = (Program)gridViewProgram.GetFocusedRow();

            _presenter.DeleteProgram(selectedProgram);
        }

        private void RemoveStepClick(object sender, EventArgs e)
        {
            Program selectedProgram = (Program)gridViewProgram.GetFocusedRow();
            Step selectedStep = (Step)gridViewStepDefinition.GetFocusedRow();

            _presenter.DeleteStep(selectedProgram, selectedStep);
        }

        private void RepItemSpinEditCycleNrEditValueChanged(object sender, EventArgs e)
        {
            // Force grid to post value immediately
            gridProgram.FocusedView.PostEditor();

            _presenter.CalculateThermalProfileChart();
        }

        private void SplitContainerMainLayout(object sender, LayoutEventArgs e)
        {
            // This is a trick to increase the distance of the splitter if the user presses the [+] button
            // to open the step definition properties. If not, it will re-adjust the size of the split 
            // panel to its default value when dragging the splitter.
            if (Presenter != null)
            {
                // The thermal chart panel gets all the height left over after the step panel and
                // the splitter bar. When that is less than the configured minimum, it falls back
                // to the minimum. For example, with a height of 800, a splitter of 5 and a step
                // panel of 500, the minimum becomes 295 if the configured minimum is below that.
                int minHeightThermalProfilePanel = Presenter.RunEditorConstraintsConfiguration.ThermalProfileChartMinHeight;

                if (splitContainerMain.Height-splitContainerMain.SplitterBounds.Height > pnlProgramDetectionStep.Size.Height + minHeightThermalProfilePanel)
                {
                    splitContainerMain.Panel2.MinSize = splitContainerMain.Height - pnlProgramDetectionStep.Size.Height - splitContainerMain.SplitterBounds.Height;
                }
                else
                {
                    splitContainerMain.Panel2.MinSize = minHeightThermalProfilePanel;
                }
            }
        }

        private void StepMeasurementTypeEditValueChanged(object sender, EventArgs e)
        {
            RadioGroup radioGroup = (RadioGroup)sender;

            // A DBNull EditValue shows up while the binding has no current step. Casting it to int
            // would throw, so the event is ignored.
            if (radioGroup.EditValue == DBNull.Value)
            {
                // Swallow the event when the measurement mode is null
                return;
            }

            // The radio group's EditValue is bound to AcquisitionModeIndex and is cast straight to
            // AcquisitionMode. Because of this, the item order in the radio group must match the
            // enum values.
            AcquisitionMode acquisitionMode = (AcquisitionMode)((int)radioGroup.EditValue);
            _presenter.StepAcquisitionModeHandling(acquisitionMode);
        }

        private void StepDetailsMouseLeave(object sender, EventArgs e)
        {
            // MouseLeave can fire before a presenter is set. Leaving a step group panel pushes the
            // edited values into the domain model.
            if (_presenter != null)
            {
                _presenter.UpdateDomainModel();
            }
        }

        private void ToolTipControllerGradientRdGrpBeforeShow(object sender, ToolTipControllerShowEventArgs e)
        {
            // && binds tighter than ||, so each hovered group is checked against its own step
            // mode. The tooltip is hidden when the hovered group does not conflict with the step
            // mode the user has selected.
            if (e.SelectedControl == grpStepGradient && SelectedStep.StepMode == StepMode.Touchdown ||
                e.SelectedControl == grpStepTouchDown && SelectedStep.StepMode == StepMode.Gradient)
            {
                // We don't want to show the tooltip when the step mode and the mouse is hovering either Gradientor Touchdown groups controls.
                // This will collision with step mode
                e.Show = false;
            }
            }
        #endregion

        #region Dispose Method
        /// <summary>
        /// Disposes of the resources used by the view.
        /// </summary>
        /// <param name="disposing">True if disposing, False otherwise.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The view owns its presenter and disposes it together with itself.
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }

                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
