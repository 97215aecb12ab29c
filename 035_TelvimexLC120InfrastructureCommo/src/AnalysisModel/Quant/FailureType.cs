using System;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant
{
    /// <summary>
    /// Quant failure types.
    /// </summary>
    [Flags]
    public enum FailureType
    {
        /// <summary>
        /// No failure.
        /// </summary>
        None = 0,

        /// <summary>
        /// Positive control is negative.
        /// </summary>
        PosIsNegative = 1,

        /// <summary>
        /// Negative control is positive.
        /// </summary>
        NegIsPositive = 2,

        /// <summary>
        /// No reverse transcriptase control is positive.
        /// </summary>
        NRCIsPositive = 4,

        /// <summary>
        /// Standard is negative.
        /// </summary>
        StandardIsNegative = 8,

        /// <summary>
        /// Maximum Cq for positive is violated.
        /// </summary>
        MaxCqForPositive = 16,

        /// <summary>
        /// Minimum Cq for negative is violated.
        /// </summary>
        MinCqForNegative = 32,

        /// <summary>
        /// Minimum Cq for no reverse transcriptase control is violated.
        /// </summary>
        MinCqForNRC = 64,

        /// <summary>
        /// Minimum efficiency for standard curve is violated.
        /// </summary>
        MinEfficiencyForStdCurve = 128,

        /// <summary>
        /// Maximum efficiency for standard curve is violated.
        /// </summary>
        MaxEfficiencyForStdCurve = 256,

        /// <summary>
        /// Maximum error for standard curve is violated.
        /// </summary>
        MaxErrorForStdCurve = 512,

        /// <summary>
        /// Maximum Cq error for replicate group is violated.
        /// </summary>
        MaxCqErrorForReplicateGroup = 1024,

        /// <summary>
        /// Calls inside the replicate group are inconsistent.
        /// </summary>
        InconsistentReplicateGroupCallViolation = 1048576,

        /// <summary>
        /// Reference gene is negative.
        /// </summary>
        NegativeReferenceGene = 2097152,

        /// <summary>
        /// Run calibrator is negative.
        /// </summary>
        NegativeRunCalibrator = 4194304,

        /// <summary>
        /// Study calibrator is negative.
        /// </summary>
        NegativeStudyCalibrator = 8388608,

        /// <summary>
        /// Negative control of reference gene is positive.
        /// </summary>
        PositiveNegativeControlReferenceGene = 16777216,

        /// <summary>
        /// Reference gene is not defined.
        /// </summary>
        ReferenceGeneNotDefined = 33554432
    }
}
