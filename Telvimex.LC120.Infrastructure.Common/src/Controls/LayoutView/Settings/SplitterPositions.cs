namespace Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings
{
    /// <summary>
    /// Positions of the three layout splitters, each as a ratio of the space it divides.
    /// </summary>
    public class SplitterPositions
    {
        /// <summary>
        /// Gets or sets the position of the splitter between the upper and the lower views.
        /// </summary>
        public float MainSplitPositionRatio { get; set; }

        /// <summary>
        /// Gets or sets the position of the splitter between the two upper views.
        /// </summary>
        public float TopSplitPositionRatio { get; set; }

        /// <summary>
        /// Gets or sets the position of the splitter between the two lower views.
        /// </summary>
        public float BottomSplitPositionRatio { get; set; }

        /// <summary>
        /// Determines whether the positions differ from the <paramref name="original"/> ones.
        /// </summary>
        /// <param name="original">The original positions.</param>
        /// <returns><c>true</c> if any position differs or there is no original.</returns>
        public bool HasChanged(SplitterPositions original)
        {
            return original == null
                || original.MainSplitPositionRatio != MainSplitPositionRatio
                || original.TopSplitPositionRatio != TopSplitPositionRatio
                || original.BottomSplitPositionRatio != BottomSplitPositionRatio;
        }
    }
}
