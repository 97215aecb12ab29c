using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Enumeration values for gene type constants.
    /// </summary>
    public enum GeneType
    {
        [Description("Target")]
        Target = 0,
        /// <summary>
        /// GetDescription returns "Internal Control", with a space.
        /// </summary>
        [Description("Internal Control")]
        InternalControl = 1
    }
}
