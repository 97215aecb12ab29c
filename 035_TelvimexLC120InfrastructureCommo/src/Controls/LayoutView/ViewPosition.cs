namespace Telvimex.LC120.Infrastructure.Common.Controls.LayoutView
{
    /// <summary>
    /// The views positions set.
    /// </summary>
    public enum ViewPosition
    {
        /// <summary>
        /// First view.
        /// </summary>
        First,

        /// <summary>
        /// Second view.
        /// </summary>
        Second,

        /// <summary>
        /// Third view.
        /// </summary>
        Third,

        /// <summary>
        /// Fourth view.
        /// </summary>
        Fourth
    }
}
