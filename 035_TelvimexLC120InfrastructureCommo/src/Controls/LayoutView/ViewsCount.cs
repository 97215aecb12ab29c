namespace Telvimex.LC120.Infrastructure.Common.Controls.LayoutView
{
    /// <summary>
    /// Views count.
    /// </summary>
    public enum ViewsCount
    {
        /// <summary>
        /// No views.
        /// </summary>
        None = 0,

        /// <summary>
        /// One view.
        /// </summary>
        OneView = 1,

        /// <summary>
        /// Two views.
        /// </summary>
        TwoViews = 2,

        /// <summary>
        /// Three views.
        /// </summary>
        ThreeViews = 3,

        /// <summary>
        /// Four views.
        /// </summary>
        FourViews = 4
    }
}
