using System;
using System.Collections.Generic;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Interop;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Analysis.Hrm.Services
{
    /// <summary>
    /// Service interface of Hrm Analysis configuration calculator
    /// </summary>
    public interface IHrmCalculator
    {
        /// <summary>
        /// Gets calculation version
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Gets or sets a value indicating whether settings should be used in normalization mode
        /// </summary>
        bool UseSettingsNormalizationMode { get; set; }

        /// <summary>
        /// Gets the calculation parameters.
        /// </summary>
        Dictionary<CalculationParameterEnum, double> CalculationParameters { get; }

        /// <summary>
        /// Resets parameters to defaults for all dataSources.
        /// </summary>
        /// <param name="dataSources">The hrm data sources.</param>
        /// <param name="resetGroups">if set to <c>true</c> group data will be reset in addition</param>
        /// <param name="resetCalibratorState">If <c>true</c> calibrator state will be re-calculated.</param>
        void ResetToDefaults(IEnumerable<HrmDataSource> dataSources, bool resetGroups, bool resetCalibratorState);

        /// <summary>
        /// recalculate melting curves
        /// </summary>
        /// <param name="hrmDataSources">hrm Data Source</param>
        /// <returns>Returns false, if the calculation fails.</returns>
        bool RecalculateMeltingCurves(IEnumerable<HrmDataSource> hrmDataSources);

        /// <summary>
        /// Finds negative wells for dataSources to recalculate configuration.
        /// </summary>
        /// <param name="settings">Current hrm settings.</param>
        ///<param name="hrmDataSources">hrm Data Source.</param>
        /// <param name="updateOnlyInvalid">When set to <c>true</c>, only negative dataSources are searched, the other ones are left untouched.</param>
        /// <param name="numberOfRows">Number of rows of the current well plate.</param>
        /// <param name="numberOfColumns">Number of columns of the current well plate.</param>
        /// <returns>True if the calculation succeeds, false otherwise.</returns>
        bool FindNegative(HrmSettings settings, IEnumerable<HrmDataSource> hrmDataSources, bool updateOnlyInvalid, int numberOfRows, int numberOfColumns);

        /// <summary>
        /// Set normalization parameters to defaults for dataSources to recalculate configuration.
        /// </summary>
        /// <param name="settings">Current hrm settings</param>
        /// <param name="dataSources">The hrm data sources.</param>
        /// <param name="numberOfRows">Number of rows of the well plate</param>
        /// <param name="numberOfColumns">Number of columns of the well plate</param>
        void SetNormalizationParametersToDefaults(HrmSettings settings, IEnumerable<HrmDataSource> dataSources, int numberOfRows, int numberOfColumns);

        /// <summary>
        /// Sets the settings and parameters for the hrm analysis configuration to default values.
        /// </summary>
        /// <param name="settings">The hrm settings.</param>
        /// <param name="dataSources">The hrm data sources.</param>
        /// <param name="isCalibratorAvailable">if set to <c>true</c> calibrator well was added to plate </param>
        /// <param name="numberOfRows">Number of rows of the current well plate.</param>
        /// <param name="numberOfColumns">Number of columns of the current well plate.</param>
        /// <param name="setShift">Forces the function to set shift values to defaults as well</param>
        void SetSettingsToDefaults(HrmSettings settings, IEnumerable<HrmDataSource> dataSources, bool isCalibratorAvailable, int numberOfRows, int numberOfColumns, bool setShift);

        /// <summary>
        /// Validates normalization parameters.
        /// </summary>
        /// <param name="settings">The hrm settings.</param>
        /// <param name="dataSources">The hrm data sources.</param>
        /// <param name="valid">Out parameter for validation result.</param>
        /// <param name="parameters">Out parameter for validated parameter values.</param>
        /// <returns>True if the calculation succeeds, false otherwise.</returns>
        bool ValidateNormalizationParameters(HrmSettings settings, IEnumerable<HrmDataSource> dataSources, out bool valid, out Tuple<double, double, double, double> parameters);

        /// <summary>
        /// Gets the default sensitivity tm.
        /// </summary>
        /// <returns>Default sensitivity tm.</returns>
        double GetDefaultSensitivityTm();

        /// <summary>
        /// Gets the default sensitivity morph.
        /// </summary>
        /// <returns>Default sensitivity morph.</returns>
        double GetDefaultSensitivityMorph();

        /// <summary>
        /// Calculates the normalized curves.
        /// </summary>
        /// <param name="settings">The hrm settings.</param>
        /// <param name="dataSources">The hrm data sources.</param>
        /// <returns>True if the calculation succeeds, false otherwise.</returns>
        bool CalculateNormalizedCurves(HrmSettings settings, IEnumerable<HrmDataSource> dataSources);

        /// <summary>
        /// Calculates the calibrator derivatives.
        /// </summary>
        /// <param name="dataSources">The hrm data sources.</param>
        /// <returns>True if the calculation succeeds, false otherwise.</returns>
        bool CalculateCalibratorDerivatives(IEnumerable<HrmDataSource> dataSources);

        /// <summary>
        /// Calculates the temperature shifts. Sets the calibrator state to high or low sensitive.
        /// </summary>
        /// <param name="settings">The hrm settings.</param>
        /// <param name="dataSources">The hrm data sources.</param>
        /// <param name="dataSourcesNotInRange">The data sources not in shift range.</param>
        /// <returns>True if the calculation succeeds, false otherwise.</returns>
        bool CalculateTemperatureShifts(HrmSettings settings, IEnumerable<HrmDataSource> dataSources, IList<HrmDataSource> dataSourcesNotInRange);

        /// <summary>
        /// Calculates the shifted curves.
        /// </summary>
        /// <param name="settings">The hrm settings.</param>
        /// <param name="dataSources">The hrm data sources.</param>
        /// <returns>True if the calculation succeeds, false otherwise.</returns>
        bool CalculateShiftedCurves(HrmSettings settings, IEnumerable<HrmDataSource> dataSources);

        /// <summary>
        /// Calculates the shifted derivatives.
        /// </summary>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>True if the calculation succeeds, false otherwise.</returns>
        bool CalculateShiftedDerivatives(IEnumerable<HrmDataSource> dataSources);

        /// <summary>
        /// Calculates the difference curves.
        /// </summary>
        /// <param name="settings">The hrm settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <param name="setReferenceToDefaults">if set to <c>true</c> sets all first negative/non-calibrator wells in group to reference wells.</param>
        /// <returns>True if the calculation succeeds, false otherwise.</returns>
        bool CalculateDifferenceCurves(HrmSettings settings, IEnumerable<HrmDataSource> dataSources, bool setReferenceToDefaults);

        /// <summary>
        /// Calculates the groups.
        /// </summary>
        /// <param name="settings">The hrm settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <param name="numberOfRows">Number of rows of the current well plate.</param>
        /// <param name="numberOfColumns">Number of columns of the current well plate.</param>
        /// <returns>True if the calculation succeeds, false otherwise.</returns>
        bool CalculateGroups(HrmSettings settings, IEnumerable<HrmDataSource> dataSources, int numberOfRows, int numberOfColumns);
    }
}
