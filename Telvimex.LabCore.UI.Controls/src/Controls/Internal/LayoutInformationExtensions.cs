/*
 * Sums heights and finds widths over LayoutInformation entries, and shares the available height
 * among star-sized entries. Both height sums include each entry's spacing before it, but star
 * entries add no height to the fixed sum. MeasureStarSizers works in two passes. First it gives
 * each entry whose MinHeight beats its proportional share exactly that MinHeight. Then it splits
 * the rest by star weight and stores each granted height as the entry's desired height.
 */
namespace Telvimex.LabCore.UI.Controls.Controls.Internal
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    internal static class LayoutInformationExtensions
    {
        public static double GetVerticalHeight(this IEnumerable<LayoutInformation> layoutInformations)
        {
            return layoutInformations.Sum(layoutInformation => layoutInformation.DesiredSize.Height + layoutInformation.VerticalSpacingBefore);
        }

        public static double GetVerticalFixedHeight(this IEnumerable<LayoutInformation> layoutInformations)
        {
            return layoutInformations.Sum(layoutInformation => (layoutInformation.VerticalSizing.IsStar ? 0 : layoutInformation.DesiredSize.Height) + layoutInformation.VerticalSpacingBefore);
        }

        public static double GetMaxWidth(this IList<LayoutInformation> layoutInformations)
        {
            if (!layoutInformations.Any())
            {
                // Max would throw on an empty sequence, so an empty list reports zero width.
                return 0;
            }

            return layoutInformations.Max(layoutInformation => layoutInformation.DesiredSize.Width);
        }

        public static void MeasureStarSizers(this IEnumerable<LayoutInformation> layoutInformations, double availableWidth, double availableHeight)
        {
            var starSizers = layoutInformations.Where(layoutInformation => layoutInformation.VerticalSizing.IsStar).ToList();
            if (starSizers.Any())
            {
                var sumStars = starSizers.Sum(layoutInformation => layoutInformation.VerticalSizing.Value);
                var unallocatedSpace = System.Math.Max(availableHeight, 0);

                // The loop runs over a copy because entries are removed from starSizers inside it,
                // and each share uses the space and stars left after earlier removals. Example:
                // with 300 available, stars 1* and 2*, and MinHeight 150 on the first, its share
                // of 100 is too small, so it gets 150 and the 2* entry later gets 150*2/2 = 150.
                foreach (var layoutInformation in starSizers.ToList())
                {
                    if (layoutInformation.Element.MinHeight > layoutInformation.GetProportionalStarHeight(unallocatedSpace, sumStars))
                    {
                        starSizers.Remove(layoutInformation);
                        unallocatedSpace -= layoutInformation.Element.MinHeight;
                        sumStars -= layoutInformation.VerticalSizing.Value;
                        layoutInformation.MeasureElementForParentSizing(new Size(availableWidth, layoutInformation.Element.MinHeight));
                    }
                }

                // If no space or no stars remain, the leftover star entries are not measured and
                // keep their previous DesiredSize.
                if (unallocatedSpace > 0 && sumStars > 0)
                {
                    foreach (var layoutInformation in starSizers)
                    {
                        // MinHeight is applied again because the first pass checks each entry
                        // once, and shares checked before a later removal may have shrunk since.
                        var proportionalStarHeight = System.Math.Max(layoutInformation.GetProportionalStarHeight(unallocatedSpace, sumStars), layoutInformation.Element.MinHeight);
                        var availableSize = new Size(availableWidth, proportionalStarHeight);
                        layoutInformation.MeasureElementForParentSizing(availableSize);
                    }
                }
            }
        }

        private static void MeasureElementForParentSizing(this LayoutInformation layoutInformation, Size availableSize)
        {
            layoutInformation.Element.Measure(availableSize);
            var desiredSize = layoutInformation.Element.DesiredSize;
            // Width comes from the measurement but height is the offered height, so the entry
            // claims its full share whatever the element asked for.
            layoutInformation.DesiredSize = new Size(desiredSize.Width, availableSize.Height);
        }

        private static double GetProportionalStarHeight(this LayoutInformation layoutInformation, double totalHeight, double totalStars)
        {
            return totalHeight * layoutInformation.VerticalSizing.Value / totalStars;
        }
    }
}
