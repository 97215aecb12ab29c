/*
 * Stacks the visible children of a panel one below the other, and lets the group type say how much
 * height each child takes. MeasureOverride rebuilds a list of layout entries, one per visible
 * child, holding its sizing, its desired size and the spacing above it. ArrangeOverride walks that
 * list in order from a running top that starts at minus the scroll offset, so a measure must come
 * before an arrange. SetVerticalOffset and the arrange pass both keep the offset between zero and
 * the extent minus the viewport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telvimex.LabCore.UI.Controls.Controls.Internal
{
    /// <summary>
    /// A group of a view layout: a header and its content. Its <see cref="VerticalSizing"/> says how
    /// much height it takes: its content's (Auto), a fixed height, or a share of the rest (star).
    /// </summary>
    public class TelvimexViewLayoutGroup : HeaderedContentControl
    {
        /// <summary>
        /// AffectsParentMeasure makes the containing panel measure again when a group's sizing
        /// changes, because the panel reads VerticalSizing in its MeasureOverride.
        /// </summary>
        public static readonly DependencyProperty VerticalSizingProperty =
            DependencyProperty.Register("VerticalSizing", typeof(GridLength), typeof(TelvimexViewLayoutGroup),
                                        new FrameworkPropertyMetadata(GridLength.Auto, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        static TelvimexViewLayoutGroup()
        {
            // Makes the type its own default style key, so the style for this type is looked up
            // rather than the one for HeaderedContentControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexViewLayoutGroup), new FrameworkPropertyMetadata(typeof(TelvimexViewLayoutGroup)));
        }

        public GridLength VerticalSizing
        {
            get { return (GridLength)GetValue(VerticalSizingProperty); }
            set { SetValue(VerticalSizingProperty, value); }
        }
    }

    /// <summary>
    /// Lays the groups of a view layout out one below the other: fixed and Auto groups get their
    /// height, star groups share what is left. When the groups need more height than there is,
    /// the panel scrolls (<see cref="VerticalOffset"/>).
    /// </summary>
    public class ViewLayoutGroupContainerPanel : Panel, IVisualTreeManager
    {
        /// <summary>
        /// AffectsMeasure is needed because the spacing is copied into each layout entry while
        /// measuring, not read when arranging.
        /// </summary>
        public static readonly DependencyProperty GroupSpacingProperty =
            DependencyProperty.Register("GroupSpacing", typeof(double), typeof(ViewLayoutGroupContainerPanel), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// One entry per visible child, in Children order. It is rebuilt on every measure and read
        /// by the next arrange.
        /// </summary>
        private readonly List<LayoutInformation> layout = new List<LayoutInformation>();
        /// <summary>
        /// The height all groups need, as of the last measure. It is the upper bound for scrolling,
        /// together with ViewportHeight.
        /// </summary>
        private double extentHeight;

        public ViewLayoutGroupContainerPanel()
        {
            // When the panel is scrolled, groups are arranged above the top or below the bottom,
            // so they must be clipped to the panel.
            ClipToBounds = true;
        }

        /// <summary>The space between two groups.</summary>
        public double GroupSpacing
        {
            get { return (double)GetValue(GroupSpacingProperty); }
            set { SetValue(GroupSpacingProperty, value); }
        }

        public double VerticalOffset { get; private set; }

        public double ViewportHeight { get; private set; }

        public double ExtentHeight
        {
            get { return extentHeight; }
        }

        /// <summary>
        /// Clamps the offset before using it. With an extent of 500 and a viewport of 200 the
        /// maximum is 300, so 350 becomes 300 and -10 becomes 0. Only the arrange pass is
        /// invalidated, since the offset moves groups but does not change their sizes.
        /// </summary>
        public void SetVerticalOffset(double offset)
        {
            var max = Math.Max(0, extentHeight - ViewportHeight);
            offset = Math.Max(0, Math.Min(offset, max));
            if (!DoubleUtil.AreClose(offset, VerticalOffset))
            {
                VerticalOffset = offset;
                InvalidateArrange();
            }
        }

        public void AddToVisualTree(Visual child)
        {
            var element = child as UIElement;
            // Non-UIElements and children already added are ignored, so adding the same child
            // twice is harmless.
            if (element != null && !Children.Contains(element))
            {
                Children.Add(element);
            }
        }

        public void RemoveFromVisualTree(Visual child)
        {
            var element = child as UIElement;
            if (element != null)
            {
                Children.Remove(element);
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            layout.Clear();
            // Collapsed children get no entry and no spacing. Hidden children still take their
            // space.
            var groups = Children.OfType<FrameworkElement>().Where(c => c.Visibility != Visibility.Collapsed).ToList();
            // Zero before the first group, then GroupSpacing before each later one.
            double spacing = 0;
            foreach (var element in groups)
            {
                // Children that are not groups are sized as Auto.
                var sizing = element is TelvimexViewLayoutGroup ? ((TelvimexViewLayoutGroup)element).VerticalSizing : GridLength.Auto;
                // A fixed group is measured with its own height. An Auto group is measured with
                // infinite height, so it reports its full content height.
                double height = sizing.IsAbsolute ? sizing.Value : double.PositiveInfinity;
                // Star groups are not measured here, because their height depends on what the
                // other groups leave over.
                if (!sizing.IsStar)
                {
                    element.Measure(new Size(availableSize.Width, height));
                }
                // A fixed group's desired height is always its set value. With VerticalSizing 120
                // and content that wants 300, the group still gets 120.
                var desired = sizing.IsAbsolute ? new Size(element.DesiredSize.Width, sizing.Value) : element.DesiredSize;
                layout.Add(new LayoutInformation(element as TelvimexViewLayoutGroup, element, sizing, desired, spacing));
                spacing = GroupSpacing;
            }

            // Star groups get the available height minus GetVerticalFixedHeight. With an infinite
            // height there is nothing to share, so they are measured like Auto groups.
            if (!double.IsInfinity(availableSize.Height))
            {
                layout.MeasureStarSizers(availableSize.Width, availableSize.Height - layout.GetVerticalFixedHeight());
            }
            else
            {
                foreach (var information in layout.Where(l => l.VerticalSizing.IsStar))
                {
                    information.Element.Measure(new Size(availableSize.Width, double.PositiveInfinity));
                    information.DesiredSize = information.Element.DesiredSize;
                }
            }

            // The full extent is kept for scrolling, but the returned height is capped at the
            // available height, so the panel scrolls instead of growing.
            extentHeight = layout.GetVerticalHeight();
            var width = layout.GetMaxWidth();
            return new Size(double.IsInfinity(availableSize.Width) ? width : Math.Min(width, availableSize.Width),
                            double.IsInfinity(availableSize.Height) ? extentHeight : Math.Min(extentHeight, availableSize.Height));
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            ViewportHeight = finalSize.Height;
            // The offset is clamped again because the extent or the viewport may have shrunk since
            // it was set. An offset of 300 with an extent of 400 and a viewport of 200 becomes
            // 200.
            VerticalOffset = Math.Max(0, Math.Min(VerticalOffset, Math.Max(0, extentHeight - ViewportHeight)));
            double top = -VerticalOffset;
            foreach (var information in layout)
            {
                top += information.VerticalSpacingBefore;
                // Each group gets the full panel width and the height found during measure.
                information.Element.Arrange(new Rect(0, top, finalSize.Width, information.DesiredSize.Height));
                top += information.DesiredSize.Height;
            }
            return finalSize;
        }
    }
}
