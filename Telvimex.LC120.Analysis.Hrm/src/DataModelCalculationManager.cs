/*
 * Connects an HRM data model to the HRM calculator. It reacts to initialization, loading, settings
 * changes and data source edits by running the matching set of calculation steps, and it marks the
 * analysis dirty where needed. Every calculation path goes through SafePerformCalculation. That
 * method suspends list-change notifications while the calculator writes results, shows an error
 * dialog if any step reports failure, optionally finishes initialization, and then resets bindings
 * once. A full recalculation runs the whole chain from melting curves through groups and
 * difference curves, while lighter paths recompute only the shift-dependent or difference curves.
 * A loaded analysis reuses its stored normalization parameters unless temperature shift validation
 * fails, invalid parameters are found or the user confirms a library version change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using log4net;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Services;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Common.Analysis;

namespace Telvimex.LC120.Analysis.Hrm
{
    /// <summary>
    /// Class for HRM calculation integration.
    /// </summary>
    public class DataModelCalculationManager : DataModelCalculationManager<HrmDataModel, HrmDataSource, HrmSettings, GeneSettings, SampleSettings>
    {
        #region Fields

        /// <summary>
        /// Logger for calculation progress, for warnings about invalid normalization parameters and
        /// for a missing library version.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DataModelCalculationManager));

        /// <summary>
        /// Receives IsDirty = true after any change to the analysis content; this class only ever
        /// sets the flag, it does not clear it.
        /// </summary>
        private IDirtyStateManager dirtyStateManager;

        /// <summary>
        /// Performs every numeric step; each of its calculation methods returns a success flag that
        /// the manage methods collect.
        /// </summary>
        private IHrmCalculator hrmCalculator;

        /// <summary>
        /// Shows warnings, questions and error dialogs, and runs dialogs outside the wait cursor.
        /// </summary>
        private IWindowsProviderService windowsProvider;

        private IHrmValidationService validationService;

        /// <summary>
        /// Applies group renames to the data model.
        /// </summary>
        private IHrmGroupManagementService groupManagementService;

        /// <summary>
        /// When false, Settings_SettingsChanged still checks the event argument type but starts no
        /// calculation.
        /// </summary>
        private bool handleSettingsChange = true;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DataModelCalculationManager" /> class.
        /// </summary>
        /// <param name="tmCallingDataModel">Data model of the calling analysis.</param>
        /// <param name="dirtyStateManager">Dirty state manager.</param>
        /// <param name="hrmCalculator">HRM calculator.</param>
        /// <param name="windowsProvider">The windows provider.</param>
        /// <param name="validationService">The validation service.</param>
        /// <param name="groupManagementService">The group management service.</param>
        public DataModelCalculationManager(
            HrmDataModel tmCallingDataModel,
            IDirtyStateManager dirtyStateManager,
            IHrmCalculator hrmCalculator,
            IWindowsProviderService windowsProvider,
            IHrmValidationService validationService,
            IHrmGroupManagementService groupManagementService)
            : base(tmCallingDataModel)
        {
            #region Argument Check

            // Each dependency is checked in parameter order, so the first null one names the
            // exception; the base constructor has already received the data model by then.
            if (dirtyStateManager == null)
            {
                throw new ArgumentNullException("dirtyStateManager");
            }

            if (hrmCalculator == null)
            {
                throw new ArgumentNullException("hrmCalculator");
            }

            if (windowsProvider == null)
            {
                throw new ArgumentNullException("windowsProvider");
            }

            if (validationService == null)
            {
                throw new ArgumentNullException("validationService");
            }

            if (groupManagementService == null)
            {
                throw new ArgumentNullException("groupManagementService");
            }

            #endregion Argument Check

            // Each field is assigned once here and not reassigned afterwards.
            this.dirtyStateManager = dirtyStateManager;
            this.hrmCalculator = hrmCalculator;
            this.windowsProvider = windowsProvider;
            this.validationService = validationService;
            this.groupManagementService = groupManagementService;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Manages the calculation.
        /// </summary>
        /// <param name="finishInitialization">Set true to finish data model initialization.</param>
        protected override void ManageCalculation(bool finishInitialization)
        {
            // No work is done here; calculations in this class start from Initialize, Update,
            // InitializeLoaded and the settings and data source change handlers.
            return;
        }

        /// <summary>
        /// Manages base calculation.
        /// </summary>
        /// <param name="finishInitialization">Set true to finish data model initialization.</param>
        protected override void ManageBaseCalculation(bool finishInitialization)
        {
            return;
        }

        /// <summary>
        /// Manages advanced calculation.
        /// </summary>
        /// <param name="finishInitialization">Set true to finish data model initialization.</param>
        protected override void ManageAdvancedCalculation(bool finishInitialization)
        {
            return;
        }

        /// <summary>
        /// Handles the data source reset.
        /// </summary>
        protected override void HandleDataSourceReset()
        {
            // A reset of the data source list only marks the analysis dirty; no recalculation is
            // started.
            this.dirtyStateManager.IsDirty = true;
        }

        /// <summary>
        /// Handles the data source item changed event.
        /// </summary>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <param name="changedDataSource">The changed data source.</param>
        protected override void HandleDataSourceItemChanged(PropertyDescriptor propertyDescriptor, HrmDataSource changedDataSource)
        {
            #region Argument Check

            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException("propertyDescriptor");
            }

            #endregion Argument Check

            // Color and Group edits only mark the analysis dirty, a change of Removed runs a full
            // recalculation without finishing initialization, and any other property is ignored.
            if (propertyDescriptor.Name == "Color" || propertyDescriptor.Name == "Group")
            {
                this.dirtyStateManager.IsDirty = true;
            }
            else if (propertyDescriptor.Name == "Removed")
            {
                this.ManageFullRecalculation(false);
            }
        }

        /// <summary>
        /// Initializes data model for the first time.
        /// </summary>
        public override void Initialize()
        {
            // Runs first, so an automatic shift requested without an enabled calibrator becomes
            // NoShift before RecalculateAll decides whether to calculate calibrator derivatives;
            // its return value is not needed here.
            this.ValidateTemperatureShift();

            this.ManageFullRecalculation(true);
        }

        /// <summary>
        /// Updates the settings deeper in object hierarchy if required.
        /// </summary>
        public override void Update()
        {
            // Rebuilds the offered shift types for the current calibrator state, possibly changing
            // the selection, before the full recalculation reads TemperatureShiftType.
            this.UpdateTemperatureShifts();

            this.ManageFullRecalculation(true);
        }

        /// <summary>
        /// Initializes the loaded analysis.
        /// </summary>
        public override void InitializeLoaded()
        {
            // Example: if the stored library version differs from the calculator's and the user
            // answers yes, the full chain runs; otherwise the stored parameters are reused through
            // ManageCalculationForLoaded, which can still fall back to a full recalculation.
            if (IsRecalculationRequired())
            {
                this.ManageFullRecalculation(true);
            }
            else
            {
                this.ManageCalculationForLoaded(true);
            }
        }

        /// <summary>
        /// Handles the event that the settings got changed.
        /// </summary>
        /// <param name="sender">sender of the event.</param>
        /// <param name="e">The <see cref="AnalysisSettings{GeneSettings, SampleSettings}.SettingsChangedEventArgs"/> instance containing the event data.</param>
        protected override void Settings_SettingsChanged(object sender, AnalysisSettings<GeneSettings, SampleSettings>.SettingsChangedEventArgs e)
        {
            // The type check comes before the handleSettingsChange gate, so a wrong argument type
            // throws even while handling is off.
            var hrmArgs = e as HrmSettingsChangedEventArgs;
            if (hrmArgs == null)
            {
                throw new InvalidOperationException("Hrm settings changed event arguments are not valid.");
            }

            if (this.handleSettingsChange)
            {
                // Shift type and manual shift value changes recompute only the shift-dependent
                // curves, reference sample updates recompute only the difference curves, and group
                // renames touch only group names. The other listed types rerun the full chain, and
                // unlisted types are ignored.
                switch (hrmArgs.HrmSettingsChangeType)
                {
                    case HrmSettingsChangeType.Updated:
                        this.ManageFullRecalculation(false);
                        break;
                    case HrmSettingsChangeType.ShiftTypeChanged:
                        this.ManageShiftBasedCalculation();
                        break;
                    case HrmSettingsChangeType.ManualShiftValueChanged:
                        this.ManageShiftBasedCalculation();
                        break;
                    case HrmSettingsChangeType.ReferenceSamplesUpdated:
                        // Marked dirty here because ManageDifferenceCurvesCalculation does not set
                        // the dirty flag itself.
                        this.dirtyStateManager.IsDirty = true;
                        this.ManageDifferenceCurvesCalculation();
                        break;
                    case HrmSettingsChangeType.MeltingRegionsChanged:
                        this.ManageFullRecalculation(false);
                        break;
                    case HrmSettingsChangeType.PositiveThresholdChanged:
                        this.ManageFullRecalculation(false);
                        break;
                    case HrmSettingsChangeType.RemovedStateChanged:
                        this.ManageFullRecalculation(false);
                        break;
                    case HrmSettingsChangeType.GroupsRenamed:
                        // EventData is cast with as, so data of another type arrives as null and
                        // RenameGroups throws ArgumentNullException.
                        this.RenameGroups(hrmArgs.EventData as IEnumerable<SettingsGroup>);
                        break; 
                    case HrmSettingsChangeType.NormalizationModeChanged:
                        this.ManageFullRecalculation(false);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Renames the groups on samples infected by settings group rename
        /// </summary>
        /// <param name="settingsGroups">The settings groups with renamed groups.</param>
        private void RenameGroups(IEnumerable<SettingsGroup> settingsGroups)
        {
            #region Argument Check

            if (settingsGroups == null)
            {
                throw new ArgumentNullException("settingsGroups");
            }

            #endregion Argument Check

            // For each settings group, every group in use whose current name is among that group's
            // original names gets the settings group's name through the group management service;
            // GroupsUsed is read again for each settings group.
            foreach (var settingsGroup in settingsGroups)
            {
                var groupsUsed = this.DataModel.GroupsUsed;
                var renamedGroups = groupsUsed
                    .Where<HrmGroup>(g => settingsGroup.OriginalNames.Contains(g.GroupName))
                    .ToArray();
                this.groupManagementService.RenameGroups(renamedGroups, settingsGroup.Name, this.DataModel);
            }
        }

        /// <summary>
        /// Determines whether recalculation for loaded analysis is required or not.
        /// </summary>
        /// <returns>True if recalculation is required, otherwise, false.</returns>
        private bool IsRecalculationRequired()
        {
            // True in two cases. Either temperature shift validation changed an automatic shift
            // (its warning has already been shown), or measured data exists, the stored library
            // version differs from the calculator's and the user confirms the question. A declined
            // question keeps the stored results.
            bool result = false;

            if (!this.ValidateTemperatureShift())
            {
                result = true;
            }
            else if (this.DataModel.HasMeasuredData)
            {
                // Throws InvalidOperationException when the calculator reports a null or empty
                // version.
                string calculationLibraryVersion = this.GetCalculationLibraryVersion();
                if (this.DataModel.CalculationLibraryVersion != calculationLibraryVersion)
                {
                    if (this.windowsProvider.ShowQuestion(Properties.Resources.HrmRecalculationSuggestionMessage, Properties.Resources.HrmCalculationCaption))
                    {
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Validates the temperature shift.
        /// </summary>
        /// <returns>True if validation was successful.</returns>
        private bool ValidateTemperatureShift()
        {
            // Only one combination fails: the calibrator is disabled in the application settings
            // while the model asks for AutomaticShift. The model's shift type is then changed to
            // NoShift, a warning is shown and false is returned; the changed setting stays in
            // place.
            bool result = true;

            if (!Properties.Settings.Default.CalibratorEnabled && this.DataModel.Settings.TemperatureShiftType == TemperatureShiftType.AutomaticShift)
            {
                this.DataModel.Settings.TemperatureShiftType = TemperatureShiftType.NoShift;

                this.windowsProvider.ShowWarning(    
                    Properties.Resources.CalibratorNotConfiguredWarningMessage,
                    Properties.Resources.AnalysisName);

                result = false;
            }

            return result;
        }

        /// <summary>
        /// Safely performs calculation.
        /// </summary>
        /// <param name="calculation">The calculation to be performed.</param>
        /// <param name="finishInitialization">Set true to finish data model initialization.</param>
        private void SafePerformCalculation(Func<bool> calculation, bool finishInitialization)
        {
            bool calculationResult;
            // The HandleDataSourceChange flag is cleared for the whole calculation and restored in
            // the finally block, even when the calculation throws.
            this.HandleDataSourceChange = false;
            try
            {
                // List change notifications stay off while the calculator writes into the items.
                // They are then re-enabled and followed by a single ResetBindings, so bound views
                // refresh once.
                this.DataModel.DataSource.RaiseListChangedEvents = false;
                calculationResult = calculation();

                // A false result from any step gives one generic error dialog, shown outside the
                // wait cursor; execution continues, so initialization still finishes and bindings
                // are still reset.
                if (!calculationResult)
                {
                    this.windowsProvider.PerformWithoutWaitCursor(() => this.windowsProvider.ShowDetailedErrorMessage(
                        Properties.Resources.CalculationErrorText,
                        Properties.Resources.CalculationErrorCaption));
                }

                // Initialization is completed on the calculated state, even when the calculation
                // reported failure.
                if (finishInitialization)
                {
                    this.DataModel.FinishInitialization();
                }

                this.DataModel.DataSource.RaiseListChangedEvents = true;
                this.DataModel.DataSource.ResetBindings();
            }
            finally
            {
                this.HandleDataSourceChange = true;
            }
        }

        /// <summary>
        /// Performs full recalculation.
        /// </summary>
        /// <param name="finishInitialization">Set true to finish data model initialization.</param>
        private void ManageFullRecalculation(bool finishInitialization)
        {
            log.Debug("Performing full HRM recalculation...");

            // Valid normalization parameters are kept (first false) and the calibrator is treated
            // as in range (second false).
            this.SafePerformCalculation(() => this.RecalculateAll(false, false), finishInitialization);

            // Set after the calculation, whether or not it succeeded.
            this.dirtyStateManager.IsDirty = true;
        }

        /// <summary>
        /// Performs recalculation for loaded analysis.
        /// </summary>
        /// <param name="finishInitialization">Set true to finish data model initialization.</param>
        private void ManageCalculationForLoaded(bool finishInitialization)
        {
            log.Debug("Performing HRM recalculation for loaded analysis...");

            this.SafePerformCalculation(
                () =>
                {
                    // A null result means the stored normalization parameters were invalid. The
                    // full chain then runs with normalization parameters forced to defaults. Only
                    // this fallback marks the analysis dirty, so a loaded file that needs no
                    // fallback stays clean.
                    var result = this.RecalculateForLoaded();
                    if (!result.HasValue)
                    {
                        result = this.RecalculateAll(true, false);
                        this.dirtyStateManager.IsDirty = true;
                    }

                    return result.Value;
                },
                finishInitialization);
        }

        /// <summary>
        /// Performs difference curves calculation.
        /// </summary>
        private void ManageDifferenceCurvesCalculation()
        {
            log.Debug("Performing HRM difference curves recalculation...");

            this.SafePerformCalculation(
                () =>
                {
                    // Passes false like RecalculateForLoaded; only RecalculateAll passes true.
                    // Failure states are refreshed afterwards because ResolveFailure reads the
                    // reference sample positions.
                    var result = this.hrmCalculator.CalculateDifferenceCurves(this.DataModel.Settings, this.DataModel.DataSource, false);
                    this.UpdateFailure();
                    return result;
                },
                false);
        }

        /// <summary>
        /// Performs calculation based on reference curves shift.
        /// </summary>
        private void ManageShiftBasedCalculation()
        {
            log.Debug("Performing HRM difference curves recalculation...");

            this.SafePerformCalculation(
                () =>
                {
                    // CalculateTemperatureShifts fills this list with data sources, which are then
                    // flagged CalibratorOutOfRange. The full chain is rerun with
                    // calibratorOutOfRange true, and the nested call's result is not part of the
                    // returned success.
                    var temporaryCollection = new List<HrmDataSource>();
                    var shiftsCalculationResult = this.hrmCalculator.CalculateTemperatureShifts(
                        this.DataModel.Settings,
                        this.DataModel.DataSource,
                        temporaryCollection);

                    if (temporaryCollection.Any<HrmDataSource>())
                    {
                        temporaryCollection.ForEach(
                            d =>
                                {
                                    d.CalibratorOutOfRange = true;
                                });
                        this.RecalculateAll(false, true);
                    }

                    // These three steps run even after the nested full recalculation, so shifted,
                    // derivative and difference curves are rebuilt again from the current
                    // settings.
                    var shiftedCalculationResult = this.hrmCalculator.CalculateShiftedCurves(this.DataModel.Settings, this.DataModel.DataSource);
                    var derivativesCalculationResult = this.hrmCalculator.CalculateShiftedDerivatives(this.DataModel.DataSource);
                    var differenceCalculationResult = this.hrmCalculator.CalculateDifferenceCurves(this.DataModel.Settings, this.DataModel.DataSource, false);
                    this.UpdateFailure();

                    bool[] results = 
                        {
                            shiftsCalculationResult, 
                            shiftedCalculationResult, 
                            derivativesCalculationResult,
                            differenceCalculationResult
                        };
                    // Every step runs regardless of earlier failures; the combined result is true
                    // only if all four succeeded.
                    return results.All(r => r);
                },
                false);

            // Set after the calculation finishes, regardless of its outcome.
            this.dirtyStateManager.IsDirty = true;
        }

        /// <summary>
        /// Performs all required calculations.
        /// </summary>
        /// <param name="alwaysSetNormalizationParametersToDefaults">if set to <c>true</c> [always set normalization parameters to defaults].</param>
        /// <param name="calibratorOutOfRange">if set to <c>true</c> [calibrator out of range].</param>
        /// <returns>True if calculation was successful.</returns>
        private bool RecalculateAll(bool alwaysSetNormalizationParametersToDefaults, bool calibratorOutOfRange)
        {
            // The third argument is false only on the nested call made for out-of-range calibrator
            // sources.
            this.hrmCalculator.ResetToDefaults(this.DataModel.DataSource, true, !calibratorOutOfRange);
            var meltingCurveCalculationResult = this.hrmCalculator.RecalculateMeltingCurves(this.DataModel.DataSource);

            // Passes false where RecalculateForLoaded passes true; plate height and width come
            // from the model's plate size.
            var negativeCalculationResult = this.hrmCalculator.FindNegative(
                this.DataModel.Settings,
                this.DataModel.DataSource,
                false,
                this.DataModel.PlateSize.Height, 
                this.DataModel.PlateSize.Width);

            // new data (e.g. file created by HRM but an empty plate)
            if (this.DataModel.Settings.IsEmpty)
            {
                // Empty settings get full defaults, which also depend on whether a calibrator is
                // present. They are then marked non-empty, so later runs keep them and only
                // revalidate normalization.
                this.hrmCalculator.SetSettingsToDefaults(
                    this.DataModel.Settings, 
                    this.DataModel.DataSource,
                    this.DataModel.HasCalibrator,
                    this.DataModel.PlateSize.Height,
                    this.DataModel.PlateSize.Width,
                    true);

                this.DataModel.Settings.IsEmpty = false;
            }
            else if (alwaysSetNormalizationParametersToDefaults || !this.ValidateNormalizationParameters())
            {
                // Reached when defaults are forced or validation fails. With
                // alwaysSetNormalizationParametersToDefaults true the || short-circuits, so
                // validation and its dialog are skipped. Example: the loaded-file fallback passes
                // true after RecalculateForLoaded has already shown the dialog, so it appears
                // once.
                this.hrmCalculator.SetNormalizationParametersToDefaults(
                    this.DataModel.Settings,
                    this.DataModel.DataSource,
                    this.DataModel.PlateSize.Height,
                    this.DataModel.PlateSize.Width);
            }
            
            // Runs after any defaults above, so the normalized curves use the final region bounds.
            var normalizedCalculationResult = this.hrmCalculator.CalculateNormalizedCurves(this.DataModel.Settings, this.DataModel.DataSource);

            var derivativesCalculationResult = true;
            // Calibrator derivatives are calculated only for automatic shifts; otherwise this step
            // counts as succeeded.
            if (this.DataModel.Settings.TemperatureShiftType == TemperatureShiftType.AutomaticShift)
            {
                derivativesCalculationResult = this.hrmCalculator.CalculateCalibratorDerivatives(this.DataModel.DataSource);
            }

            // Same out-of-range handling as in ManageShiftBasedCalculation: the nested call's
            // result is discarded and this call goes on with its own shifted curves, groups and
            // difference curves.
            var temporaryCollection = new List<HrmDataSource>();
            var shiftCalculationResult = this.hrmCalculator.CalculateTemperatureShifts(
                this.DataModel.Settings,
                this.DataModel.DataSource,
                temporaryCollection);

            if (temporaryCollection.Any<HrmDataSource>())
            {
                temporaryCollection.ForEach(
                    d =>
                        {
                            d.CalibratorOutOfRange = true;
                        });
                this.RecalculateAll(false, true);
            }

            var shiftedCalculationResult = this.hrmCalculator.CalculateShiftedCurves(
                this.DataModel.Settings, this.DataModel.DataSource);
            var shiftedDerivativesCalculationResult = this.hrmCalculator.CalculateShiftedDerivatives(this.DataModel.DataSource);

            var hrmGroupCalculationResult = this.hrmCalculator.CalculateGroups(
                this.DataModel.Settings,
                this.DataModel.DataSource,
                this.DataModel.PlateSize.Height, 
                this.DataModel.PlateSize.Width);
            // The stored library version changes only when grouping succeeded, so after a failed
            // grouping the old version remains and IsRecalculationRequired can offer recalculation
            // on the next load.
            if (hrmGroupCalculationResult)
            {
                this.DataModel.CalculationLibraryVersion = this.GetCalculationLibraryVersion();
            }

            var differenceCalculationResult = this.hrmCalculator.CalculateDifferenceCurves(
                this.DataModel.Settings, 
                this.DataModel.DataSource, 
                true);

            // Failure states and colors are refreshed only in this full chain; colors are set from
            // each source's group type, so any color set on an item is overwritten.
            this.UpdateFailure();

            this.UpdateColors();

            bool[] results = 
                {
                    meltingCurveCalculationResult, 
                    negativeCalculationResult, 
                    normalizedCalculationResult, 
                    derivativesCalculationResult, 
                    shiftCalculationResult,
                    shiftedCalculationResult,
                    shiftedDerivativesCalculationResult,
                    hrmGroupCalculationResult,
                    differenceCalculationResult
                };
            // Nine step results. Example: if only FindNegative fails, the method returns false and
            // SafePerformCalculation shows the error dialog.
            return results.All(r => r);
        }

        /// <summary>
        /// Recalculates all for loaded file.
        /// </summary>
        /// <returns>True if calculation was successful; false if calculation was not successful; null if recalculation is not possible.</returns>
        private bool? RecalculateForLoaded()
        {
            // Unlike RecalculateAll, this path passes false flags to ResetToDefaults and skips
            // group calculation, failure update and color update, so groups and colors from the
            // file stay as loaded.
            this.hrmCalculator.ResetToDefaults(this.DataModel.DataSource, false, false);
            var meltingCurveCalculationResult = this.hrmCalculator.RecalculateMeltingCurves(this.DataModel.DataSource);

            var negativeCalculationResult = this.hrmCalculator.FindNegative(
                this.DataModel.Settings,
                this.DataModel.DataSource,
                true,
                this.DataModel.PlateSize.Height,
                this.DataModel.PlateSize.Width);

            // Melting curves and negatives are already calculated when validation fails; null then
            // tells ManageCalculationForLoaded to fall back to a full recalculation.
            if (!this.ValidateNormalizationParameters())
            {
                return null;
            }

            var normalizedCalculationResult = this.hrmCalculator.CalculateNormalizedCurves(this.DataModel.Settings, this.DataModel.DataSource);

            var derivativesCalculationResult = true;
            if (this.DataModel.Settings.TemperatureShiftType == TemperatureShiftType.AutomaticShift)
            {
                derivativesCalculationResult = this.hrmCalculator.CalculateCalibratorDerivatives(this.DataModel.DataSource);
            }

            // A null collection is passed, so this path does not collect or flag out-of-range
            // calibrator sources.
            var shiftsCalculationResult = this.hrmCalculator.CalculateTemperatureShifts(
                this.DataModel.Settings,
                this.DataModel.DataSource,
                null);

            var shiftedCalculationResult = this.hrmCalculator.CalculateShiftedCurves(this.DataModel.Settings, this.DataModel.DataSource);
            var shiftedDerivativesCalculationResult = this.hrmCalculator.CalculateShiftedDerivatives(this.DataModel.DataSource);

            var differenceCalculationResult = this.hrmCalculator.CalculateDifferenceCurves(this.DataModel.Settings, this.DataModel.DataSource, false);            

            bool[] results = 
                {
                    meltingCurveCalculationResult, 
                    negativeCalculationResult, 
                    normalizedCalculationResult, 
                    derivativesCalculationResult,
                    shiftsCalculationResult,
                    shiftedCalculationResult,
                    shiftedDerivativesCalculationResult,
                    differenceCalculationResult
                };
            // True only when all eight steps succeeded.
            return results.All((r) => r);
        }

        /// <summary>
        /// Validates the normalization parameters.
        /// </summary>
        /// <returns>True if parameters validation was successful.</returns>
        private bool ValidateNormalizationParameters()
        {
            // The four region bounds (logged as T1 to T4) are checked against the data model. If
            // they are invalid, they are logged with the current culture and an information
            // message is shown outside the wait cursor before false is returned.
            bool result = true;

            if (!this.validationService.ValidateNormalizationParameters(
                this.DataModel.Settings.PreMeltingRegionStart,
                this.DataModel.Settings.ActiveMeltingRegionStart,
                this.DataModel.Settings.ActiveMeltingRegionEnd,
                this.DataModel.Settings.PostMeltingRegionEnd,
                this.DataModel))
            {
                log.WarnFormat(
                    CultureInfo.CurrentCulture,
                    "Current normalization parameters (T1 = {0}, T2 = {1}, T3 = {2}, T4 = {3}) are invalid.",
                    this.DataModel.Settings.PreMeltingRegionStart,
                    this.DataModel.Settings.ActiveMeltingRegionStart,
                    this.DataModel.Settings.ActiveMeltingRegionEnd,
                    this.DataModel.Settings.PostMeltingRegionEnd);

                result = false;

                this.windowsProvider.PerformWithoutWaitCursor(() => this.windowsProvider.ShowInformation(
                    Properties.Resources.NormalizationParametersInvalidQuestion,
                    Properties.Resources.NormalizationParametersInvalidCaption));
            }

            return result;
        }

        /// <summary>
        /// Updates the temperature shifts.
        /// </summary>
        private void UpdateTemperatureShifts()
        {
            // With a calibrator all three shift types are offered. Without one, AutomaticShift is
            // dropped, and a current automatic selection is first changed to NoShift so the
            // selected value stays among the offered ones. Events stay off during the rebuild, and
            // one ResetBindings follows.
            if (this.DataModel.HasCalibrator)
            {
                this.DataModel.Settings.TemperatureShiftTypes.RaiseListChangedEvents = false;
                this.DataModel.Settings.TemperatureShiftTypes.Clear();
                this.DataModel.Settings.TemperatureShiftTypes.Add(TemperatureShiftType.NoShift);
                this.DataModel.Settings.TemperatureShiftTypes.Add(TemperatureShiftType.AutomaticShift);
                this.DataModel.Settings.TemperatureShiftTypes.Add(TemperatureShiftType.ManualShift);
                this.DataModel.Settings.TemperatureShiftTypes.RaiseListChangedEvents = true;
                this.DataModel.Settings.TemperatureShiftTypes.ResetBindings();
            }
            else
            {
                if (this.DataModel.Settings.TemperatureShiftType == TemperatureShiftType.AutomaticShift)
                {
                    this.DataModel.Settings.TemperatureShiftType = TemperatureShiftType.NoShift;
                }

                this.DataModel.Settings.TemperatureShiftTypes.RaiseListChangedEvents = false;
                this.DataModel.Settings.TemperatureShiftTypes.Clear();
                this.DataModel.Settings.TemperatureShiftTypes.Add(TemperatureShiftType.NoShift);
                this.DataModel.Settings.TemperatureShiftTypes.Add(TemperatureShiftType.ManualShift);
                this.DataModel.Settings.TemperatureShiftTypes.RaiseListChangedEvents = true;
                this.DataModel.Settings.TemperatureShiftTypes.ResetBindings();
            }
        }

        /// <summary>
        /// Updates the series colors.
        /// </summary>
        private void UpdateColors()
        {
            // Each source's color is replaced by the color for its group type.
            foreach (var dataSource in this.DataModel.DataSource)
            {
                dataSource.Color = HrmDataModel.GetGroupColor(dataSource.Group.GroupType);
            }
        }

        /// <summary>
        /// Updates the failure state.
        /// </summary>
        private void UpdateFailure()
        {
            // Without measured data the failure types are left as they are.
            if (this.DataModel.HasMeasuredData)
            {
                foreach (var dataSource in this.DataModel.DataSource)
                {
                    dataSource.FailureType = this.ResolveFailure(dataSource);
                }

                log.Debug("Failure state updated.");
            }
        }

        /// <summary>
        /// Resolves the failure.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <returns>Resolved failure state.</returns>
        private FailureTypes ResolveFailure(HrmDataSource dataSource)
        {
            // Flags are combined with |. A reference sample in a NEGATIVE group gets only
            // NegativeReference, since EmptyReference is checked only while the result is still
            // None. A non-removed reference sample without shifted melting points that is also out
            // of calibrator range gets EmptyReference | CalibratorNotInRange.
            FailureTypes result = FailureTypes.None;

            if (this.DataModel.Settings.ReferenceSamplePositions.Contains(dataSource.Position))
            {
                if (dataSource.Group.GroupType == Interop.GroupingEnum.NEGATIVE)
                {
                    result |= FailureTypes.NegativeReference;
                }

                if (result == FailureTypes.None && !dataSource.Removed)
                {
                    if (dataSource.ShiftedMeltingPoints == null || !dataSource.ShiftedMeltingPoints.Any())
                    {
                        result |= FailureTypes.EmptyReference;
                    }
                }
            }

            if (dataSource.CalibratorOutOfRange)
            {
                result |= FailureTypes.CalibratorNotInRange;
            }

            return result;
        }

        /// <summary>
        /// Gets the calculation library version.
        /// </summary>
        /// <returns>Version of the HRM calculation library.</returns>
        private string GetCalculationLibraryVersion()
        {
            // A null or empty version is logged and turned into InvalidOperationException; callers
            // compare this value with, or store it as, CalculationLibraryVersion.
            string result = this.hrmCalculator.Version;
            if (string.IsNullOrEmpty(result))
            {
                log.Error("HRM native calculation library was not retrieved.");
                throw new InvalidOperationException("Unable to retrieve HRM calculation library version.");
            }

            return result;
        }

        #endregion Methods
    }
}
