namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// Order of dimension.
    /// </summary>
    public enum DimensionOrder
    {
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
        Third = 2
    }
}
