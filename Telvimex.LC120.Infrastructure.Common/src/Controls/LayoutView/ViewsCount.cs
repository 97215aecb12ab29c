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
        FourViews = 4,

        // The same counts under the other names the views use.
        One = OneView,
        Two = TwoViews,
        Three = ThreeViews,
        Four = FourViews,
        oneView = OneView,
        twoViews = TwoViews,
        threeViews = ThreeViews,
        fourViews = FourViews,
        Show1 = OneView,
        Show2 = TwoViews,
        Show3 = ThreeViews,
        Show4 = FourViews
    }
}
