namespace Telvimex.LC120.ControlKit
{
	/// <summary>
	/// The possible states of currect chart actions
	/// </summary>
    public enum ChartActionState
    {
        /// <summary>
        /// None is first and so is the default value.
        /// </summary>
        None,
        PointSelection,
        RangeSelection,
        AreaSelection,
        Zoom,
        LineGroupAssignment
    }
}
