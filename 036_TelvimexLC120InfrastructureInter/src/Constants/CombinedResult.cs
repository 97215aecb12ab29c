using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Enumeration values for combined result values constants.
    /// </summary>
    public enum CombinedResult
    {
        [Description("Positive")]
        Positive = 0,
        // Other names the callers use for the same result carry the same description: the
        // QualDetection calculation sets the Interpretation* names, the heat map legend lists the
        // four results by the genotype-style names.
        [Description("Positive")]
        InterpretationPositive = Positive,
        [Description("Positive")]
        DoubleGeneGenotype = Positive,
        [Description("Negative")]
        Negative = 1,
        [Description("Negative")]
        InterpretationNegative = Negative,
        [Description("Negative")]
        SingleGeneGenotype = Negative,
        [Description("Invalid")]
        Invalid = 2,
        /// <summary>
        /// Target and internal control both negative.
        /// </summary>
        [Description("Invalid")]
        InValid = Invalid,
        [Description("Invalid")]
        DoubleNegative = Invalid,
        /// <summary>
        /// Inconsistent has no counterpart in CallValues, whose fourth value is NotAvailable.
        /// </summary>
        [Description("Inconsistent")]
        Inconsistent = 3,
        [Description("Inconsistent")]
        MultipleOccurancesFormat = Inconsistent
    }
}
