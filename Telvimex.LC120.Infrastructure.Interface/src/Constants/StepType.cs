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
        // Other names the callers use for the same step types (step types are stored by name).
        [Description("Temperature")]
        Standard = Temperature,
        [Description("Gradient")]
        Gradient = 1,
        [Description("Loop")]
        Loop = 2,
        /// <summary>
        /// The step that jumps back and repeats the program's steps.
        /// </summary>
        [Description("Loop")]
        Goto = Loop,
        [Description("Loop")]
        StepWithLoop = Loop
    }
}
