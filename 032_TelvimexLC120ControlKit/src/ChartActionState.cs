namespace Telvimex.LC120.ControlKit
{
	/// <summary>
	/// The possible states of currect chart actions
	/// </summary>
    public enum ChartActionState
    {
        /// <summary>
        /// NoAction is first and so is the default value.
        /// </summary>
        NoAction,
        PointSelection,
        RangeSelection,
        AreaSelection,
        Zoom,
        LineGroupAssignment
    }
}
