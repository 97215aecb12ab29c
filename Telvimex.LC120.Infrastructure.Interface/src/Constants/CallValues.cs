/*
 * Lists the call outcomes; GetDescription returns each member's Description text, so NotAvailable
 * shows as "N/A".
 */
using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Enumeration values for "Call"-values constants.
    /// </summary>
    public enum CallValues
    {
        [Description("Positive")]
        Positive = 0,
        [Description("Negative")]
        Negative = 1,
        [Description("Invalid")]
        Invalid = 2,
        [Description("N/A")]
        NotAvailable = 3
    }
}
