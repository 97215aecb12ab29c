using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using log4net;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.Hrm.Interop;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.Analysis.Hrm.Services
{
    /// <summary>
    /// Holds only the interop service, a lazily filled parameter table and the normalization-mode
    /// switch. Everything else a call reads or writes lives on the passed data sources and
    /// settings, so results of one call reach the next only through those objects.
    /// </summary>
    public class HrmCalculator : IHrmCalculator
    {
        /// <summary>
        /// Written into settings.NormalizationMode by SetSettingsToDefaults, and only while
        /// useSettingsNormalizationMode is true. GetNormalizationMode uses the same enum member
        /// directly when that switch is false.
        /// </summary>
        private const NormalizationMode DefaultNormalizationMode = NormalizationMode.NormalizedForTemperatureRange;
        /// <summary>
        /// Used by UpdateCurves: any run of leading Y values below this bound is overwritten with
        /// the first value at or above it, so such values never reach the stored points unless the
        /// whole curve lies below it.
        /// </summary>
        private const double CurveThreshold = -9000;
        private const SignalShiftCalculationModeEnum SignalShiftCalculationMode = SignalShiftCalculationModeEnum.DeltaDerivative;      
        /// <summary>
        /// Fallback melting regions used by InitializeMeltingRegionsToDefault when no filtered
        /// source has a smoothed curve. The four values rise in the order pre start, active start,
        /// active end, post end.
        /// </summary>
        private const double DefaultPreMeltingRegionStart = 70;
        private const double DefaultActiveMeltingRegionStart = 71;
        private const double DefaultActiveMeltingRegionEnd = 75;
        private const double DefaultPostMeltingRegionEnd = 76;
        /// <summary>
        /// Stored into ManualShiftPercentage; every consumer divides the percentage by 100, so this
        /// default reaches the library as 0.05.
        /// </summary>
        private const int DefaultManualShift = 5;
        /// <summary>
        /// Fallback for GetDefaultSensitivityTm when the library's group input parameter list has
        /// no SensitivityTm entry or cannot be read.
        /// </summary>
        private const double DefaultSensitivityTm = 50;
        /// <summary>
        /// Fallback for GetDefaultSensitivityMorph under the same conditions as the Tm fallback.
        /// </summary>
        private const double DefaultSensitivityMorph = 50;

        /// <summary>
        /// One log4net logger per type. Interop failures are logged at Error level; skipped
        /// calculations and successful steps are logged at Debug level.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(HrmCalculator));

        /// <summary>
        /// Assigned once in the constructor after a null check, so every member uses it without
        /// further checks.
        /// </summary>
        private IHrmInteropService interopService;
        /// <summary>
        /// Null until CalculationParameters succeeds once. If the interop call throws
        /// HrmCalculationException it stays null, and the next access tries again.
        /// </summary>
        private Dictionary<CalculationParameterEnum, double> calculationParameters;

        /// <summary>
        /// Starts as true. It decides both whether SetSettingsToDefaults overwrites the settings'
        /// normalization mode and whether GetNormalizationMode honours that mode.
        /// </summary>
        private bool useSettingsNormalizationMode = true;

        /// <summary>
        /// ObjectBuilder selects this constructor, and the ServiceDependency attribute asks
        /// CompositeUI to supply the registered IHrmInteropService.
        /// </summary>
        [InjectionConstructor]
        public HrmCalculator([ServiceDependency] IHrmInteropService interopService)
        {
            // Rejecting null here lets every other member dereference interopService directly.
            if (interopService == null)
            {
                throw new ArgumentNullException("interopService");
            }

            this.interopService = interopService;
        }

        /// <summary>
        /// When set to false, CalculateNormalizedCurves always normalizes with
        /// NormalizedForTemperatureRange, and SetSettingsToDefaults leaves
        /// settings.NormalizationMode as it was.
        /// </summary>
        public bool UseSettingsNormalizationMode
        {
            get
            {
                return this.useSettingsNormalizationMode;
            }
            set
            {
                this.useSettingsNormalizationMode = value;
            }
        }

        
        /// <summary>
        /// Asks the library on every read without caching. It yields null when the interop call
        /// throws HrmCalculationException; other exceptions propagate to the caller.
        /// </summary>
        public string Version
        {
            get
            {
                string version;
                try
                {
                    version = this.interopService.GetHRMVersion();
                }
                catch (HrmCalculationException ex)
                {
                    HrmCalculator.log.Error(
                        "There was an error during the retrieving of HRM native calculation library version.", ex);
                    return null;
                }

                return version;
            }
        }

        public Dictionary<CalculationParameterEnum, double> CalculationParameters
        {
            get
            {
                // Built only on the first successful read. ValidateSamplesCount,
                // ValidateDataPointsCount and CalculateFirstDerivativeCurves index this table by
                // enum key on every calculation.
                if (this.calculationParameters == null)
                {
                    try
                    {
                        int[] ids;
                        string[] values;
                        double[] doubles;
                        // The interop call returns parallel arrays, where ids[i] belongs with
                        // doubles[i]. The loop below relies on that pairing and turns each numeric
                        // id into a CalculationParameterEnum key by a plain cast.
                        this.interopService.GetAvailableCalculationParameterList(out ids, out values, out doubles);
                        this.calculationParameters = new Dictionary<CalculationParameterEnum, double>();
                        for (int i = 0; i < ids.Length; i++)
                        {
                            this.calculationParameters.Add((CalculationParameterEnum)ids[i], doubles[i]);
                        }
                    }
                    catch (HrmCalculationException ex)
                    {
                        // After this error the property returns null and the cache stays empty, so
                        // a later read calls the library again.
                        HrmCalculator.log.Error("There was an error during the retrieving of HRM calculation parameters.", ex);
                    }
                }

                return this.calculationParameters;
            }
        }

        #region Calculation interface

        /// <summary>
        /// Recalculates the melting curves for linear temperature scale. This step shouldn't be neccessary unless 
        /// the data is loaded from an XML.
        /// </summary>
        /// <param name="hrmDataSources">The HRM data sources.</param>
        public bool RecalculateMeltingCurves(IEnumerable<HrmDataSource> hrmDataSources)
        {
            // Two independent passes share one result flag; the calibrator pass runs even when the
            // sample pass fails, and the method returns false if either one failed.
            bool success = true;

            if (hrmDataSources == null)
            {
                throw new ArgumentNullException("hrmDataSources");
            }
            
            // The first pass reads MeltingSeriesPointsData into SmoothMeltingSeriesPoints; the
            // second reads CalibratorMeltingSeriesPoints into SmoothCalibratorMeltingSeriesPoints.
            // When neither source kind has points, nothing is assigned and true is returned.
            HrmDataSource[] dataSourceArray = this.GetDataSourcesForCalculation(hrmDataSources);

            // Recalculate for melting curves.
            if (!this.RecalculateMeltingCurves(dataSourceArray, source => source.MeltingSeriesPointsData, (source, points) => source.SmoothMeltingSeriesPoints = points))
            {
                success = false;
            }

            // Recalculate for calibrator curves.
            if (!this.RecalculateMeltingCurves(dataSourceArray, source => source.CalibratorMeltingSeriesPoints, (source, points) => source.SmoothCalibratorMeltingSeriesPoints = points))
            {
                success = false;
            }

            if (success)
            {
                HrmCalculator.log.Debug("Melting curves recalculated for linear temp. scale.");
            }

            return success;
        }

        /// <summary>
        /// Finds the negative samples.
        /// </summary>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="hrmDataSources">The HRM data sources.</param>
        /// <param name="updateOnlyInvalid"></param>
        /// <param name="numberOfRows">The number of rows.</param>
        /// <param name="numberOfColumns">The number of columns.</param>
        public bool FindNegative(HrmSettings settings, IEnumerable<HrmDataSource> hrmDataSources, bool updateOnlyInvalid, int numberOfRows, int numberOfColumns)
        {
            // Stays true for an empty filtered set and for skipped calculations; only an interop
            // exception inside IdentifyNegative makes it false.
            bool success = true;

            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (hrmDataSources == null)
            {
                throw new ArgumentNullException("hrmDataSources");
            }

            HrmDataSource[] dataSourceArray = this.GetDataSourcesForCalculation(hrmDataSources);

            // With no usable sources the library is never called and the method reports success.
            if (dataSourceArray.Length > 0)
            {
                // A user threshold is used only when the settings hold data and PositiveThreshold
                // has a value; SetSettingsToDefaults clears PositiveThreshold, so after a reset
                // the automatic branch runs.
                if (!settings.IsEmpty && settings.PositiveThreshold != null)
                {
                    // Set the threshold.
                    // Identify negative curves by threshold.
                    double threshold = settings.PositiveThreshold.Value;
                    // threshold is a local copy, so the ref value IdentifyNegative leaves in it is
                    // not written back to settings in either branch.
                    success = this.IdentifyNegative(dataSourceArray, numberOfRows, numberOfColumns, false, ref threshold, updateOnlyInvalid);
                }
                else
                {
                    // Identify negative curves automatically.
                    double threshold = 0;
                    success = this.IdentifyNegative(dataSourceArray, numberOfRows, numberOfColumns, true, ref threshold, updateOnlyInvalid);
                }

                if (success)
                {
                    HrmCalculator.log.Debug("Negative curves identified.");
                }
            }

            return success;
        }

        /// <summary>
        /// Sets the normalization parameters to defaults.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="dataSources"></param>
        /// <param name="numberOfRows">The number of rows.</param>
        /// <param name="numberOfColumns">The number of columns.</param>
        public void SetNormalizationParametersToDefaults(HrmSettings settings, IEnumerable<HrmDataSource> dataSources, int numberOfRows, int numberOfColumns)
        {
            // Always ends with T1 to T4 written into settings, either from the library's
            // calculation or from InitializeMeltingRegionsToDefault.
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            HrmDataSource[] dataSourceArray = this.GetDataSourcesForCalculation(dataSources);
            
            // Three situations fall back to the simple defaults: a sample count outside the
            // library limits, no smoothed curve or an unsupported point count, and a failed
            // library calculation.
            if (this.ValidateSamplesCount(dataSourceArray))
            {
                double[] temperatureValues;
                double[][] fluorescenceValues;
                int[] positions;
                // The && short-circuits, so the point count, taken from the first source's curve,
                // is checked only when at least one source has smoothed points.
                if (this.GetCurvesData(dataSourceArray, source => source.SmoothMeltingSeriesPoints, out temperatureValues, out fluorescenceValues, out positions) && this.ValidateDataPointsCount(temperatureValues.Length))
                {
                    // Invalid samples are marked as such in the group array that the library
                    // receives.
                    int[] groups = this.GetGroups(dataSourceArray, true);
                    // A false result means the interop call failed and settings were left
                    // untouched. An InvalidOperationException for missing group parameter defaults
                    // is not caught here and reaches the caller.
                    if (!this.CalculateDefaultMeltingRegions(settings, temperatureValues, fluorescenceValues, positions, groups, numberOfRows, numberOfColumns))
                    {
                        this.InitializeMeltingRegionsToDefault(settings, dataSourceArray);
                    }
                }
                else
                {
                    this.InitializeMeltingRegionsToDefault(settings, dataSourceArray);
                }
            }
            else
            {
                this.InitializeMeltingRegionsToDefault(settings, dataSourceArray);
            }

            HrmCalculator.log.DebugFormat(CultureInfo.CurrentCulture, "Settings set to defaults (T1 = {0}, T2 = {1}, T3 = {2}, T4 = {3}).", settings.PreMeltingRegionStart, settings.ActiveMeltingRegionStart, settings.ActiveMeltingRegionEnd, settings.PostMeltingRegionEnd);
        }

        /// <summary>
        /// Sets the settings to defaults.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="dataSources"></param>
        /// <param name="isCalibratorAvailable">If set to <c>true</c>, indicates that a calibrator is available.</param>
        /// <param name="numberOfRows">The number of rows.</param>
        /// <param name="numberOfColumns">The number of columns.</param>
        /// <param name="setShift"></param>
        public void SetSettingsToDefaults(HrmSettings settings, IEnumerable<HrmDataSource> dataSources, bool isCalibratorAvailable, int numberOfRows, int numberOfColumns, bool setShift)
        {
            // Normalization regions are set first; sensitivities, threshold, mode and optionally
            // the shift settings follow.
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            // Calculate default normalization parameters.
            this.SetNormalizationParametersToDefaults(settings, dataSources, numberOfRows, numberOfColumns);

            // Initialize the rest of the settings.
            settings.SensitivityTmPercentage = this.GetDefaultSensitivityTm();
            // Sensitivities come from the library's group input parameter defaults; each group
            // parameter lookup calls the library again.
            settings.SensitivityMorphPercentage = this.GetDefaultSensitivityMorph();
            // Clearing the threshold makes the next FindNegative pick a threshold automatically.
            settings.PositiveThreshold = null;

            if (this.useSettingsNormalizationMode)
            {
                settings.NormalizationMode = DefaultNormalizationMode;
            }

            // When setShift is false, the current shift type, manual percentage and offered shift
            // types are kept.
            if (setShift)
            {
                this.SetTemperatureShiftToDefault(settings, isCalibratorAvailable);
            }

            HrmCalculator.log.DebugFormat(CultureInfo.CurrentCulture, "Settings set to defaults (Shift Type = {0}, Manual Shift = {1}, Sensitivity TM = {2}, Sensitivity Morph = {3}, " +
                "Positive Threshold = {4}, Normalization Mode = {5}).", settings.TemperatureShiftType, settings.ManualShiftPercentage, settings.SensitivityTm, settings.SensitivityMorph, settings.PositiveThreshold, settings.NormalizationMode.ToString());
        }

        /// <summary>
        /// Validates the normalization parameters.
        /// </summary>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The HRM data sources.</param>
        /// <param name="valid">Indicates whether the given parameters are valid.</param>
        /// <param name="parameters">Output parameters if the normalization parameters aren't valid.</param>
        /// <returns>True if the validation passed successfuly, false otherwise.</returns>
        public bool ValidateNormalizationParameters(HrmSettings settings, IEnumerable<HrmDataSource> dataSources, out bool valid, out Tuple<double, double, double, double> parameters)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            // The return value says whether a check could run at all; valid gives its outcome, and
            // parameters is non-null only when the library proposes replacement regions.
            bool success = true;
            HrmDataSource[] dataSourceArray = this.GetDataSourcesForCalculation(dataSources);

            // Only emptiness is checked here, not the sample count limits that the other
            // calculations apply.
            if (dataSourceArray.Length > 0)
            {
                double[] temperatureValues;
                double[][] fluorescenceValues;
                int[] positions;
                if (this.GetCurvesData(dataSourceArray, source => source.SmoothMeltingSeriesPoints, out temperatureValues, out fluorescenceValues, out positions) &&
                    this.ValidateDataPointsCount(temperatureValues.Length))
                {
                    try
                    {
                        bool setValues;
                        // The library checks T1 to T4 against the temperature axis of the first
                        // source's smoothed curve and reports through setValues whether it
                        // produced corrected values.
                        parameters = this.interopService.CheckTemperatureRangeSanity(
                            temperatureValues, 
                            settings.PreMeltingRegionStart, 
                            settings.ActiveMeltingRegionStart, 
                            settings.ActiveMeltingRegionEnd, 
                            settings.PostMeltingRegionEnd, 
                            out setValues);

                        // Without corrections, the tuple the library returned is discarded so that
                        // callers see null.
                        if (!setValues)
                        {
                            parameters = null;
                            valid = true;

                            HrmCalculator.log.DebugFormat(CultureInfo.CurrentCulture, "Normalization parameters are valid (T1 = {0}, T2 = {1}, T3 = {2}, T4 = {3}).", settings.PreMeltingRegionStart, settings.ActiveMeltingRegionStart, settings.ActiveMeltingRegionEnd, settings.PostMeltingRegionEnd);
                        }
                        else
                        {
                            // Item1 to Item4 carry the suggested pre start, active start, active
                            // end and post end, in the same order as the logged T1 to T4.
                            valid = false;
                            HrmCalculator.log.DebugFormat(CultureInfo.CurrentCulture, "Normalization parameters are invalid - valid parameters identified (T1 = {0}, T2 = {1}, T3 = {2}, T4 = {3}).", parameters.Item1, parameters.Item2, parameters.Item3, parameters.Item4);
                        }
                    }
                    catch (HrmCalculationException ex)
                    {
                        // Every failure path sets success, valid and parameters together, so a
                        // caller never sees valid true alongside success false.
                        success = false;
                        valid = false;
                        parameters = null;
                        HrmCalculator.log.Error("There was an error during the calculation of normalized curves.", ex);
                    }
                }
                else
                {
                    success = false;
                    valid = false;
                    parameters = null;
                    HrmCalculator.log.Debug("Unable to validate the normalization parameters - not sufficient data.");
                }
            }
            else
            {
                success = false;
                valid = false;
                parameters = null;
                HrmCalculator.log.Debug("Unable to validate the normalization parameters - not sufficient data.");
            }

            return success;
        }

        /// <summary>
        /// Gets the default sensitivity TM.
        /// </summary>
        /// <returns></returns>
        public double GetDefaultSensitivityTm()
        {
            // The library default, or 50 when it is missing, is cast to int before being returned,
            // so a fractional default is truncated: 37.8 becomes 37.
            double? result = this.GetGroupInputParameterDefaultValue(GroupInputParameterEnum.SensitivityTm);
            return (int)(result ?? DefaultSensitivityTm);
        }

        public double GetDefaultSensitivityMorph()
        {
            double? result = this.GetGroupInputParameterDefaultValue(GroupInputParameterEnum.SensitivityMorph);
            // Unlike the Tm default, this value keeps its fraction.
            return result ?? DefaultSensitivityMorph;
        }

        /// <summary>
        /// Calculates the normalized curves.
        /// </summary>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The HRM data sources.</param>
        public bool CalculateNormalizedCurves(HrmSettings settings, IEnumerable<HrmDataSource> dataSources)
        {
            // Returns true when the calculation is skipped for missing data or out-of-range
            // counts; only an interop exception makes it false.
            bool success = true;

            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            HrmDataSource[] dataSourceArray = this.GetDataSourcesForCalculation(dataSources);

            if (this.ValidateSamplesCount(dataSourceArray))
            {
                double[] temperatureValues;
                double[][] fluorescenceValues;
                int[] positions;
                if (this.GetCurvesData(dataSourceArray, source => source.SmoothMeltingSeriesPoints, out temperatureValues, out fluorescenceValues, out positions))
                {
                    // The count is the length of the first source's smoothed temperature axis,
                    // which all curves are assumed to share.
                    if (this.ValidateDataPointsCount(temperatureValues.Count()))
                    {
                        // Invalid samples are sent as the Invalid group, so the library receives
                        // the current invalid flags.
                        int[] groups = this.GetGroups(dataSourceArray, true);
                        // Deep copies give the library output buffers with the same shapes as the
                        // input; a source with no curve has an empty array here, and UpdateCurves
                        // later turns it into a null result.
                        double[][] normalizedFluorescenceValues = fluorescenceValues.Select(f => (double[])f.Clone()).ToArray();

                        try
                        {
                            // T1 to T4 come from settings, and the mode comes from
                            // GetNormalizationMode, so useSettingsNormalizationMode decides
                            // whether the settings' mode is honoured.
                            this.interopService.CalculateNormalizedData(temperatureValues, fluorescenceValues, positions, groups, normalizedFluorescenceValues, settings.PreMeltingRegionStart, settings.ActiveMeltingRegionStart, settings.ActiveMeltingRegionEnd, settings.PostMeltingRegionEnd, (int)this.GetNormalizationMode(settings));
                        }
                        catch (HrmCalculationException ex)
                        {
                            HrmCalculator.log.Error("There was an error during the calculation of normalized curves.", ex);
                            success = false;
                        }

                        if (success)
                        {
                            // Each source receives its own normalized Y values on the shared
                            // temperature axis of the first source.
                            this.UpdateCurves(dataSourceArray, temperatureValues, normalizedFluorescenceValues, (source, points) => source.NormalizedMeltingSeriesPoints = points);
                            // IsInvalid is rebuilt from whatever the groups array holds after the
                            // call; entries the library left alone reproduce the flags that
                            // GetGroups put there.
                            this.UpdateInvalid(dataSourceArray, groups);

                            HrmCalculator.log.Debug("Normalized curves calculated.");
                        }
                    }
                    else
                    {
                        HrmCalculator.log.Debug("Unable to calculate the normalized curves - smoothed melting curve points count is not supported by the calculation library.");
                    }
                }
                else
                {
                    HrmCalculator.log.Debug("Unable to calculate the normalized curves - no smoothed melting curves with points available.");
                }
            }
            else
            {
                HrmCalculator.log.Debug("Unable to calculate the normalized curves - samples count is not supported by the calculation library.");
            }
            
            return success;
        }

        /// <summary>
        /// Calculates the calibrator derivatives.
        /// </summary>
        /// <param name="dataSources">The HRM data sources.</param>
        public bool CalculateCalibratorDerivatives(IEnumerable<HrmDataSource> dataSources)
        {
            bool success = true;
            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            // Reads SmoothCalibratorMeltingSeriesPoints and writes
            // CalibratorMeltingFirstDerivativesPoints, which CalculateAutomaticTemperatureShifts
            // needs as input.
            success = this.CalculateFirstDerivativeCurves(
                dataSources, 
                source => source.SmoothCalibratorMeltingSeriesPoints,
                (source, points) => source.CalibratorMeltingFirstDerivativesPoints = points,
                FirstDerivativeModeEnum.CalibratorFunctionFirstDerivative);

            return success;
        }

        /// <summary>
        /// Calculates the temperature shifts.
        /// </summary>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The HRM data sources.</param>
        /// <param name="dataSourcesNotInRange">The HRM data sources not in range (they aren't altered by the function)</param>
        public bool CalculateTemperatureShifts(HrmSettings settings, IEnumerable<HrmDataSource> dataSources, IList<HrmDataSource> dataSourcesNotInRange)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            // Writes DeltaTemperature on each filtered source, which CalculateShiftedCurves later
            // reads through GetTemperatureShifts.
            bool success = true;
            HrmDataSource[] dataSourceArray = this.GetDataSourcesForCalculation(dataSources);

            if (this.ValidateSamplesCount(dataSourceArray))
            {
                double[] temperatureShifts;
                switch (settings.TemperatureShiftType)
                {
                    // Leaves temperatureShifts null, so the existing DeltaTemperature values are
                    // kept and success stays true.
                    case TemperatureShiftType.NoShift:
                        temperatureShifts = null;
                        HrmCalculator.log.Debug("No temperature shifts initialized.");
                        break;
                    case TemperatureShiftType.AutomaticShift:
                        // Sources whose melting peak falls outside the valid shift range are
                        // appended to dataSourcesNotInRange. If the derivative data are missing or
                        // have an unsupported point count, the helper returns an all-zero array
                        // rather than null, so every DeltaTemperature is reset to 0 while success
                        // stays true.
                        temperatureShifts = this.CalculateAutomaticTemperatureShifts(dataSourceArray, dataSourcesNotInRange);
                        if (temperatureShifts == null)
                        {
                            success = false;
                        }
                        break;
                    case TemperatureShiftType.ManualShift:
                        // The stored percentage becomes a fraction; the default 5 becomes 0.05.
                        // Insufficient normalized data again yields an all-zero array, not null.
                        double manualShift = settings.ManualShiftPercentage / 100;
                        temperatureShifts = this.CalculateManualTemperatureShifts(dataSourceArray, manualShift);
                        if (temperatureShifts == null)
                        {
                            success = false;
                        }
                        break;
                    // Any TemperatureShiftType value not handled above stops the call with an
                    // exception instead of silently producing no shifts.
                    default:
                        throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Temperature shift type '{0}' is not supported.", settings.TemperatureShiftType));
                }

                // Index i of the shift array matches index i of the filtered array, not of the
                // caller's sequence, so the shifts are written through dataSourceArray.
                if (temperatureShifts != null)
                {
                    // Update temperature shifts only if there was no exception.
                    for (int i = 0; i < dataSourceArray.Length; i++)
                    {
                        dataSourceArray[i].DeltaTemperature = temperatureShifts[i];
                    }
                }
            }
            else
            {
                HrmCalculator.log.Debug("Unable to calculate the temperature shifts - samples count is not supported by the calculation library.");
            }

            return success;
        }

        /// <summary>
        /// Calculates the shifted curves.
        /// </summary>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The HRM data sources.</param>
        public bool CalculateShiftedCurves(HrmSettings settings, IEnumerable<HrmDataSource> dataSources)
        {
            // Reads NormalizedMeltingSeriesPoints plus each source's DeltaTemperature and writes
            // ShiftedMeltingPoints.
            bool success = true;

            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            HrmDataSource[] dataSourceArray = this.GetDataSourcesForCalculation(dataSources);

            if (this.ValidateSamplesCount(dataSourceArray))
            {
                double[] temperatureValues;
                double[][] fluorescenceValues;
                int[] positions;
                if (this.GetCurvesData(dataSourceArray, source => source.NormalizedMeltingSeriesPoints, out temperatureValues, out fluorescenceValues, out positions))
                {
                    if (this.ValidateDataPointsCount(temperatureValues.Count()))
                    {
                        // With NoShift the library is not called, and these untouched copies
                        // become the shifted curves, so ShiftedMeltingPoints then equals the
                        // normalized curves.
                        double[][] shiftedFluorescenceValues = fluorescenceValues.Select(fluo => (double[])fluo.Clone()).ToArray();
                        if (settings.TemperatureShiftType != TemperatureShiftType.NoShift)
                        {
                            int[] groups = this.GetGroups(dataSourceArray, true);
                            // These are the per-source values that CalculateTemperatureShifts
                            // stored earlier; with no prior call they are whatever
                            // DeltaTemperature holds, 0 after ResetToDefaults.
                            double[] temperatureShifts = this.GetTemperatureShifts(dataSourceArray);
                            // Only manual shifting passes its percentage as a fraction; automatic
                            // shifting passes 0 and relies on the per-source shifts.
                            double temperatureShift = 0;
                            if (settings.TemperatureShiftType == TemperatureShiftType.ManualShift)
                            {
                                temperatureShift = settings.ManualShiftPercentage / 100;
                            }

                            try
                            {
                                this.interopService.CalculateTemperatureShiftedDisplayData(temperatureValues, fluorescenceValues, groups, temperatureShifts, settings.PreMeltingRegionStart, settings.ActiveMeltingRegionStart, settings.ActiveMeltingRegionEnd, settings.PostMeltingRegionEnd, temperatureShift, shiftedFluorescenceValues); 
                            }
                            catch (HrmCalculationException ex)
                            {
                                HrmCalculator.log.Error("There was an error during the calculation of temperature shifted curves.", ex);
                                success = false;
                            }
                        } 
                        
                        if (success)
                        {
                            this.UpdateCurves(dataSourceArray, temperatureValues, shiftedFluorescenceValues, (source, points) => source.ShiftedMeltingPoints = points);
                            HrmCalculator.log.Debug("Temperature shifted fluorescence curves calculated.");
                        }
                    }
                    else
                    {
                        HrmCalculator.log.Debug("Unable to calculate shifted curves - normalized melting data points count is not supported by the calculation library.");
                    }
                }
                else
                {
                    HrmCalculator.log.Debug("Unable to calculate the shifted curves - no normalized calibrator melting curves with points available.");
                }
            }
            else
            {
                HrmCalculator.log.Debug("Unable to calculate the shifted curves - the samples count is not supported by the calculation library.");
            }

            return success;
        }

        /// <summary>
        /// Calculates the shifted derivatives.
        /// </summary>
        /// <param name="dataSources">The HRM data sources.</param>
        public bool CalculateShiftedDerivatives(IEnumerable<HrmDataSource> dataSources)
        {
            bool success = true;
            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            // Reads ShiftedMeltingPoints and writes ShiftedMeltingFirstDerivativePoints, using the
            // sample-curve derivative mode instead of the calibrator mode.
            success = this.CalculateFirstDerivativeCurves(
                dataSources,
                source => source.ShiftedMeltingPoints,
                (source, points) => source.ShiftedMeltingFirstDerivativePoints = points,
                FirstDerivativeModeEnum.MeltingCurveFunctionFirstDerivative);

            return success;
        }

        /// <summary>
        /// Calculates the difference curves.
        /// </summary>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The HRM data sources.</param>
        /// <param name="setReferenceToDefaults">Indicated whether the reference mode of no reference samples should be used.</param>
        public bool CalculateDifferenceCurves(HrmSettings settings, IEnumerable<HrmDataSource> dataSources, bool setReferenceToDefaults)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            bool success = true;
            // Stays null unless default references are requested. The final UpdateReferenceSamples
            // call then treats null as no reference at all.
            int[] referenceSamples = null;
            HrmDataSource[] dataSourceArray = this.GetDataSourcesForCalculation(dataSources);

            if (this.ValidateSamplesCount(dataSourceArray))
            {
                double[] temperatureValues;
                double[][] fluorescenceValues;
                int[] positions;
                if (this.GetCurvesData(dataSourceArray, source => source.ShiftedMeltingPoints, out temperatureValues, out fluorescenceValues, out positions))
                {
                    if (this.ValidateDataPointsCount(temperatureValues.Count()))
                    {
                        // Unlike GetGroups, the raw GroupType values are passed, so invalid flags
                        // are not folded in and user-assigned groups are not turned into Auto.
                        int[] groups = dataSourceArray.Select(d => (int)d.Group.GroupType).ToArray();
                        // If the library is not called, these unmodified copies are stored as the
                        // difference curves, so they equal the shifted curves.
                        double[][] differenceFluorescenceValues = fluorescenceValues.Select(fluo => (double[])fluo.Clone()).ToArray();

                        try
                        {
                            if (setReferenceToDefaults)
                            {
                                // A zero-filled array sized to the filtered sources; after the
                                // call, its entries equal to 1 are read back as the chosen
                                // references.
                                referenceSamples = new int[dataSourceArray.Length];

                                // The library is asked only when some sample has a group value
                                // other than 1 or 2. Otherwise the array stays all zeros and the
                                // reference list is later emptied.
                                if (groups.Any(g => g != 2 && g != 1))
                                {
                                    this.interopService.CalculateDisplayDifferenceData(temperatureValues, fluorescenceValues, groups, referenceSamples, differenceFluorescenceValues, 1);
                                }
                            }
                            else
                            {
                                // References are the sources in the filtered set that the settings
                                // accept as valid; GetReferenceSamples turns them into a 0 or 1
                                // flag per filtered index.
                                HrmDataSource[] validReferenceDataSources = settings.GetValidReferenceDataSources(dataSourceArray);

                                if (validReferenceDataSources.Any())
                                {
                                    this.interopService.CalculateDisplayDifferenceData(temperatureValues, fluorescenceValues, groups, this.GetReferenceSamples(dataSourceArray, validReferenceDataSources), differenceFluorescenceValues, 0);
                                }
                                else
                                {
                                    HrmCalculator.log.Debug("Unable to calculate the difference curve - no valid reference samples available.");
                                }
                            }
                        }
                        catch (HrmCalculationException ex)
                        {
                            HrmCalculator.log.Error("There was an error during the calculation of difference curves.", ex);
                            success = false;
                        }

                        if (success)
                        {
                            this.UpdateCurves(dataSourceArray, temperatureValues, differenceFluorescenceValues, (source, points) => source.DifferenceMeltingPoints = points);
                            HrmCalculator.log.Debug("Difference curves calculated.");
                        }
                    }
                    else
                    {
                        HrmCalculator.log.Debug("Unable to calculate the difference curves - shifted melting data points count is not supported by the calculation library.");
                    }
                }
                else
                {
                    HrmCalculator.log.Debug("Unable to calculate the difference curves - no shifted melting curves with points available.");
                }
            }
            else
            {
                HrmCalculator.log.Debug("Unable to calculate the difference curves - the samples count is not supported by the calculation library.");
            }

            // Runs even when the checks above skipped the calculation; then referenceSamples is
            // still null and ReferenceSamplePositions ends up empty.
            if (setReferenceToDefaults)
            {
                this.UpdateReferenceSamples(referenceSamples, dataSourceArray, settings);
            }

            return success;
        }

        /// <summary>
        /// Resets the calculated values to defaults.
        /// </summary>
        /// <param name="dataSources">The HRM data sources.</param>
        /// <param name="resetGroups">Indicates whether the group assignment should be reset to defaults.</param>
        /// <param name="resetCalibratorState">Indicates whether the calibrator state should be reset (use only when reapplying the XML).</param>
        public void ResetToDefaults(IEnumerable<HrmDataSource> dataSources, bool resetGroups, bool resetCalibratorState)
        {
            // Unlike the calculation steps, this loops over every passed source, including removed
            // and calibrator-out-of-range ones.
            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            foreach (HrmDataSource source in dataSources)
            {
                if (resetGroups)
                {
                    // Single requires exactly one standard group of type Ignored and throws
                    // otherwise.
                    source.Group = HrmDataModel.StandardGroups.Single(g => g.GroupType == GroupingEnum.Ignored);
                }

                if (resetCalibratorState)
                {
                    // Only when requested, because this flag decides whether
                    // GetDataSourcesForCalculation includes the source at all.
                    source.CalibratorOutOfRange = false; // Reset out of range indication.
                }

                // Clearing the derived curves makes each downstream stage find no input until the
                // stages before it are run again.
                source.DeltaTemperature = 0;
                source.SmoothMeltingSeriesPoints = null;
                source.SmoothCalibratorMeltingSeriesPoints = null;
                source.CalibratorMeltingFirstDerivativesPoints = null;
                source.NormalizedMeltingSeriesPoints = null;
                source.ShiftedMeltingPoints = null;
                source.DifferenceMeltingPoints = null;
                source.IsInvalid = false;
            }

            HrmCalculator.log.Debug("HRM calculated values set to defaults.");
        }

        /// <summary>
        /// Calculates the groups.
        /// </summary>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The HRM data sources.</param>
        /// <param name="numberOfRows">The number of rows.</param>
        /// <param name="numberOfColumns">The number of columns.</param>
        public bool CalculateGroups(HrmSettings settings, IEnumerable<HrmDataSource> dataSources, int numberOfRows, int numberOfColumns)
        {
            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            // Returns true when the calculation is skipped; only an interop exception makes it
            // false.
            bool success = true;
            HrmDataSource[] dataSourceArray = this.GetDataSourcesForCalculation(dataSources);

            // The count limits apply only to sources that have a group other than NoGroup and are
            // not invalid, while all filtered sources are still passed to the library below.
            if (this.ValidateSamplesCount(dataSourceArray.Where(d => d.Group.GroupType != GroupingEnum.NoGroup && !d.IsInvalid)))
            {
                double[] temperatureValues;
                double[][] fluorescenceValues;
                int[] positions;
                if (this.GetCurvesData(dataSourceArray, source => source.NormalizedMeltingSeriesPoints, out temperatureValues, out fluorescenceValues, out positions))
                {
                    if (this.ValidateDataPointsCount(temperatureValues.Count()))
                    {
                        // Invalid samples go to the library as the Invalid group, and groups other
                        // than Auto or NoGroup go as Auto.
                        int[] groups = this.GetGroups(dataSourceArray, true);

                        // Retrieve parameters.
                        int[] inputParameterIds;
                        double[] inputParameterValues;
                        // The library's default input values, with T1 to T4 and both sensitivities
                        // replaced from settings; false when any of those six ids is missing.
                        bool parametersRetrieved = this.GetGroupInputParameters(out inputParameterIds, out inputParameterValues, settings);

                        // Get output parameters.
                        int[] outputParameterIds;
                        double[][] outputParameterValues;
                        // One zeroed row of output values per filtered source.
                        bool outputsRetrieved = this.GetGroupOutputParameters(out outputParameterIds, out outputParameterValues, dataSourceArray.Length);

                        if (parametersRetrieved && outputsRetrieved != false)
                        {
                            try
                            {
                                // The returned group count is only logged; the assignments come
                                // from the groups array after the call. Columns are passed before
                                // rows.
                                int groupCount = this.interopService.CalculateGroupingData(temperatureValues, fluorescenceValues, positions, groups, (int)GroupInputMethodEnum.AdvancedGrouping, inputParameterValues, inputParameterIds, outputParameterValues, outputParameterIds, numberOfColumns, numberOfRows);
                                HrmCalculator.log.DebugFormat(CultureInfo.CurrentCulture, "{0} groups found.", groupCount);
                            }
                            catch (HrmCalculationException ex)
                            {
                                HrmCalculator.log.Error("There was an error during the calculation groups.", ex);
                                success = false;
                            }

                            if (success)
                            {
                                // Groups are written back only after a successful call, so a
                                // failure keeps the previous assignment.
                                this.UpdateGroups(dataSourceArray, groups);
                                HrmCalculator.log.Debug("Groups calculated.");
                            }
                        }
                        else
                        {
                            HrmCalculator.log.Debug("Unable to calculate the groups - parameters cannot be retrieved.");
                        }
                    }
                    else
                    {
                        HrmCalculator.log.Debug("Unable to calculate the groups - normalized melting data points count is not supported by the calculation library.");
                    }
                }
                else
                {
                    HrmCalculator.log.Debug("Unable to calculate the groups - no normalized melting curves with points available.");
                }
            }
            else
            {
                HrmCalculator.log.Debug("Unable to calculate the groups - the samples count is not supported by the calculation library.");
            }

            return success;
        }

        #endregion

        private HrmDataSource[] GetDataSourcesForCalculation(IEnumerable<HrmDataSource> hrmDataSources)
        {
            // The snapshot array fixes the index order that every parallel array built later
            // relies on; index i always means dataSourceArray[i].
            return hrmDataSources.Where(d => !d.Removed && !d.CalibratorOutOfRange).ToArray();
        }

        /// <summary>
        /// Initializes the melting regions to default.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="dataSourceArray"></param>
        private void InitializeMeltingRegionsToDefault(HrmSettings settings, HrmDataSource[] dataSourceArray)
        {
            // Only sources with a non-empty smoothed curve count; the one with the most points
            // supplies the temperature range.
            HrmDataSource[] dataSourcesWithCurve = dataSourceArray.Where(d => d.SmoothMeltingSeriesPoints != null && d.SmoothMeltingSeriesPoints.Any()).ToArray();
            if (dataSourcesWithCurve.Any())
            {
                // When several curves share the largest count, the stable OrderBy keeps array
                // order, so Last picks the latest of them.
                HrmDataSource longestSource = dataSourcesWithCurve.OrderBy(d => d.SmoothMeltingSeriesPoints.Count()).Last();
                double firstTemperatureValue = longestSource.SmoothMeltingSeriesPoints.First().X;
                double lastTemperatureValue = longestSource.SmoothMeltingSeriesPoints.Last().X;
                // Each region sits one tenth of the range inside the ends. For an axis from 60 to
                // 95 the tenth is 3.5, giving T1 = 63.5, T2 = 67, T4 = 91.5 and T3 = 88.
                double tenPercentOfTotal = (lastTemperatureValue - firstTemperatureValue) / 10;

                settings.PreMeltingRegionStart = firstTemperatureValue + tenPercentOfTotal;
                settings.ActiveMeltingRegionStart = settings.PreMeltingRegionStart + tenPercentOfTotal;
                settings.PostMeltingRegionEnd = lastTemperatureValue - tenPercentOfTotal;
                settings.ActiveMeltingRegionEnd = settings.PostMeltingRegionEnd - tenPercentOfTotal;
            }
            else
            {
                // Used when no source has smoothed points, so the regions do not depend on any
                // data.
                settings.PreMeltingRegionStart = DefaultPreMeltingRegionStart;
                settings.ActiveMeltingRegionStart = DefaultActiveMeltingRegionStart;
                settings.ActiveMeltingRegionEnd = DefaultActiveMeltingRegionEnd;
                settings.PostMeltingRegionEnd = DefaultPostMeltingRegionEnd;
            }

            HrmCalculator.log.Debug("Normalization parameters set to default manually.");
        }

        /// <summary>
        /// Calculates the default melting regions, based on temperature values and fluorescence values.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="temperatureValues">The temperature values.</param>
        /// <param name="fluorescenceValues">The fluorescence values.</param>
        /// <param name="positions">The positions.</param>
        /// <param name="groups">The groups.</param>
        /// <param name="numberOfRows">The number of rows.</param>
        /// <param name="numberOfColumns">The number of columns.</param>
        private bool CalculateDefaultMeltingRegions(HrmSettings settings, double[] temperatureValues, double[][] fluorescenceValues, int[] positions, int[] groups, int numberOfRows, int numberOfColumns)
        {
            // Throws InvalidOperationException when the two group parameter defaults cannot be
            // found; returns false only when the interop call itself fails.
            bool success = true;

            // Declare the result variables.
            double preMeltingValue = 0;
            // Assigned only by the interop call; the zero starting values are never written to
            // settings, because settings are updated only on success.
            double ActiveStartMeltingValue = 0;
            double ActiveEndMeltingValue = 0;
            double postMeltingValue = 0;

            // Retrieve parameters.
            double? distanceFactor = this.GetGroupInputParameterDefaultValue(GroupInputParameterEnum.DistanceFactor);
            double? curveJumpWidth = this.GetGroupInputParameterDefaultValue(GroupInputParameterEnum.CurveJumpWidth);

            // A failed or incomplete parameter lookup yields null, so this also fires when the
            // library's group input list could not be read.
            if (!distanceFactor.HasValue || !curveJumpWidth.HasValue)
            {
                HrmCalculator.log.Error("Distance factor or interval width input parameter defaults are not available.");
                throw new InvalidOperationException("Distance factor or interval width parameter not found.");
            }

            // Calculate normalization parameters.
            try
            {
                // The library derives all four regions from the curves, the groups and the two
                // factors; columns are passed before rows.
                this.interopService.CalculateNormalizationParameters(temperatureValues, fluorescenceValues, positions, groups, out preMeltingValue, out ActiveStartMeltingValue, out ActiveEndMeltingValue, out postMeltingValue, distanceFactor.Value, curveJumpWidth.Value, numberOfColumns, numberOfRows);
            }
            catch (HrmCalculationException ex)
            {
                HrmCalculator.log.Error("There was an error during the calculation of default normalization parameters.", ex);
                success = false;
            }

            // Update temperatures.
            if (success)
            {
                // Settings change only here, so after a failure the caller's fallback starts from
                // the unchanged values.
                settings.PreMeltingRegionStart = preMeltingValue;
                settings.ActiveMeltingRegionStart = ActiveStartMeltingValue;
                settings.ActiveMeltingRegionEnd = ActiveEndMeltingValue;
                settings.PostMeltingRegionEnd = postMeltingValue;

                HrmCalculator.log.Debug("Normalization parameters calculated.");
            }

            return success;
        }

        /// <summary>
        /// Gets the x and y data from push output arguments.
        /// </summary> 
        /// <param name="dataSourceArray">The data sources.</param> 
        /// <param name="curveRetrievalFunc">The function used to retrieve the melting curves.</param>
        /// <param name="positions">The output list of positions.</param>
        /// <param name="xValues">The output list of temperature values.</param>
        /// <param name="yValues">The output list of fluorescence values.</param>
        private bool GetCurvesData(HrmDataSource[] dataSourceArray, Func<HrmDataSource, IEnumerable<DoublePoint>> curveRetrievalFunc, out double[] xValues, out double[][] yValues, out int[] positions)
        {
            // Extract the temperature values from the melting curves.
            if (dataSourceArray.Any())
            {
                // The temperature axis comes only from the first filtered source, and every other
                // curve is paired with it by index. If the first source has no curve, the axis is
                // empty and the point-count check then sees 0.
                IEnumerable<DoublePoint> singlePoints = curveRetrievalFunc(dataSourceArray.First());

                if (singlePoints != null)
                {
                    xValues = singlePoints.Select(c => c.X).ToArray();
                }
                else
                {
                    xValues = new double[0];    
                }
                
            }
            else
            {
                xValues = new double[0];
            }

            // initialize the data arrays.
            yValues = new double[dataSourceArray.Length][];
            // Both arrays are sized to the full filtered set, so index i lines up with
            // dataSourceArray[i] even for sources with no curve.
            positions = new int[dataSourceArray.Length];

            // extract the melting curves and pass them as parameters.
            bool curvesAvailable = false;
            for (int i = 0; i < dataSourceArray.Length; i++)
            {
                IEnumerable<DoublePoint> curvePoints = curveRetrievalFunc(dataSourceArray[i]);
                // Missing or empty curves become empty arrays rather than null, which keeps the
                // jagged array aligned; UpdateCurves later maps them back to null.
                if (curvePoints != null && curvePoints.Any())
                {
                    yValues[i] = curvePoints.Select(m => m.Y).ToArray();
                    curvesAvailable = true;
                }
                else
                {
                    yValues[i] = new double[0];
                }

                // The plate number is passed alongside each curve, independent of whether that
                // source has points.
                positions[i] = dataSourceArray[i].NumberOnPlate;
            }

            // True as soon as one source has points, even if the first source, which supplies the
            // axis, has none.
            return curvesAvailable;
        }

        /// <summary>
        /// Automatically identify the negative samples
        /// </summary>
        /// <param name="dataSourceArray">The data source array.</param>
        /// <param name="autoIdentify">Indicated whether threshold should be identified automatically.</param>
        /// <param name="threshold">The threshold.</param>
        /// <param name="numberOfRows">The number of rows, used to set a number of columns in the interop service function.</param>
        /// <param name="numberOfColumns">The number of columns, used to set a number of rows in the interop service function.</param>
        /// <param name="updateOnlyInvalid"></param>
        private bool IdentifyNegative(HrmDataSource[] dataSourceArray, int numberOfRows, int numberOfColumns, bool autoIdentify, ref double threshold, bool updateOnlyInvalid)
        {
            // Returns true when the checks skip the work; only an interop exception makes it
            // false.
            bool success = true;
            if (autoIdentify)
            {
                // In automatic mode the caller's threshold is reset first, so a skipped
                // calculation leaves it at 0.
                threshold = 0;
            }

            if (this.ValidateSamplesCount(dataSourceArray))
            {
                double[] temperatureValues;
                double[][] fluorescenceValues;
                int[] positions;
                if (this.GetCurvesData(dataSourceArray, source => source.SmoothMeltingSeriesPoints, out temperatureValues, out fluorescenceValues, out positions))
                {
                    if (this.ValidateDataPointsCount(temperatureValues.Count()))
                    {
                        // Every sample starts as Auto, so existing group choices are not sent;
                        // after the call, entries the library marked Invalid become the negatives.
                        int[] groups = Enumerable.Repeat((int)GroupingEnum.Auto, dataSourceArray.Length).ToArray();
                        try
                        {
                            if (autoIdentify)
                            {
                                // The automatic method returns the threshold it found, which is
                                // stored through the ref parameter. The manual method uses the
                                // given threshold, and its return value is ignored.
                                threshold = this.interopService.ExcludeNegativeSamples(temperatureValues, fluorescenceValues, positions, groups, 0, numberOfColumns, numberOfRows, (int)NegativeSampleThresholdMethodEnum.IdentifyMinValue);
                            }
                            else
                            {
                                this.interopService.ExcludeNegativeSamples(temperatureValues, fluorescenceValues, positions, groups, threshold, numberOfColumns, numberOfRows, (int)NegativeSampleThresholdMethodEnum.SetMinValue);
                            }

                            HrmCalculator.log.Debug("Negative curves automatically identified.");
                        }
                        catch (HrmCalculationException ex)
                        {
                            HrmCalculator.log.Error("There was an error during the negative samples identification.", ex);
                            success = false;
                        }

                        if (success)
                        {
                            // When only invalid flags are wanted, group assignments stay as they
                            // were; otherwise every Auto or Invalid entry becomes the Ignored
                            // group.
                            if (!updateOnlyInvalid)
                            {
                                this.UpdateGroups(dataSourceArray, groups);
                            }

                            this.UpdateInvalid(dataSourceArray, groups);
                        }
                    }
                    else
                    {
                        HrmCalculator.log.Debug("Unable to indentify negative curves - melting curve points count is not supported by the calculation library.");
                    }
                }
                else
                {
                    HrmCalculator.log.Debug("Unable to identify negative curves - no melting curves with points available.");
                }
            }
            else
            {
                HrmCalculator.log.Debug("Unable to identify negative curves - number of samples is not supported by the calculation library.");
            }

            return success;
        }

        /// <summary>
        /// Gets the reference samples list that should be passed as a parameter to interop service <seealso cref="IHrmInteropService.CalculateDisplayDifferenceData"/> method.
        /// </summary>
        /// <param name="dataSources">The data sources.</param>
        /// <param name="referenceDataSources">The reference data sources.</param>
        /// <returns>List of 0 or 1 mapping to the <paramref name="dataSources"/> list if they are identified as reference samples.</returns>
        private int[] GetReferenceSamples(HrmDataSource[] dataSources, HrmDataSource[] referenceDataSources)
        {
            // For example, with five filtered sources where the second and fifth are references,
            // the result is 0, 1, 0, 0, 1. Contains scans the reference array for each source,
            // using the sources' equality.
            int[] referenceSamples = new int[dataSources.Length];
            for (int j = 0; j < dataSources.Length; j++)
            {
                referenceSamples[j] = referenceDataSources.Contains(dataSources[j]) ? 1 : 0;
            }
            return referenceSamples;
        }

        /// <summary>
        /// Updates the reference samples list for difference curve calculation (to be outputted as a parameter to interop service <seealso cref="IHrmInteropService.CalculateDisplayDifferenceData"/> method).
        /// </summary>
        /// <param name="referenceSamples">The reference samples.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <param name="settings">The settings.</param>
        private void UpdateReferenceSamples(int[] referenceSamples, HrmDataSource[] dataSources, HrmSettings settings)
        {
            // Notifications are switched off while the list is rebuilt and then raised once
            // through ResetBindings, so bound views refresh a single time.
            settings.ReferenceSamplePositions.RaiseListChangedEvents = false;
            settings.ReferenceSamplePositions.Clear();
            if (referenceSamples != null)
            {
                for (int j = 0; j < referenceSamples.Length; j++)
                {
                    // A 1 at index j selects the filtered source at j, and that source's Position,
                    // not its NumberOnPlate, is stored.
                    if (referenceSamples[j] == 1)
                    {
                        settings.ReferenceSamplePositions.Add(dataSources[j].Position);
                    }
                }
            }

            settings.ReferenceSamplePositions.RaiseListChangedEvents = true;
            settings.ReferenceSamplePositions.ResetBindings();
        }

        /// <summary>
        /// Sets the temperature shift parameters to default values.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="isCalibratorAvailable">if set to <c>true</c> [is calibrator available].</param>
        private void SetTemperatureShiftToDefault(HrmSettings settings, bool isCalibratorAvailable)
        {
            // The shift type is reset to NoShift before the offered types are rebuilt, so the
            // selected type is always among them.
            settings.ManualShiftPercentage = DefaultManualShift;
            settings.TemperatureShiftType = TemperatureShiftType.NoShift;

            // The offered types are rebuilt with notifications off and then announced once by
            // ResetBindings.
            settings.TemperatureShiftTypes.RaiseListChangedEvents = false;
            settings.TemperatureShiftTypes.Clear();

            settings.TemperatureShiftTypes.Add(TemperatureShiftType.NoShift);
            // Automatic shifting is offered only with a calibrator, because it depends on
            // calibrator derivative curves; the list order is NoShift, then Automatic if allowed,
            // then Manual.
            if (isCalibratorAvailable)
            {
                settings.TemperatureShiftTypes.Add(TemperatureShiftType.AutomaticShift);
            }

            settings.TemperatureShiftTypes.Add(TemperatureShiftType.ManualShift);

            settings.TemperatureShiftTypes.RaiseListChangedEvents = true;
            settings.TemperatureShiftTypes.ResetBindings();
        }

        /// <summary>
        /// Gets the normalization mode (either a value from settings, or the default if it isn't available).
        /// </summary>
        /// <param name="settings">Settings containing the normalization mode (if available).</param>
        /// <returns>Normalization mode to use in the calculation.</returns>
        private NormalizationMode GetNormalizationMode(HrmSettings settings)
        {
            NormalizationMode newMode;
            // Mirrors the switch SetSettingsToDefaults uses, so a false switch ignores any mode
            // stored in settings.
            if (this.useSettingsNormalizationMode)
            {
                newMode = settings.NormalizationMode;
            }
            else
            {
                newMode = NormalizationMode.NormalizedForTemperatureRange;
            }

            return newMode;
        }
        
        /// <summary>
        /// Recalculates the normalized curves for linear temp. scale.
        /// </summary>
        /// <param name="dataSourceArray">The HRM data sources.</param>
        /// <param name="curveRetrievalFunc">The function used to retrieve the melting curves.</param>
        /// <param name="assignResultAction">A function that should be used to assigne the result data points.</param>
        private bool RecalculateMeltingCurves(HrmDataSource[] dataSourceArray, Func<HrmDataSource, IEnumerable<DoublePoint>> curveRetrievalFunc, Action<HrmDataSource, IEnumerable<DoublePoint>> assignResultAction)
        {
            bool success = true;

            // Send the input parameters as args.
            double[][] temperatureSeries = new double[dataSourceArray.Length][];
            // Each source gets its own X and Y arrays here, unlike GetCurvesData, because raw
            // curves may have different temperature axes before resampling.
            double[][] fluoreceseSeries = new double[dataSourceArray.Length][];
            bool anyCurvesAvailable = false;
            for (int i = 0; i < dataSourceArray.Length; i++)
            {
                IEnumerable<DoublePoint> curvePoints = curveRetrievalFunc(dataSourceArray[i]);
                // Missing curves become empty arrays so indexes stay aligned with dataSourceArray.
                if (curvePoints != null && curvePoints.Any())
                {
                    temperatureSeries[i] = curvePoints.Select(m => m.X).ToArray();
                    fluoreceseSeries[i] = curvePoints.Select(m => m.Y).ToArray();
                    anyCurvesAvailable = true;
                }
                else
                {
                    temperatureSeries[i] = new double[0];
                    fluoreceseSeries[i] = new double[0];
                }
            }
            
            // When no source has points, nothing is assigned and true is returned.
            if (anyCurvesAvailable)
            {
                // The point count is read from the first source's series; if that source has no
                // points the count is 0, and the unresampled fallback below runs.
                if (this.ValidateSamplesCount(dataSourceArray) && this.ValidateDataPointsCount(temperatureSeries.First().Count()))
                {
                    // Sized to the first series; after the call it serves as the shared
                    // temperature axis for all curves, and fluoreceseSeries is used as the result.
                    double[] setTemperatures = new double[temperatureSeries[0].Length];
                    try
                    {
                        this.interopService.RecalcRawDataForLinearTempScale(temperatureSeries, fluoreceseSeries, setTemperatures);
                    }
                    catch (HrmCalculationException ex)
                    {
                        HrmCalculator.log.Error("There was an error during the curve smoothing.", ex);
                        success = false;
                    }

                    if (success)
                    {
                        // Only a successful call replaces the curves; after an exception nothing
                        // is assigned and false is returned.
                        this.UpdateCurves(dataSourceArray, setTemperatures, fluoreceseSeries, assignResultAction);
                    }
                }
                else
                {
                    // Without resampling, every curve is paired with the first source's
                    // temperatures by index.
                    this.UpdateCurves(dataSourceArray, temperatureSeries.First(), fluoreceseSeries, assignResultAction);
                }
            }

            return success;
        }

        /// <summary>
        /// Calculates the first derivative curves.
        /// </summary>
        /// <param name="dataSources">The HRM data sources.</param>
        /// <param name="curveRetrievalFunc">The function used to retrieve the melting curves.</param>
        /// <param name="assignResultAction">A function that should be used to assigne the result data points.</param>
        /// <param name="mode">The mode to be used for the calculation.</param>
        private bool CalculateFirstDerivativeCurves(IEnumerable<HrmDataSource> dataSources, Func<HrmDataSource, IEnumerable<DoublePoint>> curveRetrievalFunc, Action<HrmDataSource, IEnumerable<DoublePoint>> assignResultAction, FirstDerivativeModeEnum mode)
        {
            bool success = true;
            HrmDataSource[] dataSourceArray = this.GetDataSourcesForCalculation(dataSources);

            if (this.ValidateSamplesCount(dataSourceArray))
            {
                double[] temperatureValues;
                double[][] fluorescenceValues;
                int[] positions;
                if (this.GetCurvesData(dataSourceArray, curveRetrievalFunc, out temperatureValues, out fluorescenceValues, out positions))
                {
                    if (this.ValidateDataPointsCount(temperatureValues.Count()))
                    {
                        double[][] derivativeFluorescenceValues =
                            fluorescenceValues.Select(f => (double[])f.Clone()).ToArray();
                        // The mode comes from the library's own parameter table and is truncated
                        // to int before the call.
                        int shiftType = (int)this.CalculationParameters[CalculationParameterEnum.SignalShiftCalculationMode];
                        try
                        {
                            // Input and output arrays are separate, so the derivative buffers
                            // start as copies of the curves.
                            this.interopService.CalculateDerivativeArrays(temperatureValues, fluorescenceValues, derivativeFluorescenceValues, shiftType, (int)mode); 
                        }
                        catch (HrmCalculationException ex)
                        {
                            HrmCalculator.log.Error("There was an error during the calculation of fluorescence curves first derivatives.", ex);
                            success = false;
                        }

                        if (success)
                        {
                            this.UpdateCurves(dataSourceArray, temperatureValues, derivativeFluorescenceValues, assignResultAction);
                            HrmCalculator.log.Debug("Fluorescence curve first derivatives calculated.");
                        }
                    }
                    else
                    {
                        HrmCalculator.log.Debug("Unable to calculate the fluorescence derivative curves - data points count is not supported by the calculation library.");
                    }
                }
                else
                {
                    HrmCalculator.log.Debug("Unable to calculate the fluorescence derivative curves - no fluorescence curves with points available.");
                }
            }
            else
            {
                HrmCalculator.log.Debug("Unable to calculate the fluorescence derivative curves - the samples count is not supported by the calculation library.");
            }

            return success;
        }

        /// <summary>
        /// Updates the curves.
        /// </summary>
        /// <param name="dataSources">The data sources.</param>
        /// <param name="xValues">The X values.</param>
        /// <param name="yValues">The Y values.</param>
        /// <param name="assignResultAction">A function that should be used to assigne the result data points.</param>
        private void UpdateCurves(HrmDataSource[] dataSources, double[] xValues, double[][] yValues, Action<HrmDataSource, IEnumerable<DoublePoint>> assignResultAction)
        {
            // Mutates the caller's yValues arrays in place while it fills leading gaps, and builds
            // one point per X value for each curve.
            for (int i = 0; i < dataSources.Length; i++)
            {
                // A source without data gets null rather than an empty point list.
                if (yValues[i] == null || yValues[i].Length == 0)
                {
                    assignResultAction(dataSources[i], null);
                }
                else
                {
                    // Point count follows the shared X axis, so each Y array is read up to
                    // xValues.Length - 1.
                    DoublePoint[] points = new DoublePoint[xValues.Length];
                    
                    // dataIndex ends at the last leading value below CurveThreshold, or stays -1
                    // when the first value is not below it.
                    int dataIndex = -1;

                    while (dataIndex < yValues[i].Length - 1 && yValues[i][dataIndex + 1] < HrmCalculator.CurveThreshold)
                    {
                        dataIndex++;
                    }

                    // Example: Y = -9999, -9500, 12.3, 12.1 gives dataIndex 1, so both leading
                    // values become 12.3. If every value is below the bound, dataIndex reaches
                    // Length - 1, this condition fails, and the curve is left unchanged.
                    if (dataIndex > -1 && dataIndex < yValues[i].Length - 1)
                    {
                        // Walking backwards copies the first accepted value down through every
                        // leading position.
                        for (int j = dataIndex; j >= 0; j--)
                        {
                            yValues[i][j] = yValues[i][j + 1];
                        }
                    }

                    for (int j = 0; j < xValues.Length; j++)
                    {
                        points[j] = new DoublePoint()
                        {
                           X = xValues[j],
                           Y = yValues[i][j]
                        };
                    }

                    // The action decides which property receives the points, so one routine serves
                    // every stage.
                    assignResultAction(dataSources[i], points);
                }
            }
        }

        /// <summary>
        /// Gets the groups.
        /// </summary>
        /// <param name="dataSources">The HRM data sources.</param>
        /// <param name="setInvalid">Indicates whether invalid flag should be taken into account.</param>
        /// <returns>An array of int (<paramref name="dataSources"/> count), and each group is set either to -1 (no group), 0-2 (valid group) or 3 (invalid sample).</returns>
        private int[] GetGroups(HrmDataSource[] dataSources, bool setInvalid)
        {
            // One entry per source in array order, ready to be passed to the library alongside the
            // curve arrays.
            int[] groups = new int[dataSources.Length];
            for (int i = 0; i < dataSources.Length; i++)
            {
                // The invalid flag takes priority over any group when setInvalid is true.
                if (setInvalid && dataSources[i].IsInvalid)
                {
                    groups[i] = (int)GroupingEnum.Invalid;
                }
                else if (dataSources[i].Group.GroupType == GroupingEnum.Auto ||
                    dataSources[i].Group.GroupType == GroupingEnum.NoGroup)
                {
                    // Auto and NoGroup are passed through unchanged.
                    groups[i] = (int)dataSources[i].Group.GroupType;
                }
                else
                {
                    // Every other group type, such as a user-assigned group, reaches the library
                    // as Auto.
                    groups[i] = (int)GroupingEnum.Auto;
                }
            }

            return groups;
        }

        /// <summary>
        /// Gets the temperature shifts.
        /// </summary>
        /// <param name="dataSources">The HRM data sources.</param>
        /// <returns>An array of temperature shifts mapping to <paramref name="dataSources"/>.</returns>
        private double[] GetTemperatureShifts(HrmDataSource[] dataSources)
        {
            // Reads the values stored by CalculateTemperatureShifts, in the same index order as
            // the filtered sources.
            return dataSources.Select(d => d.DeltaTemperature).ToArray();
        }

        /// <summary>
        /// Calculates the manual temperature shifts.
        /// </summary>
        /// <param name="dataSources">The HRM data source.</param>
        /// <param name="manualShift">The manual shift in percentage 0-1.</param>
        /// <returns>An array of temperature shifts mapping to <paramref name="dataSources"/>.</returns>
        private double[] CalculateManualTemperatureShifts(HrmDataSource[] dataSources, double manualShift)
        {
            // Starts zero-filled, and this zero array is returned unchanged when curves are
            // missing or the point count is unsupported. Only an interop exception yields null.
            double[] temperatureShifts = new double[dataSources.Length];

            double[] temperatureValues;
            double[][] fluorescenceValues;
            int[] positions;
            if (this.GetCurvesData(dataSources, source => source.NormalizedMeltingSeriesPoints, out temperatureValues, out fluorescenceValues, out positions))
            {
                if (this.ValidateDataPointsCount(temperatureValues.Count()))
                {
                    // Invalid samples are marked for the library, and user groups are sent as
                    // Auto.
                    int[] groups = this.GetGroups(dataSources, true);

                    // Set input parameters.
                    try
                    {
                        // The library fills temperatureShifts for each sample; the manual fraction
                        // is passed, for example 0.05 for 5 percent.
                        this.interopService.CalculateTemperatureShifts(temperatureValues, fluorescenceValues, groups, temperatureShifts, manualShift, 0);
                        HrmCalculator.log.DebugFormat(CultureInfo.CurrentCulture, "Manual temperature shifts recalculated - shift percentage '{0:P}'.", manualShift);
                    }
                    catch (HrmCalculationException ex)
                    {
                        HrmCalculator.log.Error("There was an error during the temperature shifts calculation.", ex);
                        temperatureShifts = null;
                    }
                }
                else
                {
                    HrmCalculator.log.Debug("Unable to calculate the manual temperature shifts - normalized melting curve points count is not supported by the calculation library.");
                }
            }
            else
            {
                HrmCalculator.log.Debug("Unable to calculate the manual temperature shifts - no calibrator normalized melting curves with points available.");
            }

            return temperatureShifts;
        }

        /// <summary>
        /// Calculates the automatic temperature shifts.
        /// </summary>
        /// <param name="dataSources">The data sources.</param>
        /// <param name="dataSourcesNotInRange">The HRM data sources not in range (they aren't altered by the function)</param>
        /// <returns>An array of temperature shifts mapping to <paramref name="dataSources"/>.</returns>
        private double[] CalculateAutomaticTemperatureShifts(HrmDataSource[] dataSources, IList<HrmDataSource> dataSourcesNotInRange)
        {
            // Returned zero-filled when calibrator derivative curves are missing or have an
            // unsupported point count; null only after an interop exception.
            double[] temperatureShifts = new double[dataSources.Length];

            double[] temperatureValues;
            double[][] fluorescenceValues;
            int[] positions;
            if (this.GetCurvesData(dataSources, source => source.CalibratorMeltingFirstDerivativesPoints, out temperatureValues, out fluorescenceValues, out positions))
            {
                if (this.ValidateDataPointsCount(temperatureValues.Count()))
                {
                    try
                    {
                        // The library fills temperatureShifts and returns one entry per sample,
                        // and an entry of 0 marks a peak outside the shift range.
                        int[] groups = this.interopService.CalculateTemperatureDistribution(temperatureValues, fluorescenceValues, temperatureShifts);

                        // Find out if the melting peak is out of the valid temperature shift range.
                        for (int i = 0; i < dataSources.Length; i++)
                        {
                            if (groups[i] == 0) 
                            {
                                // The list is optional and is only appended to, never cleared
                                // here, so the caller's earlier entries remain.
                                if (dataSourcesNotInRange != null)
                                {                            
                                    dataSourcesNotInRange.Add(dataSources[i]);
                                }
                            }
                        }

                        HrmCalculator.log.Debug("Automatic temperature shifts recalculated.");
                    }
                    catch (HrmCalculationException ex)
                    {
                        HrmCalculator.log.Error("There was an error during the temperature distribution calculation.", ex);
                        temperatureShifts = null;
                    }
                }
                else
                {
                    HrmCalculator.log.Debug("Unable to calculate the automatic temperature shifts - calibrator derivative melting curve points count is not supported by the calculation library.");
                }
            }
            else
            {
                HrmCalculator.log.Debug("Unable to calculate the automatic temperature shifts - no calibrator derivative melting curves with points available.");
            }

            return temperatureShifts;
        }

        /// <summary>
        /// Updates the groups.
        /// </summary>
        /// <param name="dataSources">The HRM data sources.</param>
        /// <param name="groups">The groups.</param>
        private void UpdateGroups(HrmDataSource[] dataSources, int[] groups)
        {
            // Read the groups.
            for (int i = 0; i < dataSources.Length; i++)
            {
                // Auto and Invalid both map to the Ignored standard group; any other value must
                // match exactly one standard group, or Single throws.
                if (groups[i] == (int)GroupingEnum.Invalid || groups[i] == (int)GroupingEnum.Auto)
                {
                    dataSources[i].Group = HrmDataModel.StandardGroups.Single(g => g.GroupType == GroupingEnum.Ignored);
                }
                else
                {
                    dataSources[i].Group = HrmDataModel.StandardGroups.Single(g => (int)g.GroupType == groups[i]);
                }
            }
        }

        /// <summary>
        /// Updates the invalid flag.
        /// </summary>
        /// <param name="dataSources">The HRM data sources.</param>
        /// <param name="groups">The groups.</param>
        private void UpdateInvalid(HrmDataSource[] dataSources, int[] groups)
        {
            // Read the groups.
            for (int i = 0; i < dataSources.Length; i++)
            {
                // The flag is overwritten both ways, so a sample the library no longer marks
                // invalid is cleared.
                if (groups[i] == (int)GroupingEnum.Invalid)
                {
                    dataSources[i].IsInvalid = true;
                }
                else
                {
                    dataSources[i].IsInvalid = false;
                }
            }
        }

        /// <summary>
        /// Validates the samples count.
        /// </summary>
        /// <param name="samples">The data sources to be validated.</param>
        private bool ValidateSamplesCount(IEnumerable<HrmDataSource> samples)
        {
            bool valid = false;

            // Inclusive bounds compared against doubles from the library table; with limits of 2
            // and 96, counts 2 and 96 pass while 1 and 97 fail.
            int count = samples.Count();
            if (count >= this.CalculationParameters[CalculationParameterEnum.MinSampleCount] &&
                count <= this.CalculationParameters[CalculationParameterEnum.MaxSampleCount])
            {
                valid = true;
            }

            return valid;
        }

        /// <summary>
        /// Validates the data points count against the calculation library limits.
        /// </summary>
        /// <param name="count">Number of data points to be validated.</param>
        /// <returns>True if the number of data points for calculation is within the calculation library limits, false otherwise.</returns>
        private bool ValidateDataPointsCount(int count)
        {
            bool valid = false;

            // Inclusive bounds as well; callers pass the length of the shared temperature axis.
            if (count >= this.CalculationParameters[CalculationParameterEnum.MinDataPointCount] &&
                count <= this.CalculationParameters[CalculationParameterEnum.MaxDataPointCount])
            {
                valid = true;
            }

            return valid;
        }

        /// <summary>
        /// Gets the group input parameter default value.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>The value of given group input parameter, or null if it isn't found.</returns>
        private double? GetGroupInputParameterDefaultValue(GroupInputParameterEnum parameter)
        {
            // The library list is fetched on every call without caching; null means either the
            // fetch failed or the id is absent.
            double? value = null;

            int[] parameterIds;
            string[] parameterStrings;
            double[] parameterValues;
            try
            {
                // Parallel arrays are returned: parameterIds[i] belongs with parameterValues[i].
                this.interopService.GetAvailableGroupInputParameterList(out parameterIds, out parameterStrings, out parameterValues);
            }
            catch (HrmCalculationException ex)
            {
                HrmCalculator.log.Error("There was an error during the retrieving of group calculation input parameters.", ex);
                return value;
            }

            int index = Array.IndexOf(parameterIds, (int)parameter);
            if (index >= 0)
            {
                value = parameterValues[index];
            }

            return value;
        }

        /// <summary>
        /// Gets the group input parameters and sets the parameters accordingly.
        /// </summary>
        /// <param name="parameterIds"></param>
        /// <param name="parameterValues"></param>
        /// <param name="settings"></param>
        private bool GetGroupInputParameters(out int[] parameterIds, out double[] parameterValues, HrmSettings settings)
        {
            string[] parameterStrings;
            try
            {
                this.interopService.GetAvailableGroupInputParameterList(out parameterIds, out parameterStrings, out parameterValues);
            }
            catch (HrmCalculationException ex)
            {
                HrmCalculator.log.Error("There was an error during the retrieving of group calculation input parameters.", ex);
                parameterIds = null;
                parameterValues = null;
                return false;
            }

            // Becomes false if any of the six ids below is missing, but every lookup still runs.
            bool parametersRetrieved = true;

            // Update parameters.
            int index = Array.IndexOf(parameterIds, (int)GroupInputParameterEnum.PreMeltRegionStart);
            // Each id found gets its value from settings; every other parameter keeps the
            // library's default.
            if (index >= 0)
            {
                parameterValues[index] = settings.PreMeltingRegionStart;
            }
            else
            {
                parametersRetrieved = false;
            }

            index = Array.IndexOf(parameterIds, (int)GroupInputParameterEnum.ActiveMeltRegionStart);
            if (index >= 0)
            {
                parameterValues[index] = settings.ActiveMeltingRegionStart;
            }
            else
            {
                parametersRetrieved = false;
            }

            index = Array.IndexOf(parameterIds, (int)GroupInputParameterEnum.ActiveMeltRegionEnd);
            if (index >= 0)
            {
                parameterValues[index] = settings.ActiveMeltingRegionEnd;
            }
            else
            {
                parametersRetrieved = false;
            }

            index = Array.IndexOf(parameterIds, (int)GroupInputParameterEnum.PostMeltRegionEnd);
            if (index >= 0)
            {
                parameterValues[index] = settings.PostMeltingRegionEnd;
            }
            else
            {
                parametersRetrieved = false;
            }

            index = Array.IndexOf(parameterIds, (int)GroupInputParameterEnum.SensitivityTm);
            if (index >= 0)
            {
                // The sensitivities are sent as the stored percentages, unlike the manual shift,
                // which is converted to a fraction.
                parameterValues[index] = settings.SensitivityTmPercentage;
            }
            else
            {
                parametersRetrieved = false;
            }

            index = Array.IndexOf(parameterIds, (int)GroupInputParameterEnum.SensitivityMorph);
            if (index >= 0)
            {
                parameterValues[index] = settings.SensitivityMorphPercentage;
            }
            else
            {
                parametersRetrieved = false;
            }

            // On failure both arrays are cleared, so CalculateGroups sees null outputs together
            // with false.
            if (!parametersRetrieved)
            {
                parameterIds = null;
                parameterValues = null;
            }

            return parametersRetrieved;
        }

        /// <summary>
        /// Gets the group output parameters a sets them to defaults.
        /// </summary>
        /// <param name="outputParameterIds">Output output parameter ids.</param>
        /// <param name="outputParameterValues">Output parameter values (jagged array containing parameter values for <paramref name="dataSourceCount"/> samples.</param>
        /// <param name="dataSourceCount">Number of samples on plate.</param>
        private bool GetGroupOutputParameters(out int[] outputParameterIds, out double[][] outputParameterValues, int dataSourceCount)
        {
            string[] parameterStrings;
            try
            {
                // Only the output ids are needed; no default output values are requested.
                this.interopService.GetAvailableGroupOutputValueList(out outputParameterIds, out parameterStrings);
            }
            catch (HrmCalculationException ex)
            {
                HrmCalculator.log.Error("There was an error during the retrieving of group calculation input parameters.", ex);
                outputParameterIds = null;
                outputParameterValues = null;
                return false;
            }

            // One row per sample and one column per output id, all zero; with 10 samples and 3 ids
            // that is 10 arrays of 3.
            outputParameterValues = new double[dataSourceCount][];
            for (int i = 0; i < outputParameterValues.Length; i++)
            {
                outputParameterValues[i] = new double[outputParameterIds.Length];
            }

            return true;
        }
    }
}
