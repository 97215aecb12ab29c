using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Enumeration values for scope of changes.
    /// </summary>
    public enum ScopeOfChanges
    {
        /// <summary>
        /// The only scope defined; being zero, it is also the default value.
        /// </summary>
        [Description("SampleData")]
        SampleData = 0,
        [Description("ThermalProfileChanged")]
        ThermalProfileChanged = 1,
        [Description("Any")]
        Any = 2,
    }
}
