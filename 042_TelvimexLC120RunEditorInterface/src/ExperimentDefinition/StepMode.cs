namespace Telvimex.LC120.RunEditor.Interface.ExperimentDefinition
{
    /// <summary>
    /// Defines the Step modes.
    /// </summary>
    public enum StepMode : int
    {
        /// <summary>
        /// Indicates a standard temperature step.
        /// </summary>
        Standard = 0,

        /// <summary>
        /// Indicates a gradient step.
        /// </summary>
        Gradient = 1,

        /// <summary>
        /// Indiciate a Touchdown step.
        /// </summary>
        TouchDown = 2
    }
}
