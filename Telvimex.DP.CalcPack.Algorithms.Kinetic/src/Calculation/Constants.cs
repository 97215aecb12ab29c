namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation
{
    /// <summary>
    /// Container for Calculation Constants
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Minimum number of Datapoints required to calculate the ParameterC
        /// (Linear regression over two half-logarithmic straight lines)
        /// </summary>
        public const int MinimumNumberOfPointsForRegression = 15;

        /// <summary>
        /// Theshold value that cancles the y values after SCA to positive infinity
        /// </summary>
        public const double CalculationResolution = 1.0E-6;

        /// <summary>
        /// Bounds for cycle numbers, inclusive at both ends.
        /// </summary>
        public const int LowestValidCycleNumber = 0; // Lowest valid cycle number
        public const int HighestValidCycleNumber = 100; // Highest valid cycle number
    }
}
