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
        SingleWell,

        /// <summary>
        /// The names InformationCarrier uses: a "position:filter" pair and the two range styles.
        /// </summary>
        G192 = SingleCurve,
        H12 = Row,
        XYCoordinate = Column
    }
}
