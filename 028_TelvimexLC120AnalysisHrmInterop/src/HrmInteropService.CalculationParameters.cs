namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    /// <summary>
    /// Ids as reported by GetAvailableCalculationParameterList; the numbers must match the native
    /// library.
    /// </summary>
    public enum CalculationParameterEnum
    {
        MinimumNumberOfSamples = 3000,
        MaximumNumberOfSamples = 3001,
        MinimumNumberOfDataPoints = 3002,
        MaximumNumberOfDataPoints = 3003,
        MaximumNumberOfColumns = 3004,
        MaximumNumberOfRows = 3005,
        MaximumSignalThreshold = 3018,
        DefaultGlidingAverageWidth = 3020,
        SanityCheckMinTempInterval = 3047
    }
}
