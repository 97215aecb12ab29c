using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    public enum FailureStates
    {
        [Description("None")]
        None = 0,
        // Other names the callers use for the same states carry the same description.
        [Description("None")]
        NoFailure = None,
        [Description("Failure")]
        Failure = 1,
        [Description("Failure")]
        Failed = Failure,
        [Description("Failure")]
        Faulty = Failure,
        /// <summary>
        /// Shares the "N/A" text with CallValues.NotAvailable, though the numbers differ: 2 versus
        /// 3.
        /// </summary>
        [Description("N/A")]
        NotAvailable = 2,
        /// <summary>
        /// Data sources removed by settings or excluded have no failure state.
        /// </summary>
        [Description("N/A")]
        Removed = NotAvailable,
        [Description("N/A")]
        Excluded = NotAvailable
    }
}
