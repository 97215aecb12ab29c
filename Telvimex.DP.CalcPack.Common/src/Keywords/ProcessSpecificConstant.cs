/*
 * Holds fixed strings for curve kinds plus two groups of algorithm names, melt and coagulation,
 * exposed as string sequences.
 */
namespace Telvimex.DP.CalcPack.Common.Keywords
{
    using System.Collections.Generic;

    /// <summary>
    /// Constant class with process specific constant
    /// </summary>
    public static class ProcessSpecificConstant
    {
        public const string TimeSeries = "TimeSeries";
        /// <summary>
        /// Constant names and values differ here, so compare against the values "Quantification"
        /// and "ColorCompensation", not the names.
        /// </summary>
        public const string QuantificationCurves = "Quantification";
        public const string MeltingCurves = "MeltingCurves";
        public const string ColorCompensationCurves = "ColorCompensation";

        /// <summary>
        /// Enumerates the melt algorithms.
        /// </summary>
        public static IEnumerable<string> MeltAlgorithms
        {
            get
            {
                // A new array is built on each read, so a caller that casts the result back to an
                // array and changes it leaves later reads unaffected.
                return new[]
                    {
                        "Melt", 
                        "KRAS", 
                    };
            }
        }

        /// <summary>
        /// Enumerates the coagulation algorithms.
        /// </summary>
        public static IEnumerable<string> CoagAlgorithms
        {
            get
            {
                // Seven names, built afresh on each read like MeltAlgorithms.
                return new[]
                    {
                        "Coagulation",
                        "HILCheck",
                        "HILTest",
                        "HILAlpha",
                        "HILBeta",
                        "CoagResultMapper",
                        "AxisTransformer",
                    };
            }
        }
    }
}
