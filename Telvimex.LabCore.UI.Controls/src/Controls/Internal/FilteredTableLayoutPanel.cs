/*
 * Stacks four children taken by index: Filter at the top, Table below it after an Svs gap, Footer
 * pinned to the bottom, and Notice laid over the whole area. Measure sizes the footer first and
 * stores its margin in actualFooterMargin, which Arrange reuses, so Arrange depends on a prior
 * Measure. Fewer than four children makes the accessors throw.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Parameterization.Mapping;

namespace Telvimex.LabCore.UI.Controls.Controls.Internal
{
    public class FilteredTableLayoutPanel : Panel
    {
        /// <summary>
        /// Gap above the footer: Svs when the footer has height, shrunk or zeroed when space is
        /// short. It is written in MeasureOverride and read in ArrangeOverride.
        /// </summary>
        private double actualFooterMargin;

        public FilteredTableLayoutPanel()
        {
            UseLayoutRounding = true;
        }

        private UIElement Filter
        {
            get { return Children[0]; }
        }

        private UIElement Table
        {
            get { return Children[1]; }
        }

        private UIElement Footer
        {
            get { return Children[2]; }
        }

        private UIElement Notice
        {
            get { return Children[3]; }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // Infinite height gives the footer its natural height, which is reserved before the
            // filter or table get any space.
            Footer.Measure(new Size(availableSize.Width, Double.PositiveInfinity));
            actualFooterMargin = Footer.DesiredSize.Height > 0
                                 ? VsgParameterMapping.Instance.Svs
                                 : 0.0;

            // Example: height 100, footer 90 and Svs 16 give 100-90-16 < 0, so the margin shrinks
            // to the 10 units left.
            if (availableSize.Height - Footer.DesiredSize.Height - actualFooterMargin < 0)
            {
                actualFooterMargin = Math.Max(0, availableSize.Height - Footer.DesiredSize.Height);
            }

            var maximumSpaceForFilterAndTable =
                Math.Max(0, availableSize.Height - (Footer.DesiredSize.Height + actualFooterMargin));

            // The filter may take at most three quarters of the available height, and never more
            // than the footer leaves.
            Filter.Measure(new Size(availableSize.Width,
                                    Math.Min(availableSize.Height * 0.75, maximumSpaceForFilterAndTable)));

            // The table gets what remains after the filter and one Svs gap, never less than zero.
            var currentHeight = Math.Max(0,
                                         maximumSpaceForFilterAndTable -
                                         (Filter.DesiredSize.Height + VsgParameterMapping.Instance.Svs));

            Table.Measure(new Size(availableSize.Width, currentHeight));

            // Notice is measured against the full size because it is arranged over the whole
            // panel.
            Notice.Measure(availableSize);

            var width =
                Math.Max(Math.Max(Filter.DesiredSize.Width, Footer.DesiredSize.Width), Table.DesiredSize.Width);
            // The reported height always includes one Svs gap, even when filter and table have no
            // height.
            var height = Filter.DesiredSize.Height + Footer.DesiredSize.Height + Table.DesiredSize.Height
                         + actualFooterMargin + VsgParameterMapping.Instance.Svs;

            return new Size(width, height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            Filter.Arrange(new Rect(0, 0, finalSize.Width,
                                    Math.Min(Filter.DesiredSize.Height,
                                             Math.Max(0,
                                                      finalSize.Height - Footer.DesiredSize.Height -
                                                      actualFooterMargin))));

            // The footer's top is the final height minus its desired height, clamped at 0, so
            // extra space goes above it.
            Footer.Arrange(new Rect(0, Math.Max(finalSize.Height - Footer.DesiredSize.Height, 0), finalSize.Width,
                                    Math.Min(Footer.DesiredSize.Height, finalSize.Height)));

            var currentHeight = Math.Max(0,
                                         finalSize.Height -
                                         (Filter.DesiredSize.Height + Footer.DesiredSize.Height + actualFooterMargin));
            // The table starts below the filter plus Svs, and its height subtracts that gap again
            // from what filter, footer and margin leave.
            Table.Arrange(new Rect(0, Filter.DesiredSize.Height + VsgParameterMapping.Instance.Svs, finalSize.Width,
                                   Math.Max(0, currentHeight - VsgParameterMapping.Instance.Svs)));

            Notice.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));

            return finalSize;
        }
    }
}
