namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models
{
    /// <summary>
    /// Parameterless callback; any result is passed back through shared state, not a return value.
    /// </summary>
    public delegate void CtCalculationMethod();
    /// <summary>
    /// Criterion how to select the closest neighbour.
    /// </summary>
    public enum NeighbourSelectionCriterion
    {
        /// <summary>
        /// Closest positive point.
        /// </summary>
        Positive,
        /// <summary>
        /// Closest valid point.
        /// </summary>
        Valid,
        /// <summary>
        /// Closest point which increments in a positive direction.
        /// </summary>
        Growth,
    }
}
