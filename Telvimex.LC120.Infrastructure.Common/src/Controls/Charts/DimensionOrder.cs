namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// Order of dimension.
    /// </summary>
    public enum DimensionOrder
    {
        /// <summary>
        /// No place given (a dimension missing from an order list, whose IndexOf is -1).
        /// </summary>
        NotSet = -1,

        /// <summary>
        /// First dimension.
        /// </summary>
        First = 0,

        /// <summary>
        /// Second dimension.
        /// </summary>
        Second = 1,

        /// <summary>
        /// Third dimension.
        /// </summary>
        Third = 2,

        // The same places under the names the chart data source uses for its dimensions.
        A = First,
        B = Second,
        C = Third
    }
}
