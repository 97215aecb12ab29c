namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    /// <summary>
    /// Ids as reported by GetAvailableCalculationParameterList; the numbers must match the native
    /// library.
    /// </summary>
    public enum CalculationParameterEnum
    {
        MinSampleCount = 3000,
        MaxSampleCount = 3001,
        MinDataPointCount = 3002,
        MaxDataPointCount = 3003,
        NumberOfColumnsMax = 3004,
        NumberOfRowsMax = 3005,

        /// <summary>
        /// The manual shift (in percent) is handed to the library as its signal threshold, so its
        /// maximum is the library's maximum signal threshold.
        /// </summary>
        HrmManualShiftMaximum = 3018,

        HrmGlidingAverageWidth = 3020,

        /// <summary>
        /// Read for the gliding average argument of the derivative calculation, so it is the
        /// library's gliding average width.
        /// </summary>
        SignalShiftCalculationMode = HrmGlidingAverageWidth,

        /// <summary>
        /// Minimum width of a melting region, the interval the library's temperature range check
        /// keeps between T1..T4.
        /// </summary>
        HrmMinMeltingRegion = 3047
    }
}
