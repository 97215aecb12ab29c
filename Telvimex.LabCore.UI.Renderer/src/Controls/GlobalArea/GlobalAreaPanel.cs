/*
 * Lays out tool bar tabs in one row, stacking children marked Left from the left edge and children
 * marked Right from the right edge. Measuring first gives each GlobalAreaItem its separator kind
 * and right padding from its IToolBarItem DataContext. It then measures every child at unbounded
 * width and raises ResizingPhase, remeasuring each time, until the visible widths fit or the phase
 * reaches 5. Arranging reuses the desired widths, but gives a child zero width when its
 * PART_Content part measured zero wide. The HorizontalPositioning attached property drives both
 * placement and separator choice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telvimex.LabCore.UI.Parameterization.Mapping;
using Telvimex.LabCore.UI.Controls.Controls;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Renderer.Controls.GlobalArea
{
    /// <summary>
    /// Defines a panel that is split into two sections: left for og global area items of type <see cref="ToolBarItemCategory.Primary" />
    /// and right for og global area items of type <see cref="ToolBarItemCategory.Branding" /> or
    /// <see cref="ToolBarItemCategory.Tertiary" /> and for the end user profile item.
    ///
    /// If the items does not fit into the available width the panel tries to adapt sections.
    /// </summary>
    public class GlobalAreaPanel : TabPanel
    {
        /// <summary>
        /// Defaults to Left, so a child that never sets it is stacked from the left edge. A change
        /// asks a TelvimexControlBar parent to remeasure.
        /// </summary>
        public static readonly DependencyProperty HorizontalPositioningProperty = DependencyProperty.RegisterAttached("HorizontalPositioning", typeof (ToolBarItemPositioning), typeof (GlobalAreaPanel), new PropertyMetadata(ToolBarItemPositioning.Left, InvalidateParentMeasure));

        /// <summary>
        /// MeasureOverride keeps this between 0 and 5, raising it one step per extra measure pass
        /// while the row is too wide.
        /// </summary>
        public static readonly DependencyProperty ResizingPhaseProperty = DependencyProperty.Register("ResizingPhase", typeof (int), typeof (GlobalAreaPanel), new PropertyMetadata(0));

        public static ToolBarItemPositioning GetHorizontalPositioning(DependencyObject element)
        {
            Guard.ArgumentIsNotNull(element, () => element);

            return (ToolBarItemPositioning) element.GetValue(HorizontalPositioningProperty);
        }

        public static void SetHorizontalPositioning(DependencyObject element, ToolBarItemPositioning value)
        {
            Guard.ArgumentIsNotNull(element, () => element);

            element.SetValue(HorizontalPositioningProperty, value);
        }

        /// <summary>
        /// Only a logical parent that is a TelvimexControlBar is invalidated. Any other parent, or
        /// none, is left alone.
        /// </summary>
        private static void InvalidateParentMeasure(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var fe = d as FrameworkElement;
            if (fe != null)
            {
                var parent = fe.Parent as TelvimexControlBar;
                if (parent != null)
                {
                    parent.InvalidateMeasure();
                }
            }
        }
        private const string PartContentName = "PART_Content";

        /// <summary>
        /// Hidden children still count here because only Collapsed ones are filtered out. The query
        /// runs again on each enumeration, so it sees the latest DesiredSize values.
        /// </summary>
        private IEnumerable<UIElement> VisibleChildren
        {
            get
            {
                return Children.Cast<UIElement>().ToList().Where(c => c.Visibility != Visibility.Collapsed);
            }
        }

        public int ResizingPhase
        {
            get
            {
                return (int)GetValue(ResizingPhaseProperty);
            }
            set
            {
                SetValue(ResizingPhaseProperty, value);
            }
        }

        protected sealed override Size MeasureOverride(Size availableSize)
        {
            ResizingPhase = 0; //Reset phase on each new measure because different tab can mean different number of items.

            double availWidth;

            // Only GlobalAreaItem children whose DataContext is an IToolBarItem take part in the
            // separator and padding rules. Any other child is still measured and arranged, but its
            // separator and padding are left as they are.
            var globalAreaItems = Children.OfType<GlobalAreaItem>().ToList();
            var toolBarItems = globalAreaItems.Select(x => x.DataContext).OfType<IToolBarItem>().ToList();

            UpdateSeparators(globalAreaItems, toolBarItems);

            var isBrandingVisible = toolBarItems.Any(x => x.Category == ToolBarItemCategory.Branding);

            if (!isBrandingVisible && toolBarItems.Any())
            {
                // We move the right padding to the last global area so that the style can be applied
                var lastTertiary = toolBarItems.Last();
                // First cannot fail here, because every tool bar item was taken from one of these
                // global area items.
                var globalAreaItem = globalAreaItems.First(x => x.DataContext == lastTertiary);
                globalAreaItem.Padding = new Thickness(globalAreaItem.Padding.Left, globalAreaItem.Padding.Top, VsgParameterMapping.Instance.Shs, globalAreaItem.Padding.Bottom);
            }

            // The first pass runs with ResizingPhase at 0.
            RemeasureChildren(availableSize);

            // availWidth is assigned inside the condition, so after the loop it holds the last
            // computed sum, even if that still overflows. Example: with 800 available and children
            // still 950 wide, the phase climbs to 5 and 950 is returned. An infinite available
            // width never enters the loop.
            while ((availWidth = VisibleChildren.Sum(child => child.DesiredSize.Width)) > availableSize.Width && ResizingPhase <= 4)
            {
                ResizingPhase += 1;

                RemeasureChildren(availableSize);
            }

            // Under unbounded height the tallest visible child sets the height, or 0 when no child
            // is visible.
            var availHeight = double.IsPositiveInfinity(availableSize.Height) ? VisibleChildren.Select(child => child.DesiredSize.Height).DefaultIfEmpty().Max() : availableSize.Height;

            return new Size(availWidth, availHeight);
        }

        protected sealed override Size ArrangeOverride(Size finalSize)
        {
            // calculatedArrangeWidth is never below finalSize.Width. Right-hand children are
            // placed back from this edge.
            var calculatedWidth = Math.Max(0, VisibleChildren.Sum(c => c.DesiredSize.Width));
            var calculatedArrangeWidth = Math.Max(finalSize.Width, calculatedWidth);

            // Collapsed children are included but have zero desired width, so they add no offset.
            var accumulatedLeft = CalculateArrangeFromLeft(Children.Cast<UIElement>().ToList());

            foreach (var accumulatedPosition in accumulatedLeft)
            {
                accumulatedPosition.Element.Arrange(new Rect(accumulatedPosition.Left, 0, accumulatedPosition.Width, finalSize.Height));
            }

            // The Left values here are negative offsets from the right edge. Example: with an
            // arrange width of 500, a last child 40 wide lands at 460, and the Right child before
            // it, 60 wide, lands at 400.
            var accumulatedRight = CalculateArrangeFromRight(Children.Cast<UIElement>().ToList());

            foreach (var accumulatedPosition in accumulatedRight)
            {
                accumulatedPosition.Element.Arrange(new Rect(calculatedArrangeWidth + accumulatedPosition.Left, 0, accumulatedPosition.Width, finalSize.Height));
            }

            return new Size(calculatedArrangeWidth, finalSize.Height);
        }

        /// <summary>
        /// Separators are assigned in two passes. The second pass overrides the first for the first
        /// Tertiary or Branding item.
        /// </summary>
        private static void UpdateSeparators(List<GlobalAreaItem> globalAreaItems, IEnumerable<IToolBarItem> toolBarItems)
        {
            // This is the last GlobalAreaItem in child order, whatever its category. On a compact
            // touch screen it is null, so no item is exempted for being last.
            var lastPrimary = InteractionModeMapping.Instance.IsCompactTouchScreen ? null : globalAreaItems.LastOrDefault();

            foreach (var globalAreaItem in globalAreaItems)
            {
                globalAreaItem.UpdateZIndex();
                var toolBarItem = globalAreaItem.DataContext as IToolBarItem;

                // The last item and every Branding item get no separator.
                if (lastPrimary == globalAreaItem || (toolBarItem != null && toolBarItem.Category == ToolBarItemCategory.Branding))
                {
                    globalAreaItem.UpdateSeparatorKind(GlobalAreaSeparatorKind.NoSeparator);
                }
                else
                {
                    // Left items get a right separator. Right items get a left separator if
                    // Tertiary and a double separator otherwise, for example Secondary.
                    switch (GetHorizontalPositioning(globalAreaItem))
                    {
                    case ToolBarItemPositioning.Left:
                        globalAreaItem.UpdateSeparatorKind(GlobalAreaSeparatorKind.RightSeparator);
                        break;
                    case ToolBarItemPositioning.Right:
                        globalAreaItem.UpdateSeparatorKind(toolBarItem != null && toolBarItem.Category == ToolBarItemCategory.Tertiary ? GlobalAreaSeparatorKind.LeftSeparator : GlobalAreaSeparatorKind.DoubleSeparator);
                        break;
                    }
                }
            }

            // This runs after the loop, so the first Tertiary or Branding item ends with a left
            // separator, even when it is the last item or a Branding item the loop set to none.
            var firstTertiaryOrBranding = toolBarItems.FirstOrDefault(x => x.Category == ToolBarItemCategory.Tertiary || x.Category == ToolBarItemCategory.Branding);
            if (firstTertiaryOrBranding != null)
            {
                globalAreaItems.First(x => x.DataContext == firstTertiaryOrBranding).UpdateSeparatorKind(GlobalAreaSeparatorKind.LeftSeparator);
            }
        }

        private void RemeasureChildren(Size availableSize)
        {
            foreach (var child in Children.Cast<UIElement>())
            {
                // Infinite width lets DesiredSize report each child's natural width for the fit
                // test. Height stays bounded by the available height.
                child.Measure(new Size(double.PositiveInfinity, availableSize.Height));
            }
        }

        /// <summary>
        /// Left is relative. It is an offset from zero for left-stacked children and a negative
        /// offset from the right edge for right-stacked children.
        /// </summary>
        private struct AccumulatedPosition
        {
            public double Left
            {
                get; set;
            }

            public double Width
            {
                get; set;
            }

            public UIElement Element
            {
                get; set;
            }
        }

        /// <summary>
        /// This is a lazy iterator. Positions are computed while ArrangeOverride enumerates them,
        /// walking children front to back.
        /// </summary>
        private IEnumerable<AccumulatedPosition> CalculateArrangeFromLeft(IList<UIElement> children)
        {
            var accumulatedLeft = 0d;
            for (var i = 0; i < children.Count; i++)
            {
                var child = children[i];
                if (GetHorizontalPositioning(child) == ToolBarItemPositioning.Left)
                {
                    var childWidth = DetermineWidth(child);

                    yield return new AccumulatedPosition { Left = accumulatedLeft, Element = child, Width = childWidth };

                    accumulatedLeft += childWidth;
                }
            }
        }

        private IEnumerable<AccumulatedPosition> CalculateArrangeFromRight(IList<UIElement> children)
        {
            var accumulatedRight = 0d;
            // Walks backwards so the last Right child sits flush against the right edge.
            for (var i = children.Count - 1; i >= 0; i--)
            {
                var child = children[i];
                if (GetHorizontalPositioning(child) == ToolBarItemPositioning.Right)
                {
                    var childWidth = DetermineWidth(child);

                    yield return new AccumulatedPosition { Left = accumulatedRight - childWidth, Element = child, Width = childWidth };

                    accumulatedRight -= childWidth;
                }
            }
        }

        /// <summary>
        /// Calculates the width of an element based on the elements <see cref="FrameworkElement.DesiredSize" />.
        ///
        /// If the element contains a part labeled <see cref="PartContentName" /> and this part has a <see cref="FrameworkElement.DesiredSize" />
        /// of zero, the calculated width will be zero as well.
        /// </summary>
        private static double DetermineWidth(UIElement child)
        {
            var width = child.DesiredSize.Width;

            // The cast throws if the name resolves to something that is not a FrameworkElement. A
            // child that is not a FrameworkElement is not searched, so it keeps its desired width.
            var contentArea = (FrameworkElement) (child as FrameworkElement)?.FindName(PartContentName);
            if (contentArea != null)
            {
                if (contentArea.DesiredSize.Width <= 0)
                {
                    width = 0;
                }
            }

            return width;
        }
    }
}
