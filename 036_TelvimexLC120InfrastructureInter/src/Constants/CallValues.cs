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
        // Other names the callers use for the same call carry the same description, so they
        // display alike; ToList lists each value once.
        [Description("Positive")]
        True = Positive,
        [Description("Negative")]
        Negative = 1,
        [Description("Negative")]
        False = Negative,
        [Description("Invalid")]
        Invalid = 2,
        /// <summary>
        /// Saved under the schema name Invalid, and loaded back as Invalid.
        /// </summary>
        [Description("Invalid")]
        UndefinedBySetting = Invalid,
        [Description("Invalid")]
        Insufficient_Sample_Quality = Invalid,
        /// <summary>
        /// Read by the RelQuant statistical row for targets whose data sources have no valid call.
        /// </summary>
        [Description("Invalid")]
        Valid = Invalid,
        /// <summary>
        /// GetDescription shows this value as "N/A", not by its member name.
        /// </summary>
        [Description("N/A")]
        NotAvailable = 3,
        /// <summary>
        /// The call a data source starts with before anything is calculated.
        /// </summary>
        [Description("N/A")]
        NotRelevant = NotAvailable,
        [Description("N/A")]
        NRC = NotAvailable
    }
}
