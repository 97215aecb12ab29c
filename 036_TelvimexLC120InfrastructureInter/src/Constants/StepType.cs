using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Enumeration values for step type constants.
    /// </summary>
    public enum StepType
    {
        /// <summary>
        /// Temperature is zero, so it is the default step type.
        /// </summary>
        [Description("Temperature")]
        Temperature = 0,
        [Description("Gradient")]
        Gradient = 1,
        [Description("Loop")]
        Loop = 2
    }
}
