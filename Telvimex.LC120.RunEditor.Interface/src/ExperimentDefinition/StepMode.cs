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
        /// The name the run editor uses for a standard step.
        /// </summary>
        Normal = Standard,

        /// <summary>
        /// Indicates a gradient step.
        /// </summary>
        Gradient = 1,
        /// <summary>
        /// A gradient across the plate's columns, i.e. a gradient step.
        /// </summary>
        PlateGradient = Gradient,

        /// <summary>
        /// Indiciate a Touchdown step.
        /// </summary>
        TouchDown = 2,
        Touchdown = TouchDown,
        /// <summary>
        /// The name the timing calculation uses for a touchdown step: its temperature moves from
        /// cycle to cycle towards the landing temperature.
        /// </summary>
        TemperatureGradient = TouchDown
    }
}
