using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Enumeration values for group type constants.
    /// </summary>
    public enum GroupType
    {
        [Description("Homozygote A")]
        HomozygoteA = 0,
        [Description("Heterozygote")]
        Heterozygote = 1,
        [Description("Homozygote B")]
        HomozygoteB = 2,
        [Description("Negative")]
        Negative = 3,
        [Description("Unknown")]
        Unknown = 4,
        /// <summary>
        /// None, not Unknown, is the "N/A" value. HomozygoteA is zero and therefore the default.
        /// </summary>
        [Description("N/A")]
        None = 5
    }
}
