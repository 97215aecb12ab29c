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
        Fourth,

        // The same positions under the names the view factories use: the first is upper left,
        // the second upper right, the third lower left and the fourth lower right. Left and
        // Right are used beside RightTop and RightBottom, so they name the two remaining ones.
        UpperLeft = First,
        TopLeft = First,
        LeftTop = First,
        Left = First,
        UpperRight = Second,
        TopRight = Second,
        RightTop = Second,
        LowerLeft = Third,
        BottomLeft = Third,
        LeftBottom = Third,
        Right = Third,
        LowerRight = Fourth,
        BottomRight = Fourth,
        RightBottom = Fourth
    }
}
