using System.Collections.Generic;
using Telvimex.LC120.Analysis.Hrm.DataModel;

namespace Telvimex.LC120.Analysis.Hrm.Services
{
    /// <summary>
    /// Service interface to handle validations of dataSources
    /// </summary>
    public interface IHrmValidationService
    {
        #region Validate Pre Melting Region Start

        /// <summary>
        /// Validates the pre melting region start.
        /// </summary>
        /// <param name="preMeltingRegionStart">The pre melting region start.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>True if <c>preMeltingRegionStart</c> and all data are valid.</returns>
        bool ValidatePreMeltingRegionStart(double preMeltingRegionStart, HrmSettings settings, IEnumerable<HrmDataSource> dataSources);

        /// <summary>
        /// Gets the closest valid value for pre melting region start regarding the current settings and data.
        /// </summary>
        /// <param name="preMeltingRegionStart">The pre melting region start.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>Closest valid value. Returns <c>null</c> if no valid value can be found.</returns>
        double? GetClosestValidPreMeltingRegionStart(double preMeltingRegionStart, HrmSettings settings, IEnumerable<HrmDataSource> dataSources);

        #endregion

        #region Validate Active Melting Region Start

        /// <summary>
        /// Validates the active melting region start.
        /// </summary>
        /// <param name="activeMeltingRegionStart">The active melting region start.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>True if <c>activeMeltingRegionStart</c> and all data are valid.</returns>
        bool ValidateActiveMeltingRegionStart(double activeMeltingRegionStart, HrmSettings settings, IEnumerable<HrmDataSource> dataSources);

        /// <summary>
        /// Gets the closest valid value for active melting region start regarding the current settings and data.
        /// </summary>
        /// <param name="activeMeltingRegionStart">The active melting region start.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>Closest valid value. Returns <c>null</c> if no valid value can be found.</returns>
        double? GetClosestValidActiveMeltingRegionStart(double activeMeltingRegionStart, HrmSettings settings, IEnumerable<HrmDataSource> dataSources);

        #endregion

        #region Validate Active Melting Region End

        /// <summary>
        /// Validates the active melting region end.
        /// </summary>
        /// <param name="activeMeltingRegionEnd">The active melting region end.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>True if <c>activeMeltingRegionEnd</c> and all data are valid.</returns>
        bool ValidateActiveMeltingRegionEnd(double activeMeltingRegionEnd, HrmSettings settings, IEnumerable<HrmDataSource> dataSources);

        /// <summary>
        /// Gets the closest valid value for active melting region end regarding the current settings and data.
        /// </summary>
        /// <param name="activeMeltingRegionEnd">The active melting region end.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>Closest valid value. Returns <c>null</c> if no valid value can be found.</returns>
        double? GetClosestValidActiveMeltingRegionEnd(double activeMeltingRegionEnd, HrmSettings settings, IEnumerable<HrmDataSource> dataSources);

        #endregion

        #region Validate Post Melting Region End

        /// <summary>
        /// Validates the post melting region end.
        /// </summary>
        /// <param name="postMeltingRegionEnd">The post melting region end.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>True if <c>postMeltingRegionEnd</c> and all data are valid.</returns>
        bool ValidatePostMeltingRegionEnd(double postMeltingRegionEnd, HrmSettings settings, IEnumerable<HrmDataSource> dataSources);

        /// <summary>
        /// Gets the closest valid value for post melting region end regarding the current settings and data.
        /// </summary>
        /// <param name="postMeltingRegionEnd">The post melting region end.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>Closest valid value. Returns <c>null</c> if no valid value can be found.</returns>
        double? GetClosestValidPostMeltingRegionEnd(double postMeltingRegionEnd, HrmSettings settings, IEnumerable<HrmDataSource> dataSources);

        #endregion

        #region Validate Finalize Normalization Paramters

        /// <summary>
        /// Validates the melting region parameters according to the definition in the hrm design document.
        /// </summary>
        /// <param name="preMeltingRegionStart">The pre melting region start.</param>
        /// <param name="activeMeltingRegionStart">The active melting region start.</param>
        /// <param name="activeMeltingRegionEnd">The active melting region end.</param>
        /// <param name="postMeltingRegionEnd">The post melting region end.</param>
        /// <param name="context">The context.</param>
        /// <returns><c>true</c> if the parameters are valid, otherwise <c>false</c>.</returns>
        bool ValidateNormalizationParameters(
            double preMeltingRegionStart,
            double activeMeltingRegionStart,
            double activeMeltingRegionEnd,
            double postMeltingRegionEnd,
            HrmDataModel context);

        #endregion

        #region Validate Manual Shift Value

        /// <summary>
        /// Validates the specified manual shift value.
        /// </summary>
        /// <param name="manualShiftValue">The shift value.</param>
        /// <returns>True if shift value is valid.</returns>
        bool ValidateManualShiftValue(double manualShiftValue);

        /// <summary>
        /// Gets the closest valid value for manual shift value regarding the bounds.
        /// </summary>
        /// <returns>Closest valid value. Returns <c>null</c> if no valid value can be found.</returns>
        double? GetClosestValidManualShiftValue(double manualShiftValue, double minimum, double maximum);

        #endregion

        #region Validate Positive Threshold

        /// <summary>
        /// Validates the positive threshold value.
        /// </summary>
        /// <param name="positiveThresholdValue">The positive threshold value to be validated.</param>
        /// <returns><c>true</c> if the positive threshold is valid, otherwise <c>false</c>.</returns>
        bool ValidatePositiveThreshold(double? positiveThresholdValue);

        /// <summary>
        /// Gets the closest value for positive threshold after validation with minimum / maximum bounds regarding the original value.
        /// </summary>
        /// <param name="positiveThresholdValue">The original value.</param>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        /// <returns>Closest valid value or <c>null</c> if no valid value can be found.</returns>
        double? GetClosestPositiveThresholdValue(double positiveThresholdValue, double minimum, double maximum);

        #endregion
    }
}
