using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    public enum FailureStates
    {
        [Description("None")]
        None = 0,
        [Description("Failure")]
        Failure = 1,
        /// <summary>
        /// Shares the "N/A" text with CallValues.NotAvailable, though the numbers differ: 2 versus
        /// 3.
        /// </summary>
        [Description("N/A")]
        NotAvailable = 2
    }
}
