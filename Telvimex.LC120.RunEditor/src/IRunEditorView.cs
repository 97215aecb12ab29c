/*
 * Declares what a run editor view must offer. It reports whether editing is disabled and which
 * program and step are selected. It also takes commands to select items, enable or disable buttons
 * and modes, and attach WinForms BindingSources. Other commands set numeric input limits, fill the
 * charts, show messages and return the temperature profile as an image.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.RunEditor.Interface;
using Constants = Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.RunEditor
{
    public interface IRunEditorView
    {
        #region Accessors
        bool RunEditorModificationDisabled { get; }
        Interface.ExperimentDefinition.Step SelectedStep { get; }
        Interface.ExperimentDefinition.Program SelectedProgram { get; }
        #endregion

        #region Methods
        void AddPredefinedProgram();
        void EnableStepDetailPropertiesControls(bool enable);
        void SelectProgram(int programIndex);
        void SelectStep(int stepIndex);
        void SetAcquisitionMode(Infrastructure.Interface.Constants.AcquisitionMode acquisitionMode);
        void SetAddRemoveProgramMode(bool addEnabled, bool removeEnabled);
        void SetAddRemoveStepMode(bool addEnabled, bool removeEnabled);
        /// <summary>
        /// Takes the current detection format and returns a ChannelDefinition, so the caller gets a
        /// value back from the view.
        /// </summary>
        Interface.RunEditorConfiguration.ChannelDefinition SetDetectionFormat(Interface.RunEditorConfiguration.ChannelDefinition currentDetectionFormat);
        /// <summary>
        /// This and every other Set...Config method take the maximum first, then the minimum, then
        /// the increment, all as decimals.
        /// </summary>
        void SetDurationConfig(decimal maxDuration, decimal minDuration, decimal incrementDuration);
        void SetExperimentBindingSource(BindingSource experimentBindingSource);
        void SetGradientChartDataSource(IEnumerable<DoublePoint> points);
        void SetGradientMode(bool enabled);
        void SetMeasurementConfig(decimal maxMeasurement, decimal minMeasurement, decimal incrementMeasurement);
        /// <summary>
        /// Each flag covers one direction, so moving up and moving down can be enabled separately,
        /// just as the add and remove flags are.
        /// </summary>
        void SetMoveProgramMode(bool moveUpEnabled, bool moveDownEnabled);
        void SetMoveStepMode(bool moveUpEnabled, bool moveDownEnabled);
        void SetProgramBindingSource(BindingSource programBindingSource);
        void SetProgramMode(bool meltingProgramMode);
        void SetRampRateConfig(decimal maxRampRate, decimal minRampRate, decimal incrementRampRate);
        void SetSampleVolumeConfig(decimal maxSampleVolume, decimal minSampleVolume, decimal incrementSampleVolume);
        void SetStepDefinitionBindingSource(BindingSource stepDefinitionBindingSource);
        void SetStepDetailPropertiesBindingSource(BindingSource stepDetailPropertiesBindingSource);
        void SetTargetTempConfig(decimal maxTargetTemp, decimal minTargetTemp, decimal incrementTargetTemp);
        /// <summary>
        /// Takes the plain and gradient profiles side by side, each as a point series with its
        /// acquisition data given as nested sequences of points.
        /// </summary>
        void SetThermalProfileChartDataSource(IEnumerable<DoublePoint> chartData, IEnumerable<IEnumerable<DoublePoint>> acquisitionData, IEnumerable<DoublePoint> chartDataGradient, IEnumerable<IEnumerable<DoublePoint>> acquisitionDataGradient);
        void SetTouchdownDelayConfig(decimal maxDelay, decimal minDelay, decimal incrementDelay);
        void SetTouchdownLandingTempConfig(decimal maxLandingTemp, decimal minLandingTemp, decimal incrementLandingTemp);
        void SetTouchdownPropertiesEnabled(bool enabled);
        void SetTouchdownTempChangeConfig(decimal maxTempChange, decimal minTempChange, decimal incrementTempChange);
        void ShowInformationMessage(string message);
        void ShowWarningMessage(string message);
        void ShowWaitCursor(bool value);
        /// <summary>
        /// Takes exactly four dye names, in fixed positional order.
        /// </summary>
        void UpdateDyeNames(string firstDye, string secondDye, string thirdDye, string fourthDye);
        /// <summary>
        /// Returns the temperature profile as a System.Drawing Image.
        /// </summary>
        Image GetTemperatureProfileImage();
        #endregion
    }
}
