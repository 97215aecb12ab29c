/*
 * Places its children in lines along one axis and starts a new line whenever the next child would
 * overflow the available length, or when a child's FlowBreak flags force a break. MeasureOverride
 * rebuilds the list of lines, each holding an inclusive range of child indexes plus its own
 * extent, and ArrangeOverride walks that list to position every child. Arrange therefore depends
 * on the lines produced by the preceding measure. FlowSize lets one code path serve both
 * orientations by naming the axes Flow and Other instead of width and height. Changing
 * Orientation, LineSpacing or a child's FlowBreak invalidates measure so the lines are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class WrappingPanel : Panel
    {
        public WrappingPanel()
        {
        }

        /// <summary>
        /// Defaults to Horizontal, so lines run left to right and stack downwards unless set
        /// otherwise.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(WrappingPanel),
                                        new PropertyMetadata(Orientation.Horizontal, OrientationPropertyChanged));

        public Orientation Orientation { 
            get { return (Orientation)GetValue(OrientationProperty); } 
            set { SetValue(OrientationProperty, value); } 
        }

        /// <summary>
        /// Gap added between consecutive lines on the Other axis; the default of 0 packs lines edge
        /// to edge.
        /// </summary>
        public static readonly DependencyProperty LineSpacingProperty =
            DependencyProperty.Register("LineSpacing", typeof(double), typeof(WrappingPanel),
                                        new PropertyMetadata((double)0, LineSpacingPropertyChanged));

        /// <summary>
        /// LengthConverter lets XAML supply this as a length string with a unit rather than a plain
        /// number.
        /// </summary>
        [TypeConverter(typeof(LengthConverter))]
        public double LineSpacing
        {
            get { return (double)GetValue(LineSpacingProperty); }
            set { SetValue(LineSpacingProperty, value); }
        }

        /// <summary>
        /// Flags read by DetermineLayoutLines: Before ends the line ahead of the element, After
        /// ends it right after it. The default None leaves wrapping to available space alone.
        /// </summary>
        public static readonly DependencyProperty FlowBreakProperty =
            DependencyProperty.RegisterAttached("FlowBreak", typeof(FlowBreaks), typeof(WrappingPanel),
                                                new PropertyMetadata(FlowBreaks.None, FlowBreakPropertyChanged));

        /// <summary>
        /// Overwrites any flags already set, unlike AddFlowBreak, which merges with them.
        /// </summary>
        public static void SetFlowBreak(DependencyObject dependencyObject, FlowBreaks value)
        {
            Guard.ArgumentIsNotNull(dependencyObject, "dependencyObject");

            dependencyObject.SetValue(FlowBreakProperty, value);
        }

        public static void AddFlowBreak(DependencyObject dependencyObject, FlowBreaks value)
        {
            // The new break flags are combined with the existing ones, so Before and After can
            // both be set.
            var flowBreak = GetFlowBreak(dependencyObject);
            SetFlowBreak(dependencyObject, value | flowBreak);
        }

        public static FlowBreaks GetFlowBreak(DependencyObject dependencyObject)
        {
            Guard.ArgumentIsNotNull(dependencyObject, "dependencyObject");

            return (FlowBreaks)dependencyObject.GetValue(FlowBreakProperty);
        }

        /// <summary>
        /// Appending puts the element last in flow order, so it goes on the last line or starts a
        /// new one.
        /// </summary>
        public virtual void AddElement(UIElement element)
        {
            Children.Add(element);
        }

        /// <summary>
        /// Filled by DetermineLayoutLines during measure and read during arrange; the list is
        /// cleared and rebuilt on every measure.
        /// </summary>
        protected IList<LayoutLine> LayoutLines
        {
            get { return layoutLines; }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            return DetermineLayoutLines(availableSize);
        }

        /// <summary>
        /// The panel reports finalSize unchanged; each line is placed at the running Other offset
        /// of all lines above it plus their spacing.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            var totalSize = new FlowSize(Orientation);
            // Flow is the axis that lines grow along; Other is the axis lines stack along.
            totalSize.Flow = (Orientation == Orientation.Horizontal) ? finalSize.Width : finalSize.Height;

            foreach (LayoutLine layoutLine in LayoutLines)
            {
                ArrangeLineControls(layoutLine, totalSize);
                // Empty lines add no spacing.
                totalSize.Other += layoutLine.Size.Other + (layoutLine.Size.Other > 0 ? LineSpacing : 0);
            }

            return finalSize;
        }

        /// <summary>
        /// Children in the line's inclusive index range sit back to back along Flow starting at
        /// offset 0, and each is arranged at its DesiredSize without being stretched.
        /// </summary>
        protected virtual void ArrangeLineControls(LayoutLine layoutLine, FlowSize totalSize)
        {
            Guard.ArgumentIsNotNull(layoutLine, "layoutLine");
            Guard.ArgumentIsNotNull(totalSize, "totalSize");

            var thisLineOffset = new FlowSize(Orientation);

            for (int i = layoutLine.FirstChildIndex; i <= layoutLine.LastChildIndex; i++)
            {
                UIElement childElement = Children[i];

                var elementLayout = new FlowSize(Orientation)
                {
                    Flow = thisLineOffset.Flow,
                    Other = totalSize.Other,
                };

                var childElementSize = new FlowSize(Orientation, childElement.DesiredSize);

                var frameworkElement = childElement as FrameworkElement;

                if (frameworkElement != null)
                {
                    double alignmentOffset = 0; 

                    if (frameworkElement.VerticalAlignment == VerticalAlignment.Center)
                    {
                        // Alignment is checked through VerticalAlignment whatever the orientation;
                        // for example a line 30 tall holding a child 20 tall gives a centre offset
                        // of 5.
                        alignmentOffset = (layoutLine.Size.Other - childElementSize.Other) / 2;
                    }
                    else if (frameworkElement.VerticalAlignment == VerticalAlignment.Bottom)
                    {
                        alignmentOffset = (layoutLine.Size.Other - childElementSize.Other);
                    }

                    elementLayout.Other += alignmentOffset;
                }

                childElement.Arrange(new Rect(elementLayout.ToPoint(), childElement.DesiredSize));
                thisLineOffset.Flow += childElementSize.Flow;
            }
        }

        protected virtual Size DetermineLayoutLines(Size availableSize)
        {
            LayoutLines.Clear();

            var totalSize = new FlowSize(Orientation);
            var lineSize = new FlowSize(Orientation);
            var availableSizeFS = new FlowSize(Orientation, availableSize);

            int layoutChildIndex = 0;
            foreach (UIElement childElement in Children)
            {
                FlowBreaks flowBreak = GetFlowBreak(childElement);
                if ((flowBreak & FlowBreaks.Before) == FlowBreaks.Before)
                {
                    // A Before break ends the current line at the previous child, so this child
                    // starts a new line.
                    NewLayoutLine(lineSize, totalSize, layoutChildIndex - 1);
                }

                // Children are measured against the panel's full available size, not against the
                // space left on the line.
                childElement.Measure(availableSize);
                var childDesiredSize = new FlowSize(Orientation, childElement.DesiredSize);

                // A child wider than the whole line still gets a line of its own, even though it
                // overflows.
                if (lineSize.Flow + childDesiredSize.Flow > availableSizeFS.Flow)
                {
                    NewLayoutLine(lineSize, totalSize, layoutChildIndex - 1);
                    // lineSize now refers to this child's own FlowSize, which becomes the new open
                    // line; the object cleared by NewLayoutLine is dropped.
                    lineSize = childDesiredSize;
                }
                else
                {
                    lineSize.Flow += childDesiredSize.Flow;
                    // A line's Other extent is that of its tallest child.
                    lineSize.Other = Math.Max(lineSize.Other, childDesiredSize.Other);
                }

                if ((flowBreak & FlowBreaks.After) == FlowBreaks.After)
                {
                    // The line closes at this child's index, so the child stays on it and the next
                    // one starts a new line.
                    NewLayoutLine(lineSize, totalSize, layoutChildIndex);
                }

                ++layoutChildIndex;
            }

            // The last, still open line is closed at the last child.
            NewLayoutLine(lineSize, totalSize, Children.Count - 1);

            if (LayoutLines.Count > 0)
            {
                // NewLayoutLine adds LineSpacing after every line, so the trailing spacing is
                // removed here.
                totalSize.Other -= LineSpacing;
            }

            return totalSize.ToSize();
        }

        /// <summary>
        /// A line is recorded only when it has a nonzero Other extent; lineSize is always cleared,
        /// and totalSize is updated in place.
        /// </summary>
        protected void NewLayoutLine(FlowSize lineSize, FlowSize totalSize, int lastChildIndex)
        {
            Guard.ArgumentIsNotNull(lineSize, "lineSize");
            Guard.ArgumentIsNotNull(totalSize, "totalSize");

            // When a line is skipped here, its children are not lost from the next line's range,
            // because FirstChildIndex is taken from the last recorded line rather than from the
            // skipped one.
            if (lineSize.Other > 0.0)
            {
                // A copy is stored because lineSize is cleared at the end of this method and may
                // be reused by the caller.
                var thisLayoutLine = new LayoutLine { Size = new FlowSize(lineSize) };

                if (LayoutLines.Count > 0)
                {
                    // The first line keeps FirstChildIndex at 0; later lines start right after the
                    // previous line ended.
                    thisLayoutLine.FirstChildIndex = LayoutLines[LayoutLines.Count - 1].LastChildIndex + 1;
                }

                thisLayoutLine.LastChildIndex = lastChildIndex;
                LayoutLines.Add(thisLayoutLine);

                // The panel's Flow extent is that of its longest line.
                totalSize.Flow = Math.Max(totalSize.Flow, lineSize.Flow);
                totalSize.Other += lineSize.Other + LineSpacing;
            }

            // Clearing changes the caller's own object, so after this call the caller's lineSize
            // holds an empty line ready for the next child.
            lineSize.Clear();
        }

        private static void OrientationPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var wrappingPanel = obj as WrappingPanel;
            if (wrappingPanel != null)
            {
                wrappingPanel.InvalidateMeasure();
            }
        }

        private static void LineSpacingPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var wrappingPanel = obj as WrappingPanel;
            if (wrappingPanel != null)
            {
                wrappingPanel.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Only a FrameworkElement's logical Parent gets remeasured, whatever kind of panel it is.
        /// </summary>
        private static void FlowBreakPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Attached to a child, so the child's parent is the panel whose lines must be rebuilt.
            var element = obj as FrameworkElement;
            if (element != null)
            {
                var parent = element.Parent as UIElement;
                if (parent != null)
                {
                    parent.InvalidateMeasure();
                }
            }
        }

        /// <summary>
        /// One line of the layout: FirstChildIndex and LastChildIndex are both inclusive indexes
        /// into Children, and Size holds the line's Flow length and Other extent.
        /// </summary>
        protected class LayoutLine
        {
            public FlowSize Size { get; set; }
            public int FirstChildIndex { get; set; }
            public int LastChildIndex { get; set; }
        }

        /// <summary>
        /// Size expressed along the layout axes: for Horizontal, Flow is width and Other is height;
        /// for Vertical the two are swapped.
        /// </summary>
        protected class FlowSize
        {
            public FlowSize(Orientation orientation)
            {
                this.Orientation = orientation;
            }

            public FlowSize(Orientation orientation, Size size)
                : this(orientation)
            {
                FromSize(size);
            }

            /// <summary>
            /// Copies the orientation and both extents, so later changes to the source do not
            /// affect the copy.
            /// </summary>
            public FlowSize(FlowSize flowSize)
            {
                Guard.ArgumentIsNotNull(flowSize, "flowSize");

                Orientation = flowSize.Orientation;
                Flow = flowSize.Flow;
                Other = flowSize.Other;
            }

            public Orientation Orientation { get; private set; }
            public double Flow { get; set; }
            public double Other { get; set; }

            /// <summary>
            /// Maps a Size onto the axes for this orientation; for Vertical, a 30x50 size gives
            /// Flow 50 and Other 30.
            /// </summary>
            public void FromSize(Size size)
            {
                bool isHorizontal = IsHorizontal;
                Flow = isHorizontal ? size.Width : size.Height;
                Other = isHorizontal ? size.Height : size.Width;
            }

            /// <summary>
            /// Inverse of FromSize, so a round trip through FromSize and ToSize returns the same
            /// width and height.
            /// </summary>
            public Size ToSize()
            {
                bool isHorizontal = IsHorizontal;
                return new Size(isHorizontal ? Flow : Other, isHorizontal ? Other : Flow);
            }

            /// <summary>
            /// Same axis mapping as ToSize, giving the point at Flow along the line and Other
            /// across lines.
            /// </summary>
            public Point ToPoint()
            {
                bool isHorizontal = IsHorizontal;
                return new Point(isHorizontal ? Flow : Other, isHorizontal ? Other : Flow);
            }

            public void Clear()
            {
                Flow = Other = 0.0;
            }

            private bool IsHorizontal
            {
                get { return Orientation == Orientation.Horizontal; }
            }
        }

        /// <summary>
        /// Backing list for LayoutLines; the instance is kept for the panel's lifetime and only its
        /// contents change.
        /// </summary>
        private readonly List<LayoutLine> layoutLines = new List<LayoutLine>();
    }
}
