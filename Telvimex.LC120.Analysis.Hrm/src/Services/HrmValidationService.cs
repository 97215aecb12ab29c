namespace Telvimex.LC120.Analysis.Hrm.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Core;
    using Constants;
    using DataModel;
    using Interop;

    /// <summary>
    /// Validation service for HRM.
    /// </summary>
    public class HrmValidationService : IHrmValidationService
    {
        /// <summary>
        /// Minimum count of points that must be within temperature range defined by both validation regions.
        /// </summary>
        private const int MinimumPointsInRegionCount = 3;

        /// <summary>
        /// Maximum decimal digits count of the HRM temperature regions.
        /// </summary>
        private const int TemperatureRegionDecimalDigitsCount = 3;

        /// <summary>
        /// Maximum decimal digits count of the manual shift value.
        /// </summary>
        private const int ManualShiftDecimalDigitsCount = 2;

        /// <summary>
        /// Maximum decimal digits count of the positive threshold value.
        /// </summary>
        private const int PositiveThresholdDecimalDigitsCount = 2;

        /// <summary>
        /// Minimum allowed value for manual shift.
        /// </summary>
        private const double MinimumManualShift = 0;

        /// <summary>
        /// Minimum allowed value for positive threshold.
        /// </summary>
        private const double MinimumPositiveThreshold = 0;

        /// <summary>
        /// Maximum allowed value for positive threshold.
        /// </summary>
        private const double MaximumPositiveThreshold = 100;

        /// <summary>
        /// HRM calculator instance.
        /// </summary>
        private IHrmCalculator hrmCalculator;

        /// <summary>
        /// Initializes a new instance of the <see cref="HrmValidationService"/> class.
        /// </summary>
        /// <param name="hrmCalculator">The HRM calculator.</param>
        [Microsoft.Practices.ObjectBuilder.InjectionConstructor]
        public HrmValidationService([Microsoft.Practices.CompositeUI.ServiceDependency] IHrmCalculator hrmCalculator)
        {
            if (hrmCalculator == null)
            {
                throw new ArgumentNullException("hrmCalculator");
            }

            this.hrmCalculator = hrmCalculator;
        }

        /// <summary>
        /// Validates pre melting region start.
        /// </summary>
        /// <param name="preMeltingRegionStart">The pre melting region start.</param>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>
        /// True if pre melting region start is valid, otherwise false.
        /// </returns>
        public bool ValidatePreMeltingRegionStart(double preMeltingRegionStart, HrmSettings settings, IEnumerable<HrmDataSource> dataSources)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            Tuple<double, double> validInterval = this.GetValidPreMeltingStartBounds(settings, dataSources);

            // The low end is closed and the high end open, so the value must be below the found
            // upper bound but may equal the lower one.
            bool isValid = ValidateBound(preMeltingRegionStart, validInterval, false, true);

            return isValid;
        }

        /// <summary>
        /// Gets closes valid pre melting region start value.
        /// </summary>
        /// <param name="preMeltingRegionStart">The pre melting region start.</param>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>
        /// The closest valid pre melting region start value or null if not available.
        /// </returns>
        public double? GetClosestValidPreMeltingRegionStart(double preMeltingRegionStart, HrmSettings settings, IEnumerable<HrmDataSource> dataSources)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            Tuple<double, double> validInterval = this.GetValidPreMeltingStartBounds(settings, dataSources);

            double? closestValue = GetClosestValidValue(preMeltingRegionStart, validInterval, false, true, TemperatureRegionDecimalDigitsCount);

            return closestValue;
        }

        /// <summary>
        /// Validates active melting region start.
        /// </summary>
        /// <param name="activeMeltingRegionStart">The active melting region start.</param>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>
        /// True if active melting region start is valid, otherwise false.
        /// </returns>
        public bool ValidateActiveMeltingRegionStart(double activeMeltingRegionStart, HrmSettings settings, IEnumerable<HrmDataSource> dataSources)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            Tuple<double, double> validInterval = this.GetValidActiveMeltingStartBounds(settings, dataSources);

            // Open at the low end, so the active start must lie strictly above its lower bound.
            bool isValid = ValidateBound(activeMeltingRegionStart, validInterval, true, false);

            return isValid;
        }

        /// <summary>
        /// Gets closest valid active melting region start value.
        /// </summary>
        /// <param name="activeMeltingRegionStart">The active melting region start.</param>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>
        /// The closest valid active melting region start value or null if not available.
        /// </returns>
        public double? GetClosestValidActiveMeltingRegionStart(double activeMeltingRegionStart, HrmSettings settings, IEnumerable<HrmDataSource> dataSources)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            Tuple<double, double> validInterval = this.GetValidActiveMeltingStartBounds(settings, dataSources);

            double? closestValue = GetClosestValidValue(activeMeltingRegionStart, validInterval, true, false, TemperatureRegionDecimalDigitsCount);

            return closestValue;
        }

        /// <summary>
        /// Validates active melting region end.
        /// </summary>
        /// <param name="activeMeltingRegionEnd">The active melting region end.</param>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>
        /// True if active melting region end is valid, otherwise false.
        /// </returns>
        public bool ValidateActiveMeltingRegionEnd(double activeMeltingRegionEnd, HrmSettings settings, IEnumerable<HrmDataSource> dataSources)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            Tuple<double, double> validInterval = this.GetValidActiveMeltingEndBounds(settings, dataSources);

            bool isValid = ValidateBound(activeMeltingRegionEnd, validInterval, false, true);

            return isValid;
        }

        /// <summary>
        /// Gets closest valid active melting region end value.
        /// </summary>
        /// <param name="activeMeltingRegionEnd">The active melting region end.</param>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>
        /// The closest valid active melting region end value or null if not available.
        /// </returns>
        public double? GetClosestValidActiveMeltingRegionEnd(double activeMeltingRegionEnd, HrmSettings settings, IEnumerable<HrmDataSource> dataSources)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            Tuple<double, double> validInterval = this.GetValidActiveMeltingEndBounds(settings, dataSources);

            double? closestValue = GetClosestValidValue(activeMeltingRegionEnd, validInterval, false, true, TemperatureRegionDecimalDigitsCount);

            return closestValue;
        }

        /// <summary>
        /// Validates post melting region end.
        /// </summary>
        /// <param name="postMeltingRegionEnd">The post melting region end.</param>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>
        /// True if post melting region end is valid, otherwise false.
        /// </returns>
        public bool ValidatePostMeltingRegionEnd(double postMeltingRegionEnd, HrmSettings settings, IEnumerable<HrmDataSource> dataSources)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            Tuple<double, double> validInterval = this.GetValidPostMeltingEndBounds(settings, dataSources);

            bool isValid = ValidateBound(postMeltingRegionEnd, validInterval, true, false);

            return isValid;
        }

        /// <summary>
        /// Gets closest valid post melting region end value.
        /// </summary>
        /// <param name="postMeltingRegionEnd">The post melting region end.</param>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>
        /// The closest valid post melting region end value or null if not available.
        /// </returns>
        public double? GetClosestValidPostMeltingRegionEnd(double postMeltingRegionEnd, HrmSettings settings, IEnumerable<HrmDataSource> dataSources)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            Tuple<double, double> validInterval = this.GetValidPostMeltingEndBounds(settings, dataSources);

            double? closestValue = GetClosestValidValue(postMeltingRegionEnd, validInterval, true, false, TemperatureRegionDecimalDigitsCount);

            return closestValue;
        }

        /// <summary>
        /// Validates normalization parameters.
        /// </summary>
        /// <param name="preMeltingRegionStart">The pre melting region start.</param>
        /// <param name="activeMeltingRegionStart">The active melting region start.</param>
        /// <param name="activeMeltingRegionEnd">The active melting region end.</param>
        /// <param name="postMeltingRegionEnd">The post melting region end.</param>
        /// <param name="context">The HRM data model context.</param>
        /// <returns>True if normalization parameters are valid, otherwise false.</returns>
        public bool ValidateNormalizationParameters(double preMeltingRegionStart, double activeMeltingRegionStart, double activeMeltingRegionEnd, 
                                                    double postMeltingRegionEnd, HrmDataModel context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (context.DataSource == null)
            {
                throw new ArgumentException("Data source collection has to be set.", "context");
            }

            bool isValid = true;

            // Checks run in region order and stop at the first failure; each check reads its
            // neighbouring bounds from context.Settings, not from the other arguments passed here.
            if (ValidatePreMeltingRegionStart(preMeltingRegionStart, context.Settings, context.DataSource))
            {
                if (ValidateActiveMeltingRegionStart(activeMeltingRegionStart, context.Settings, context.DataSource))
                {
                    if (ValidateActiveMeltingRegionEnd(activeMeltingRegionEnd, context.Settings, context.DataSource))
                    {
                        if (!ValidatePostMeltingRegionEnd(postMeltingRegionEnd, context.Settings, context.DataSource))
                        {
                            isValid = false;
                        }
                    }
                    else
                    {
                        isValid = false;
                    }
                }
                else
                {
                    isValid = false;
                }
            }
            else
            {
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Validates the manual shift value.
        /// </summary>
        /// <param name="manualShiftValue">The manual shift value.</param>
        /// <returns>True if manual shift value is valid, otherwise false.</returns>
        public bool ValidateManualShiftValue(double manualShiftValue)
        {
            bool isValid = true;
            // Zero is rejected, so a valid shift is strictly positive and at most the calculator's
            // HrmManualShiftMaximum.
            if (manualShiftValue <= MinimumManualShift)
            {
                isValid = false;
            }
            else
            {
                double maximum = hrmCalculator.CalculationParameters[CalculationParameterEnum.HrmManualShiftMaximum];
                if (manualShiftValue > maximum)
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Gets closest valid manual shift value.
        /// </summary>
        /// <param name="manualShiftValue">The manual shift value.</param>
        /// <param name="minimum">The required minimum value.</param>
        /// <param name="maximum">The required maximum value.</param>
        /// <returns>
        /// The closest valid manual shift value or null if not available.
        /// </returns>
        public double? GetClosestValidManualShiftValue(double manualShiftValue, double minimum, double maximum)
        {
            double analyticParametersMaximum = hrmCalculator.CalculationParameters[CalculationParameterEnum.HrmManualShiftMaximum];

            // The caller's range is narrowed to the tighter of its own bounds and the fixed
            // limits, 0 and HrmManualShiftMaximum; the open low end keeps the suggestion above the
            // minimum.
            double? closestValue = 
                GetClosestValidValue(manualShiftValue, 
                    new Tuple<double, double>(minimum > MinimumManualShift ? minimum : MinimumManualShift, maximum < analyticParametersMaximum ? maximum : analyticParametersMaximum), true, false, 
                    ManualShiftDecimalDigitsCount);

            return closestValue;
        }

        /// <summary>
        /// Validates the positive threshold value.
        /// </summary>
        /// <param name="positiveThresholdValue">The positive threshold value.</param>
        /// <returns>True if positive threshold value is valid, otherwise false.</returns>
        public bool ValidatePositiveThreshold(double? positiveThresholdValue)
        {
            bool isValid = true;

            // A null threshold counts as valid; otherwise 0 and 100 are both allowed.
            if (positiveThresholdValue != null && (positiveThresholdValue < MinimumPositiveThreshold || positiveThresholdValue > MaximumPositiveThreshold))
            {
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Gets closest positive threshold value.
        /// </summary>
        /// <param name="positiveThresholdValue">The positive threshold value.</param>
        /// <param name="minimum">The minimum required value.</param>
        /// <param name="maximum">The maximum required value.</param>
        /// <returns>
        /// The closest positive threshold value or null if not available.
        /// </returns>
        public double? GetClosestPositiveThresholdValue(double positiveThresholdValue, double minimum, double maximum)
        {             
            // Both ends closed, so the suggestion may equal the clamped minimum or maximum.
            double? closestValue = 
                GetClosestValidValue(positiveThresholdValue, 
                    new Tuple<double, double>(minimum > MinimumPositiveThreshold ? minimum : MinimumPositiveThreshold, maximum < MaximumPositiveThreshold ? maximum : MaximumPositiveThreshold), false, false, 
                    PositiveThresholdDecimalDigitsCount);

            return closestValue;
        }

        /// <summary>
        /// Gets the data source that can be used for normalization parameters validation.
        /// </summary>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>The data source that can be used for normalization parameters validation.</returns>
        private HrmDataSource GetDataSourceForValidation(IEnumerable<HrmDataSource> dataSources)
        {
            // Picks the first data source that is not removed and has smoothed melting points; all
            // bounds are taken from this one curve only.
            HrmDataSource result = dataSources.FirstOrDefault(d => !d.Removed && d.SmoothMeltingSeriesPoints != null && d.SmoothMeltingSeriesPoints.Any());

            return result;
        }

        /// <summary>
        /// Gets the valid pre melting start bounds.
        /// </summary>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>The valid pre melting start bounds.</returns>
        private Tuple<double, double> GetValidPreMeltingStartBounds(HrmSettings settings, IEnumerable<HrmDataSource> dataSources)
        {
            double end = settings.ActiveMeltingRegionStart;
            Tuple<double, double> result;
            var dataSource = this.GetDataSourceForValidation(dataSources);
            if (dataSource == null)
            {
                // Without usable data only the active region start caps the value; there is no
                // lower limit.
                result = new Tuple<double, double>(double.NegativeInfinity, end);
            }
            else
            { 
                // The lower bound starts one minimum melting region width above the first smoothed
                // point, so the pre melting region always keeps at least that width of data.
                double start = dataSource.SmoothMeltingSeriesPoints.First().X + hrmCalculator.CalculationParameters[CalculationParameterEnum.HrmMinMeltingRegion];

                var points = dataSource.SmoothMeltingSeriesPoints.Where(d => d.X > start && d.X < end).ToArray();
                if (points.Length >= MinimumPointsInRegionCount)
                {
                    // The upper bound is the third point from the end inside the range, which
                    // leaves at least three points between the region start and the active region
                    // start.
                    result = new Tuple<double, double>(start, points[points.Length - MinimumPointsInRegionCount].X);
                }
                else
                {
                    // A null interval makes ValidateBound return false and GetClosestValidValue
                    // return null, so too few points rejects every value.
                    result = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the valid active melting start bounds.
        /// </summary>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>The valid active melting start bounds.</returns>
        private Tuple<double, double> GetValidActiveMeltingStartBounds(HrmSettings settings, IEnumerable<HrmDataSource> dataSources)
        {
            double start = settings.PreMeltingRegionStart;
            // The end lies one minimum melting region width below the active region end, so the
            // active region never gets narrower than that.
            double end = settings.ActiveMeltingRegionEnd - hrmCalculator.CalculationParameters[CalculationParameterEnum.HrmMinMeltingRegion];
            Tuple<double, double> result;
            var dataSource = this.GetDataSourceForValidation(dataSources);
            if (dataSource == null)
            {
                result = new Tuple<double, double>(start, end);
            }
            else
            {
                var points = dataSource.SmoothMeltingSeriesPoints.Where(d => d.X > start && d.X < end).ToArray();
                if (points.Length >= MinimumPointsInRegionCount)
                {
                    // The lower bound is the third point inside the range, which leaves at least
                    // three points in the pre melting region before the active start.
                    result = new Tuple<double, double>(points[MinimumPointsInRegionCount - 1].X, end);
                }
                else
                {
                    result = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the valid active melting end bounds.
        /// </summary>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>The valid active melting end bounds.</returns>
        private Tuple<double, double> GetValidActiveMeltingEndBounds(HrmSettings settings, IEnumerable<HrmDataSource> dataSources)
        {
            double start = settings.ActiveMeltingRegionStart + hrmCalculator.CalculationParameters[CalculationParameterEnum.HrmMinMeltingRegion];
            double end = settings.PostMeltingRegionEnd;
            Tuple<double, double> result;
            var dataSource = this.GetDataSourceForValidation(dataSources);
            if (dataSource == null)
            {
                result = new Tuple<double, double>(start, end);
            }
            else
            {
                var points = dataSource.SmoothMeltingSeriesPoints.Where(d => d.X > start && d.X < end).ToArray();
                if (points.Length >= MinimumPointsInRegionCount)
                {
                    // The upper bound is the third point from the end inside the range, so at
                    // least three points stay between the active end and the post melting end.
                    result = new Tuple<double, double>(start, points[points.Length - MinimumPointsInRegionCount].X);
                }
                else
                {
                    result = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the valid post melting end bounds.
        /// </summary>
        /// <param name="settings">The HRM settings.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <returns>The valid post melting end bounds.</returns>
        private Tuple<double, double> GetValidPostMeltingEndBounds(HrmSettings settings, IEnumerable<HrmDataSource> dataSources)
        {
            double start = settings.ActiveMeltingRegionEnd;
            double end;
            var dataSource = this.GetDataSourceForValidation(dataSources);
            Tuple<double, double> result;
            if (dataSource == null)
            {
                // Without usable data the post melting end has no upper limit.
                result = new Tuple<double, double>(start, double.PositiveInfinity);
            }
            else
            {                 
                // The end lies one minimum melting region width below the last smoothed point,
                // mirroring the start rule of the pre melting region.
                end = dataSource.SmoothMeltingSeriesPoints.Last().X - hrmCalculator.CalculationParameters[CalculationParameterEnum.HrmMinMeltingRegion];

                var points = dataSource.SmoothMeltingSeriesPoints.Where(d => d.X > start && d.X < end).ToArray();
                if (points.Length >= MinimumPointsInRegionCount)
                {
                    // The lower bound is the third point after the active end, so the active
                    // region keeps at least three points near its end.
                    result = new Tuple<double, double>(points[MinimumPointsInRegionCount - 1].X, end);
                }
                else
                {
                    result = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Validates the specified bound.
        /// </summary>
        /// <param name="boundValue">The value of the bound to validate.</param>
        /// <param name="interval">The valid interval.</param>
        /// <param name="lowOpen">if set to <c>true</c> low bound of the range is open.</param>
        /// <param name="highOpen">if set to <c>true</c> high bound of the range is open.</param>
        /// <returns>True if bound value is valid, otherwise false.</returns>
        private bool ValidateBound(double boundValue, Tuple<double, double> interval, bool lowOpen, bool highOpen)
        {
            bool result;
            // A null interval means no valid value exists and always fails.
            if (interval == null || IsLess(boundValue, interval.Item1, lowOpen) || IsMore(boundValue, interval.Item2, highOpen))
            {
                result = false;
            }
            else
            { 
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Gets closest valid value from a specified interval.
        /// </summary>
        /// <param name="boundValue">The bound value.</param>
        /// <param name="interval">The interval.</param>
        /// <param name="lowOpen">if set to <c>true</c> low bound of the range is open.</param>
        /// <param name="highOpen">if set to <c>true</c> high bound of the range is open.</param>
        /// <param name="decimalDigits">The decimal digits.</param>
        /// <returns>The closest valid value from specified interval.</returns>
        private double? GetClosestValidValue(double boundValue, Tuple<double, double> interval, bool lowOpen, bool highOpen, int decimalDigits)
        {
            if (interval == null)
            {
                return null;
            }

            // The value is rounded first, so a value inside the interval comes back rounded to the
            // allowed digits.
            boundValue = Math.Round(boundValue, decimalDigits);

            double? result;

            double epsilon = Math.Pow(10, -decimalDigits);

            if (IsLess(boundValue, interval.Item1, lowOpen))
            {
                // Rounding up keeps the suggestion inside the interval; with an open low end one
                // step is added, e.g. a bound of 61.2341 with 3 digits gives 61.235, then 61.236.
                double closestBoundValue = RoundUp(interval.Item1, decimalDigits);
                if (lowOpen)
                {
                    closestBoundValue += epsilon;
                }

                if (IsMore(closestBoundValue, interval.Item2, highOpen))
                {
                    // Null when stepping off an open bound pushes the suggestion past the other
                    // end, e.g. when the interval is narrower than one step.
                    result = null;
                }
                else
                {
                    result = closestBoundValue;
                }
            }
            else if (IsMore(boundValue, interval.Item2, highOpen))
            {
                // Rounding down keeps the suggestion inside; with an open high end one step is
                // taken off, e.g. 72.5009 with 3 digits gives 72.500, then 72.499.
                double closestBoundValue = RoundDown(interval.Item2, decimalDigits);
                if (highOpen)
                {
                    closestBoundValue -= epsilon;
                }

                if (IsLess(closestBoundValue, interval.Item1, lowOpen))
                {
                    result = null;
                }
                else
                {
                    result = closestBoundValue;
                }
            }
            else
            {
                result = boundValue;
            }

            return result;
        }

        /// <summary>
        /// Determines whether first specified value is less than second (optionally allows values to be equal). 
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="referenceValue">The reference value.</param>
        /// <param name="allowEqual">true to allow values to be equal; otherwise, false.</param>
        /// <returns><c>true</c> if first value is less than second (optionally allows values to be equal); otherwise, <c>false</c>.</returns>
        private bool IsLess(double value, double referenceValue, bool allowEqual)
        {
            bool result;
            if (allowEqual)
            {
                result = value <= referenceValue;
            }
            else
            {
                result = value < referenceValue;
            }

            return result;
        }

        /// <summary>
        /// Determines whether first specified value is more than second (optionally allows values to be equal). 
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="referenceValue">The reference value.</param>
        /// <param name="allowEqual">true to allow values to be equal; otherwise, false.</param>
        /// <returns><c>true</c> if first value is more than second (optionally allows values to be equal); otherwise, <c>false</c>.</returns>
        private bool IsMore(double value, double referenceValue, bool allowEqual)
        {
            bool result;
            if (allowEqual)
            {
                result = value >= referenceValue;
            }
            else
            {
                result = value > referenceValue;
            }

            return result;
        }

        /// <summary>
        /// Rounds value up with specified number of decimal digits count (e.g. 12.45 -> 13 if decimalDigitsCount == 0, 12.5 if decimalDigitsCount == 1). 
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="decimalDigitsCount">The decimal digits count.</param>
        /// <returns>Rounded value.</returns>
        private static double RoundUp(double value, int decimalDigitsCount)
        {
            double multiplier = Math.Pow(10, decimalDigitsCount);
            double result = Math.Ceiling(value * multiplier);
            return result / multiplier;
        }

        /// <summary>
        /// Rounds value down with specified number of decimal digits count (e.g. 12.45 -> 12 if decimalDigitsCount == 0, 12.4 if decimalDigitsCount == 1). 
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="decimalDigitsCount">The decimal digits count.</param>
        /// <returns>Rounded value.</returns>
        private static double RoundDown(double value, int decimalDigitsCount)
        {
            double multiplier = Math.Pow(10, decimalDigitsCount);
            double result = Math.Floor(value * multiplier);
            return result / multiplier;
        }
    }
}
