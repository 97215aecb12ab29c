using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Enumeration values for run event category constants.
    /// </summary>
    public enum RunEventCategory
    {
        /// <summary>
        /// Zero here is a real category, not a None member.
        /// </summary>
        [Description("TransferError")]
        TransferError = 0,
        [Description("Saturation")]
        Saturation = 1,
    }
}
