namespace Telvimex.DP.CalcPack.Common.PlateLayout
{
    /// <summary>
    /// The helper to created the postion string
    /// </summary>
    public enum OrderingStyle
    {
        /// <summary>
        /// Only Row and Column can be converted to and from numbers.
        /// </summary>
        Row,
        Column,
        Selection,
        SingleCurve,
        SingleWell
    }
}
