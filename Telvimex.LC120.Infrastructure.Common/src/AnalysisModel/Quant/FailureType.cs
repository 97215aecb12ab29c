using System;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant
{
    /// <summary>
    /// Quant failure types.
    /// </summary>
    [Flags]
    public enum FailureType : long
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
        ReferenceGeneNotDefined = 33554432,

        // The curve failures of the kinetic analysis, under the names the analysis modules store
        // (with them, more than the 32 bits of an int).
        Other = 1L << 26,
        NoAmplification = 1L << 27,
        IgnoredExcluded = 1L << 28,
        IrregularSigmoid = 1L << 29,
        NoSigmoid = 1L << 30,
        MinSlope = 1L << 31,
        HighCq = 1L << 32,
        UndefinedBySettings = 1L << 33,
        Outlier = 1L << 34,
        MinEpf = 1L << 35,
        Msc = 1L << 36,
        CtMinLimit = 1L << 37,
        DuplicateCurve = 1L << 38,
        BaselineFailed = 1L << 39,
        NoCurve = 1L << 40,
        NoFit = 1L << 41,
        MaxCtForBackground = 1L << 42,

        // The curve failures as the Rel Quant analysis stores them.
        IPCInconsistent = 1L << 43,
        BigEPF = 1L << 44,
        LowMBL22TargetInModelLog = 1L << 45,
        MultipleMeltIssues = 1L << 46,
        ModelingFailedPrism = 1L << 47,
        MeltingCurveProblem = 1L << 48,
        CtMax = 1L << 49,
        BasePairZero = 1L << 50,
        NTC = 1L << 51,
        BadSlopePrism = 1L << 52,
        BadLinearRegressionPrism = 1L << 53,
        EPFFailedPrism = 1L << 54,
        IllegalSigmoidModel = 1L << 55,
        BadSigmoid = 1L << 56,
        NegativeSlopePrism = 1L << 57,
        ThresholdProblem = 1L << 58,
        HighMBL22TargetInModelLog = 1L << 59,

        // The names the Rel Quant analysis gives the reference and calibrator failures above.
        NoPositiveRef = NegativeReferenceGene,
        NoReference = ReferenceGeneNotDefined,
        NoPositiveRunCalibrator = NegativeRunCalibrator,
        NoPositiveStudyCalibrator = NegativeStudyCalibrator,
        PositiveRef = PositiveNegativeControlReferenceGene
    }
}
