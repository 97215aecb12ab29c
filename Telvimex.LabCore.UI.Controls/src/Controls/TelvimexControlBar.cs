/*
 * Arranges its children in one row or one column, with each child pinned to the start, pinned to
 * the end, or filling the space between; each child picks this through an attached positioning
 * property. Measuring runs in a fixed order: auto-sized children first with unlimited length, then
 * fill children splitting what is left, then the gaps between present items, then the largest
 * cross-axis size. Those measuring steps add into shared running totals. Arranging places start
 * items from zero, end items backwards from the far edge, and fill items after the start items,
 * each aligned across the axis by the content alignment. A child counts as absent when collapsed
 * or, by default, when its measured length is zero, and then it gets no gap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Parameterization.Mapping;
using Size = System.Windows.Size;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class TelvimexControlBar : Panel
    {
        /// <summary>
        /// Result of accumulating one child along the main axis: its start coordinate, its length
        /// and the child itself; absent children keep length zero.
        /// </summary>
        private struct AccumulatedPosition
        {
            public double Position { get; set; }
            public double Size { get; set; }
            public UIElement Element { get; set; }
        }

        /// <summary>
        /// Cross-axis alignment shared by both orientations; the member order matches the numeric
        /// order of WPF's HorizontalAlignment (Left, Center, Right, Stretch) and VerticalAlignment
        /// (Top, Center, Bottom, Stretch), which the arrange code relies on when it casts either
        /// one to this type.
        /// </summary>
        internal enum Alignment
        {
            LeftOrTop,
            Center,
            RightOrBottom,
            Stretch
        }

        /// <summary>
        /// Cross-axis placement returned by VerticallyAlign: the offset from the panel's edge and
        /// the length to give the child.
        /// </summary>
        private struct Arrangement
        {
            public double Size { get; set; }
            public double Offset { get; set; }
        }

        /// <summary>
        /// Copy of OmitGapForZeroSizedItems taken at the start of each measure pass;
        /// ConsideredVisible reads it, so arrange uses whatever value the last measure saw.
        /// </summary>
        private bool omitGapForZeroSizedItemsCache;
        /// <summary>
        /// Attached to children; changing it on a child remeasures the bar that is that child's
        /// logical parent.
        /// </summary>
        public static readonly DependencyProperty HorizontalPositioningProperty =
              DependencyProperty.RegisterAttached("HorizontalPositioning", typeof(TelvimexHorizontalControlPositioning), typeof(TelvimexControlBar),
                                                  new PropertyMetadata(TelvimexHorizontalControlPositioning.Left, InvalidateParentMeasure));

        public static readonly DependencyProperty VerticalPositioningProperty =
              DependencyProperty.RegisterAttached("VerticalPositioning", typeof(TelvimexVerticalControlPositioning), typeof(TelvimexControlBar),
                                                  new PropertyMetadata(TelvimexVerticalControlPositioning.Top, InvalidateParentMeasure));

        /// <summary>
        /// Cross-axis alignment of children in a vertical bar; changing it remeasures the bar.
        /// </summary>
        public static readonly DependencyProperty HorizontalContentAlignmentProperty =
              DependencyProperty.Register("HorizontalContentAlignment", typeof(HorizontalAlignment), typeof(TelvimexControlBar),
                                          new PropertyMetadata(HorizontalAlignment.Stretch, InvalidateMeasure));

        public static readonly DependencyProperty VerticalContentAlignmentProperty =
              DependencyProperty.Register("VerticalContentAlignment", typeof(VerticalAlignment), typeof(TelvimexControlBar),
                                          new PropertyMetadata(VerticalAlignment.Stretch, InvalidateMeasure));

        /// <summary>
        /// Space between consecutive present items in a horizontal bar; its default comes from the
        /// shared parameter mapping and is read once, when the property is registered.
        /// </summary>
        public static readonly DependencyProperty HorizontalGapProperty =
              DependencyProperty.Register("HorizontalGap", typeof(double), typeof(TelvimexControlBar),
                                          new PropertyMetadata(VsgParameterMapping.Instance.Shs, InvalidateMeasure));

        /// <summary>
        /// Space between consecutive present items in a vertical bar, with its default read once
        /// from the shared parameter mapping at registration.
        /// </summary>
        public static readonly DependencyProperty VerticalGapProperty =
              DependencyProperty.Register("VerticalGap", typeof(double), typeof(TelvimexControlBar),
                                          new PropertyMetadata(VsgParameterMapping.Instance.Svs, InvalidateMeasure));

        public static readonly DependencyProperty OrientationProperty =
              DependencyProperty.Register("Orientation", typeof(Orientation), typeof(TelvimexControlBar),
                                          new PropertyMetadata(Orientation.Horizontal, InvalidateMeasure));

        /// <summary>
        /// When true (the default), a child with zero measured length along the main axis counts as
        /// absent, so it adds neither a gap nor an item count.
        /// </summary>
        public static readonly DependencyProperty OmitGapForZeroSizedItemsProperty =
            DependencyProperty.Register("OmitGapForZeroSizedItems", typeof(bool), typeof(TelvimexControlBar),
                                        new PropertyMetadata(true, InvalidateMeasure));

        /// <summary>
        /// Points the default style lookup at this type, so a theme style keyed to
        /// TelvimexControlBar applies.
        /// </summary>
        static TelvimexControlBar()
        {
           FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexControlBar),
                                                                     new FrameworkPropertyMetadata(typeof(TelvimexControlBar)));
        }

        public bool OmitGapForZeroSizedItems
        {
           get { return (bool)GetValue(OmitGapForZeroSizedItemsProperty); }
           set { SetValue(OmitGapForZeroSizedItemsProperty, value); }
        }

        public static void SetHorizontalPositioning(DependencyObject element,
                                                    TelvimexHorizontalControlPositioning value)
        {
           Telvimex.LabCore.Guard.ArgumentIsNotNull(element, () => element);
           element.SetValue(HorizontalPositioningProperty, value);
        }

        public static void SetVerticalPositioning(DependencyObject element,
                                                  TelvimexVerticalControlPositioning value)
        {
           Telvimex.LabCore.Guard.ArgumentIsNotNull(element, () => element);
           element.SetValue(VerticalPositioningProperty, value);
        }

        public static TelvimexVerticalControlPositioning GetVerticalPositioning(DependencyObject element)
        {
           Telvimex.LabCore.Guard.ArgumentIsNotNull(element, () => element);
           return (TelvimexVerticalControlPositioning)element.GetValue(VerticalPositioningProperty);
        }

        public static TelvimexHorizontalControlPositioning GetHorizontalPositioning(DependencyObject element)
        {
           Telvimex.LabCore.Guard.ArgumentIsNotNull(element, () => element);
           return (TelvimexHorizontalControlPositioning)element.GetValue(HorizontalPositioningProperty);
        }

        public HorizontalAlignment HorizontalContentAlignment
        {
            get { return (HorizontalAlignment)GetValue(HorizontalContentAlignmentProperty); }
            set { SetValue(HorizontalContentAlignmentProperty, value); }
        }

        public VerticalAlignment VerticalContentAlignment
        {
            get { return (VerticalAlignment)GetValue(VerticalContentAlignmentProperty); }
            set { SetValue(VerticalContentAlignmentProperty, value); }
        }

        public double HorizontalGap
        {
            get { return (double)GetValue(HorizontalGapProperty); }
            set { SetValue(HorizontalGapProperty, value); }
        }

        public double VerticalGap
        {
            get { return (double)GetValue(VerticalGapProperty); }
            set { SetValue(VerticalGapProperty, value); }
        }

        public Orientation Orientation
        {
           get { return (Orientation)GetValue(OrientationProperty); }
           set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Children counted as present under ConsideredVisible; since that test can read
        /// DesiredSize, the result is only meaningful after the children have been measured.
        /// </summary>
        private IEnumerable<UIElement> VisibleChildren
        {
           get { return Children.Cast<UIElement>().Where(ConsideredVisible); }
        }

        /// <summary>
        /// Children laid out at their own length: every child when the main axis has unlimited
        /// space, otherwise those whose positioning is not Fill.
        /// </summary>
        private IEnumerable<UIElement> AutoSizedChildren
        {
           get { return Children.Cast<UIElement>().Where(IsAutoSized); }
        }

        private IEnumerable<UIElement> StarSizedChildren
        {
           get { return Children.Cast<UIElement>().Where(IsStarSized); }
        }

        /// <summary>
        /// Whether Fill children share leftover space; false during a measure with infinite
        /// main-axis space, forced to true by ArrangeOverride.
        /// </summary>
        private bool starSizeAvailable = false;
        /// <summary>
        /// Running totals filled in by the measure helpers in their call order and reset at the
        /// start of each MeasureOverride.
        /// </summary>
        private double measuredWidth = 0.0;
        private double measuredHeight = 0.0;
        /// <summary>
        /// Number of present children counted so far in the current measure; MeasureGaps turns it
        /// into a gap count.
        /// </summary>
        private int visibleItems = 0;

        private static void InvalidateMeasure(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TelvimexControlBar telvimexControlBar = (TelvimexControlBar)d;
            telvimexControlBar.InvalidateMeasure();
        }

        /// <summary>
        /// Callback for the attached positioning properties, which live on children: it acts only
        /// when the child is a FrameworkElement whose logical Parent is a TelvimexControlBar, so a
        /// child hosted elsewhere triggers nothing.
        /// </summary>
        private static void InvalidateParentMeasure(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;

            if (element != null)
            {
                var parent = element.Parent as TelvimexControlBar;

                if (parent != null)
                {
                    parent.InvalidateMeasure();
                }
            }
        }

        /// <summary>
        /// The steps must run in this order: star-sized measurement subtracts the auto-sized total
        /// and visibleItems from the available length, gaps are added only once every present item
        /// is counted, and the cross-axis maximum reads DesiredSize of measured children. Example,
        /// horizontal, gap 10, width 300: A (Left, 50) and C (Right, 30) give 80 and 2 items; fill
        /// child B is offered 300-80-20 = 200; if B wants 200, gaps add 20 and the width is 300.
        /// </summary>
        protected sealed override Size MeasureOverride(Size availableSize)
        {
            // Taken first because ConsideredVisible is called by every helper below and again
            // during arrange.
            omitGapForZeroSizedItemsCache = OmitGapForZeroSizedItems;
            measuredWidth = 0.0;
            measuredHeight = 0.0;
            visibleItems = 0;
            // Decided before any child is measured because IsAutoSized, which splits the children
            // into the two groups below, depends on it.
            starSizeAvailable = IsStarSizeAvailable(availableSize);

            MeasureAutoSized(availableSize);
            MeasureStarSized(availableSize);

            MeasureGaps();
            MeasureOrthogonalDirection();

            return new Size(measuredWidth, measuredHeight);
        }

       /// <summary>
       /// Adds one gap between each pair of present items along the main axis; 3 items with a gap
       /// of 10 add 20, while 0 or 1 items add nothing.
       /// </summary>
       private void MeasureGaps()
       {
            switch (Orientation)
            {
                case Orientation.Horizontal:
                    measuredWidth += (GapCount(visibleItems) * HorizontalGap);
                    break;
                case Orientation.Vertical:
                    measuredHeight += (GapCount(visibleItems) * VerticalGap);
                    break;
           }
        }

        /// <summary>
        /// The cross-axis size is the largest desired cross size among present children, starting
        /// from zero; gaps play no part here.
        /// </summary>
        private void MeasureOrthogonalDirection()
        {
            switch (Orientation)
            {
                case Orientation.Horizontal:
                    foreach (UIElement child in VisibleChildren)
                    {
                        measuredHeight = Math.Max(measuredHeight, child.DesiredSize.Height);
                    }
                    break;
                case Orientation.Vertical:
                    foreach (UIElement child in VisibleChildren)
                    {
                        measuredWidth = Math.Max(measuredWidth, child.DesiredSize.Width);
                    }
                    break;
            }

        }

       /// <summary>
       /// Gives fill children an equal, floored share of the length left after auto-sized children
       /// and gaps. The first pass measures every fill child with a share based on all of them,
       /// because presence can depend on DesiredSize; if some turn out absent, the share is
       /// recomputed over the present ones and those are measured again. Example: 300 wide, 80 used
       /// by two auto items, gap 10, two fill children: 300-80-3*10 = 190, so each is offered 95.
       /// </summary>
       private void MeasureStarSized(Size availableSize)
        {
            int starSizedChildrenCount = StarSizedChildren.Count();

            if (starSizedChildrenCount > 0)
            {
                switch (Orientation)
                {
                    case Orientation.Horizontal:
                        // The gap count assumes every fill child is present alongside the auto
                        // items already counted; Math.Max keeps the share from going negative when
                        // auto items overflow.
                        var availableWidth = Math.Max(0.0, availableSize.Width - measuredWidth - (GapCount(starSizedChildrenCount + visibleItems) * HorizontalGap));
                        var visibleStarSizedChildren = 0;
                        foreach (UIElement child in StarSizedChildren)
                        {
                            child.Measure(new Size(Math.Floor(availableWidth / starSizedChildrenCount), availableSize.Height));

                            if (ConsideredVisible(child))
                            {
                               visibleStarSizedChildren++;
                            }
                        }

                        // Fewer present fill children means fewer gaps and more length each; with
                        // one of two absent in the example above, 300-80-2*10 = 210 goes to the
                        // single remaining child.
                        if (visibleStarSizedChildren != starSizedChildrenCount)
                        {
                            availableWidth = Math.Max(0.0, availableSize.Width - measuredWidth - (GapCount(visibleStarSizedChildren + visibleItems) * HorizontalGap));
                        }

                        foreach (UIElement child in StarSizedChildren.Where(ConsideredVisible))
                        {
                            // Remeasures only when the share changed; otherwise the first pass
                            // already used the right size.
                            if (visibleStarSizedChildren != starSizedChildrenCount)
                            {
                                child.Measure(new Size(Math.Floor(availableWidth / visibleStarSizedChildren), availableSize.Height));
                            }

                           // Adds the child's actual desired width, which may be less than the
                           // share it was offered.
                           measuredWidth += child.DesiredSize.Width;
                           visibleItems++;
                        }
                        break;
                    // Same two-pass scheme as above, applied to the height.
                    case Orientation.Vertical:
                        var availableHeight = Math.Max(0.0, availableSize.Height - measuredHeight - (GapCount(starSizedChildrenCount + visibleItems) * VerticalGap));
                        var visibleStarSizedChildren2 = 0;
                        foreach (UIElement child in StarSizedChildren)
                        {
                           child.Measure(new Size(availableSize.Width, Math.Floor(availableHeight / starSizedChildrenCount)));

                            if (ConsideredVisible(child))
                            {
                               visibleStarSizedChildren2++;
                            }
                        }

                        if (visibleStarSizedChildren2 != starSizedChildrenCount)
                        {
                           availableHeight = Math.Max(0.0, availableSize.Height - measuredHeight - (GapCount(visibleStarSizedChildren2 + visibleItems) * VerticalGap));
                        }

                        foreach (UIElement child in StarSizedChildren.Where(ConsideredVisible))
                        {
                            if (visibleStarSizedChildren2 != starSizedChildrenCount)
                            {
                               child.Measure(new Size(availableSize.Width, Math.Floor(availableHeight / visibleStarSizedChildren2)));
                            }
                           measuredHeight += child.DesiredSize.Height;
                           visibleItems++;
                        }
                        break;
                }
            }
        }

       /// <summary>
       /// Measures auto-sized children with unlimited main-axis length so each reports its natural
       /// size, while the cross axis keeps the available size. Every auto child is measured, but
       /// only present ones add to the total and the item count.
       /// </summary>
       private void MeasureAutoSized(Size availableSize)
        {
            switch (Orientation)
            {
                case Orientation.Horizontal:
                    foreach (UIElement child in AutoSizedChildren)
                    {
                        child.Measure(new Size(double.PositiveInfinity, availableSize.Height));
                        if (ConsideredVisible(child))
                        {
                           measuredWidth += child.DesiredSize.Width;
                           visibleItems++;
                        }
                    }
                    break;
                case Orientation.Vertical:
                    foreach (UIElement child in AutoSizedChildren)
                    {
                        child.Measure(new Size(availableSize.Width, double.PositiveInfinity));
                        if (ConsideredVisible(child))
                        {
                           measuredHeight += child.DesiredSize.Height;
                           visibleItems++;
                        }
                    }
                    break;
            }

        }

       /// <summary>
       /// Fill sharing needs a finite main-axis length; when the length offered is infinite, Fill
       /// children are measured as auto-sized instead.
       /// </summary>
       private bool IsStarSizeAvailable(Size availableSize)
        {
            switch (Orientation)
            {
                case Orientation.Horizontal:
                    return !double.IsPositiveInfinity(availableSize.Width);
                case Orientation.Vertical:
                    return !double.IsPositiveInfinity(availableSize.Height);
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Setting this here makes Fill children star-sized during arrange even if the last measure
        /// treated them as auto-sized.
        /// </summary>
        protected sealed override Size ArrangeOverride(Size finalSize)
        {
           starSizeAvailable = true;

           switch (Orientation)
           {
              case Orientation.Horizontal:
                 return ArrangeHorizontal(finalSize);
              case Orientation.Vertical:
                 return ArrangeVertical(finalSize);
              default:
                 throw new InvalidOperationException("Invalid orientation");
            }
        }

        /// <summary>
        /// Lays out a row in three groups. Example, width 300, gap 10, A (Left, 50), B (Fill), C
        /// (Right, 30): sizeNeeded is 80 plus 2 gaps = 100; A goes to 0..50 and finishedAt is 60; C
        /// gets position -30 and lands at 270..300; B receives (300-100)/1 = 200 and starts at 60,
        /// ending 10 before C.
        /// </summary>
        private Size ArrangeHorizontal(Size finalSize)
        {
           // Length claimed by auto-sized items plus the gaps between all present children; fill
           // children's desired widths are left out because they receive the leftover instead.
           double sizeNeeded = Math.Max(0, VisibleChildren
                                               .Where(IsAutoSized)
                                               .Sum(c => c.DesiredSize.Width) +
                                           GapCount(VisibleChildren.Count()) * HorizontalGap);
           // The row never arranges narrower than what auto items and gaps need, so the star share
           // below cannot go negative; the returned width can then exceed finalSize.
           double arrangedWidth = Math.Max(finalSize.Width, sizeNeeded);
           double finishedAt;
           var left = AccumulatePositive(Children.Cast<UIElement>().ToList(),
                                         c => GetHorizontalPositioning(c) == TelvimexHorizontalControlPositioning.Left,
                                         c => c.DesiredSize.Width, HorizontalGap, out finishedAt);
           foreach (var item in left)
           {
              // The vertical content alignment places each child across the row's height; its enum
              // value maps one to one onto Alignment.
              var size = VerticallyAlign(finalSize.Height, item.Element.DesiredSize.Height, (Alignment)VerticalContentAlignment);
              item.Element.Arrange(CreateLayoutRoundedRect(item.Position,
                                                           size.Offset,
                                                           item.Size, size.Size));
           }

           double finishedAtRight;
           // End items are accumulated from the last child backwards, so the last child sits at
           // the far edge, and their negative positions are shifted by arrangedWidth.
           var right = AccumulateNegative(Children.Cast<UIElement>().ToList(),
                                          c => GetHorizontalPositioning(c) == TelvimexHorizontalControlPositioning.Right,
                                          c => c.DesiredSize.Width, HorizontalGap, out finishedAtRight);
           foreach (var item in right)
           {
              var size = VerticallyAlign(finalSize.Height, item.Element.DesiredSize.Height, (Alignment)VerticalContentAlignment);
              item.Element.Arrange(CreateLayoutRoundedRect(arrangedWidth + item.Position,
                                                           size.Offset,
                                                           item.Size, size.Size));
           }

           int starSizedChildrenCount = VisibleChildren.Count(IsStarSized);
           // NaN when there is no present fill child; the size selector below then falls back to
           // the desired width.
           var starSizerWidth = DivideOrNaN(arrangedWidth - sizeNeeded, starSizedChildrenCount);

           double finishedAtCenter;
           // Fill items start where the start group ended, a point that already includes the gap
           // after the last start item.
           double currentLeft = finishedAt;
           var center = AccumulatePositive(Children.Cast<UIElement>().ToList(),
                                           c => GetHorizontalPositioning(c) == TelvimexHorizontalControlPositioning.Fill,
                                           c => double.IsNaN(starSizerWidth) ? c.DesiredSize.Width : starSizerWidth,
                                           HorizontalGap, out finishedAtCenter);
           foreach (var item in center)
           {
              var size = VerticallyAlign(finalSize.Height, item.Element.DesiredSize.Height, (Alignment)VerticalContentAlignment);
              item.Element.Arrange(CreateLayoutRoundedRect(item.Position + currentLeft,
                                                           size.Offset,
                                                           item.Size, size.Size));
           }
           
           return new Size(arrangedWidth, finalSize.Height);
        }

        /// <summary>
        /// Rounds both corners rather than the origin and size, so neighbours that touch before
        /// rounding still touch after. Example: left 10.5 and width 20.3 give corners 10 and 31
        /// (30.8 rounds up), so the rect is 21 wide; exact halves round to the even value.
        /// </summary>
        private static Rect CreateLayoutRoundedRect(double left, double top, double width, double height)
        {
            return new Rect(
                new Point(Math.Round(left, MidpointRounding.ToEven), Math.Round(top, MidpointRounding.ToEven)),
                new Point(Math.Round(width + left, MidpointRounding.ToEven), Math.Round(height + top, MidpointRounding.ToEven)));
        }

        /// <summary>
        /// Mirror of ArrangeHorizontal along the height: Top items from zero, Bottom items
        /// backwards from arrangedHeight, and Fill items after the Top group with an equal share of
        /// the leftover height, each aligned across the width by HorizontalContentAlignment.
        /// </summary>
        private Size ArrangeVertical(Size finalSize)
        {
           double sizeNeeded = Math.Max(0, VisibleChildren
                                               .Where(IsAutoSized)
                                               .Sum(c => c.DesiredSize.Height) +
                                           GapCount(VisibleChildren.Count()) * VerticalGap);
           double arrangedHeight = Math.Max(finalSize.Height, sizeNeeded);
           double finishedAt;
           var top = AccumulatePositive(Children.Cast<UIElement>().ToList(),
                                         c => GetVerticalPositioning(c) == TelvimexVerticalControlPositioning.Top,
                                         c => c.DesiredSize.Height, VerticalGap, out finishedAt);
           foreach (var item in top)
           {
              // VerticallyAlign is axis-neutral, so here it works on widths.
              var size = VerticallyAlign(finalSize.Width, item.Element.DesiredSize.Width, (Alignment)HorizontalContentAlignment);
              item.Element.Arrange(CreateLayoutRoundedRect(size.Offset, item.Position,
                                                           size.Size, item.Size));
           }

           double finishedAtBottom;
           var bottom = AccumulateNegative(Children.Cast<UIElement>().ToList(),
                                          c => GetVerticalPositioning(c) == TelvimexVerticalControlPositioning.Bottom,
                                          c => c.DesiredSize.Height, VerticalGap, out finishedAtBottom);
           foreach (var item in bottom)
           {
              var size = VerticallyAlign(finalSize.Width, item.Element.DesiredSize.Width, (Alignment)HorizontalContentAlignment);
              item.Element.Arrange(
                 CreateLayoutRoundedRect(size.Offset, arrangedHeight + item.Position,
                                         size.Size, item.Size));
           }

           int starSizedChildrenCount = VisibleChildren.Count(IsStarSized);
           var starSizerHeight = DivideOrNaN(arrangedHeight - sizeNeeded, starSizedChildrenCount);

           double finishedAtCenter;
           double currentTop = finishedAt;
           var center = AccumulatePositive(Children.Cast<UIElement>().ToList(),
                                           c => GetVerticalPositioning(c) == TelvimexVerticalControlPositioning.Fill,
                                           c => double.IsNaN(starSizerHeight) ? c.DesiredSize.Height : starSizerHeight,
                                           VerticalGap, out finishedAtCenter);
           foreach (var item in center)
           {
              var size = VerticallyAlign(finalSize.Width, item.Element.DesiredSize.Width, (Alignment)HorizontalContentAlignment);
              item.Element.Arrange(CreateLayoutRoundedRect(size.Offset, item.Position + currentTop,
                                                           size.Size, item.Size));
           }
           
           return new Size(finalSize.Width, arrangedHeight);
        }

        /// <summary>
        /// Returns NaN instead of infinity or an exception when there are no fill children to share
        /// the leftover.
        /// </summary>
        private static double DivideOrNaN(double dividend, double divisor)
        {
            return divisor == 0 ? double.NaN : (dividend / divisor);
        }

        /// <summary>
        /// n items have n-1 gaps between them; zero items give zero rather than -1.
        /// </summary>
        private static int GapCount(int childCount)
        {
            return Math.Max(0, childCount - 1);
        }

        /// <summary>
        /// Walks children in order and gives each matching present child a start position,
        /// advancing by its length plus one gap. Matching absent children get length zero at the
        /// current position and do not advance it, so they add no gap. finalPosition is where the
        /// next item would start, one gap past the last present item. Example with gap 10 and
        /// lengths 50 and 40: positions 0 and 60, finalPosition 110.
        /// </summary>
        private List<AccumulatedPosition> AccumulatePositive(IList<UIElement> children, 
                                                             Predicate<UIElement> filter,
                                                             Func<UIElement, double> getSize,
                                                             double gap, out double finalPosition)
        {
            var list = new List<AccumulatedPosition>(children.Count);
            double position = 0.0;
            for (int i = 0; i < children.Count; i++)
            {
               var child = children[i];
                if (filter(child))
                {
                    if (ConsideredVisible(child))
                    {
                        double size = getSize(child);
                        list.Add(new AccumulatedPosition { Position = position, Element = child, Size = size });
                        position += size + gap;
                    }
                    else
                    {
                        list.Add(new AccumulatedPosition { Position = position, Element = child, Size = 0.0 });
                    }
                }

            }

            finalPosition = position;
            return list;
        }

        /// <summary>
        /// Same walk from the last child to the first, with positions counting down from zero; each
        /// present item's position is its start, the running value minus its length. Example with
        /// gap 10 and lengths 30 then 20, taken last child first: positions -30 and -60,
        /// finalPosition -70.
        /// </summary>
        private List<AccumulatedPosition> AccumulateNegative(IList<UIElement> children, 
                                                             Predicate<UIElement> filter,
                                                             Func<UIElement, double> getSize,
                                                             double gap, out double finalPosition)
        {
            var list = new List<AccumulatedPosition>(children.Count);
            double position = 0.0;
            for (int i = children.Count - 1; i >= 0; i--)
            {
               var child = children[i];
                if (filter(child))
                {
                    if (ConsideredVisible(child))
                    {
                        double size = getSize(child);
                        list.Add(new AccumulatedPosition { Position = position - size, Element = child, Size = size });
                        position -= (size + gap);
                    }
                    else
                    {
                        // Absent children sit at the current edge with zero length and do not move
                        // it.
                        list.Add(new AccumulatedPosition { Position = position, Element = child, Size = 0.0 });
                    }
                }
            }
            finalPosition = position;
            return list;
        }

        /// <summary>
        /// Collapsed children are always absent, while Hidden ones count as present unless the
        /// zero-size rule applies. With that rule on, a child whose desired main-axis length is
        /// zero is also absent, so this must be called after the child has been measured.
        /// </summary>
        private bool ConsideredVisible(UIElement child)
        {
            if (omitGapForZeroSizedItemsCache)
            {
                if (Orientation == Orientation.Horizontal)
                {
                    return child.Visibility != Visibility.Collapsed && child.DesiredSize.Width > 0.0;
                }
                else
                {
                    return child.Visibility != Visibility.Collapsed && child.DesiredSize.Height > 0.0;
                }
            }
            else
            {
                return child.Visibility != Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Fill children count as auto-sized only while the main axis has infinite space; all other
        /// positionings always do.
        /// </summary>
        private bool IsAutoSized(UIElement child)
        {
            switch (Orientation)
            {
                case Orientation.Horizontal:
                    return !starSizeAvailable || GetHorizontalPositioning(child) != TelvimexHorizontalControlPositioning.Fill;
                case Orientation.Vertical:
                    return !starSizeAvailable || GetVerticalPositioning(child) != TelvimexVerticalControlPositioning.Fill;
                default:
                    throw new InvalidOperationException();
            }
        }

        private bool IsStarSized(UIElement child)
        {
            return !IsAutoSized(child);
        }

        #region Alignment

        /// <summary>
        /// Used for either axis: computes the offset and length within availableHeight. Example,
        /// available 40 and control 20: Center gives offset 10, RightOrBottom gives 20, and Stretch
        /// gives offset 0 with length 40. A control larger than the space gets a negative offset
        /// under Center and RightOrBottom.
        /// </summary>
        private static Arrangement VerticallyAlign(double availableHeight, double controlHeight, Alignment alignment)
        {
            switch (alignment)
            {
                case Alignment.LeftOrTop:
                    return new Arrangement { Offset = 0.0, Size = controlHeight };
                case Alignment.RightOrBottom:
                    return new Arrangement { Offset = availableHeight - controlHeight, Size = controlHeight };
                case Alignment.Center:
                    return new Arrangement { Offset = (availableHeight - controlHeight) / 2, Size = controlHeight };
                case Alignment.Stretch:
                    return new Arrangement { Offset = 0.0, Size = availableHeight };
                default:
                    throw new InvalidOperationException("Invalid alignment");
            }
        }

        #endregion
    }
}
