/*
 * Holds one element's data for vertical stacking: its group, the element, its row sizing, its
 * measured size and the gap above it. Size and gap stay writable for later measuring passes.
 */
namespace Telvimex.LabCore.UI.Controls.Controls.Internal
{
    using System.Windows;

    internal class LayoutInformation
    {
        public LayoutInformation(TelvimexViewLayoutGroup group, FrameworkElement element, GridLength verticalSizing, Size desiredSize, double verticalSpacingBefore)
        {
            this.Group = group;
            this.Element = element;
            this.VerticalSizing = verticalSizing;
            this.DesiredSize = desiredSize;
            this.VerticalSpacingBefore = verticalSpacingBefore;
        }

        public TelvimexViewLayoutGroup Group { get; private set; }

        public FrameworkElement Element { get; private set; }

        public GridLength VerticalSizing { get; private set; }

        /// <summary>
        /// MeasureStarSizers overwrites this with the height granted to a star-sized element.
        /// </summary>
        public Size DesiredSize { get; set; }

        public double VerticalSpacingBefore { get; set; }
    }
}
