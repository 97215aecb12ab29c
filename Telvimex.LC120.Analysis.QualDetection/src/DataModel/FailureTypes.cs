using System;

namespace Telvimex.LC120.Analysis.QualDetection.DataModel
{
    /// <summary>
    /// Bit by bit representation of detected failures.
    /// </summary>
    [Flags]
    public enum FailureTypes
    {
        /// <summary>
        /// No failures.
        /// </summary>
        None = 0,

        /// <summary>
        /// Positive sample is negative.
        /// </summary>
        PosIsNegative = 1,

        /// <summary>
        /// Negative sample is positive.
        /// </summary>
        NegIsPositive = 2,

        /// <summary>
        /// No template control is positive.
        /// </summary>
        NRCIsPositive = 4,

        /// <summary>
        /// Positive sample last cycle is greater than the maximum Cq for positives.
        /// </summary>
        MaxCqForPositive = 8,

        /// <summary>
        /// Negative sample last cycle is lower than the minimum Cq for negatives.
        /// </summary>
        MinCqForNegative = 16,

        /// <summary>
        /// No template control sample last cycle is lower than the minimum Cq for no template controls.
        /// </summary>
        MinCqForNRC = 32,

        /// <summary>
        /// The result calls for all sample target genes in a combined replicate group are inconsistent with each other.
        /// the combinedResult is therefore undefined.
        /// </summary>
        InconsistentCombinedCall = 64,

        /// <summary>
        /// Standard sample is negative.
        /// </summary>
        StandardIsNegative = 128,

        /// <summary>
        /// Replicate Group Qualitative Call inconsistent.
        /// </summary>
        InconsistentReplicateGroupCallViolation = 256,
    }
}
