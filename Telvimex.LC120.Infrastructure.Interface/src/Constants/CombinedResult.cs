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
        [Description("Negative")]
        Negative = 1,
        [Description("Invalid")]
        Invalid = 2,
        /// <summary>
        /// Inconsistent has no counterpart in CallValues, whose fourth value is NotAvailable.
        /// </summary>
        [Description("Inconsistent")]
        Inconsistent = 3
    }
}
