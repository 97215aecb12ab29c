/*
 * Base element for glow and shadow effects that strokes rounded-rectangle outlines, without fill,
 * using a theme-dependent one-pixel pen. Subclasses call DrawShadowLayer once per layer, and each
 * corner radius is reduced by that layer's offset. GenerateGeometry turns a rectangle and four
 * radii into a path of lines and clockwise arcs and can leave the bottom edge open. The element is
 * cached as a bitmap and excluded from hit testing by default.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Telvimex.LabCore.UI.Controls.Controls.Internal;
using Telvimex.LabCore.UI.Parameterization;
using Telvimex.LabCore.UI.Parameterization.Mapping;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    ///     Base class that draws a glow or outer shadow.
    /// </summary>
    public abstract class TelvimexShadowBase : FrameworkElement
    {
        /// <summary>
        /// The static pens are frozen in the static constructor so every instance can share them.
        /// </summary>
        private static readonly Pen RegularPen = new Pen { Brush = new SolidColorBrush(VsgColorMapping.C10), Thickness = 1 };
        private static readonly Pen DarkPen = new Pen { Brush = new SolidColorBrush(VsgColorMapping.DC13), Thickness = 1 };
        public static readonly DependencyProperty CornerRadiusProperty;

        static TelvimexShadowBase()
        {
            RegularPen.Freeze();
            DarkPen.Freeze();
            // AffectsRender makes a CornerRadius change trigger a redraw.
            CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(TelvimexShadowBase), new FrameworkPropertyMetadata(default(CornerRadius), FrameworkPropertyMetadataOptions.AffectsRender));
            // By default the shadow does not take mouse input from elements beneath it.
            IsHitTestVisibleProperty.OverrideMetadata(typeof(TelvimexShadowBase), new FrameworkPropertyMetadata(BooleanBoxes.FalseBox));
        }

        /// <summary>
        ///     Default constructor
        /// </summary>
        protected TelvimexShadowBase()
        {
            // Caches the rendered layers as a bitmap.
            CacheMode = new BitmapCache();
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        protected static void DrawShadowLayer(DrawingContext drawingContext, bool uniformRadii, bool omitBottom, CornerRadius cornerRadius, int offset, Rect shadowRect)
        {
            Guard.ArgumentIsNotNull(drawingContext, "drawingContext");

            // The Default theme uses the C10 pen; any other theme uses DC13.
            var pen = VsgColorMapping.Instance.Theme == Vsg2015Theme.Default ? RegularPen : DarkPen;
            // The uniform path uses only the TopLeft radius reduced by offset. TopLeft 4 with
            // offset 2 gives radius 2, while offset 6 clamps to 0 and draws a plain rectangle.
            if (uniformRadii && !omitBottom)
            {
                double uniformRadius = Math.Max(0, cornerRadius.TopLeft - offset);

                if (DoubleUtil.IsZero(uniformRadius))
                {
                    drawingContext.DrawRectangle(null, pen, shadowRect);
                }
                else
                {
                    drawingContext.DrawRoundedRectangle(null, pen, shadowRect, uniformRadius, uniformRadius);
                }
            }
            else
            {
                // Each corner shrinks by the layer offset so inner layers follow the outer curve,
                // and no radius goes below zero.
                var insetCornerRadius = new CornerRadius(
                    Math.Max(0, cornerRadius.TopLeft - offset),
                    Math.Max(0, cornerRadius.TopRight - offset),
                    Math.Max(0, cornerRadius.BottomRight - offset),
                    Math.Max(0, cornerRadius.BottomLeft - offset));

                var geometry = new StreamGeometry();
                using (var context = geometry.Open())
                {
                    GenerateGeometry(context, shadowRect, insetCornerRadius, omitBottom);
                }

                geometry.Freeze();
                drawingContext.DrawGeometry(null, pen, geometry);
            }
        }

        protected static Geometry GenerateRoundedRectGeometry(Rect rect, CornerRadius cornerRadius)
        {
            // Produces a closed outline with all four sides, unlike the omitBottom path.
            var geometry = new StreamGeometry();
            using (var ctx = geometry.Open())
            {
                GenerateGeometry(ctx, rect, cornerRadius, false);
            }

            geometry.Freeze();
            return geometry;
        }

        private static void GenerateGeometry(StreamGeometryContext ctx, Rect rect, CornerRadius radius, bool omitBottom)
        {
            // The eight keypoints are the arc endpoints, two per corner. They are computed
            // relative to the rectangle's origin and shifted by rect.TopLeft afterwards.
            var topLeft = new Point(radius.TopLeft, 0);
            var topRight = new Point(rect.Width - radius.TopRight, 0);
            var rightTop = new Point(rect.Width, radius.TopRight);
            var rightBottom = new Point(rect.Width, rect.Height - radius.BottomRight);
            var bottomRight = new Point(rect.Width - radius.BottomRight, rect.Height);
            var bottomLeft = new Point(radius.BottomLeft, rect.Height);
            var leftBottom = new Point(0, rect.Height - radius.BottomLeft);
            var leftTop = new Point(0, radius.TopLeft);

            // check keypoints for overlap and resolve by partitioning down the middle
            if (topLeft.X > topRight.X)
            {
                // When two radii along an edge exceed its length, both endpoints move to a split
                // proportional to the radii: TopLeft 30 and TopRight 10 on width 20 give 30/40*20
                // = 15.
                double halfDistance = (radius.TopLeft / (radius.TopLeft + radius.TopRight)) * rect.Width;
                topLeft.X = halfDistance;
                topRight.X = halfDistance;
            }

            if (rightTop.Y > rightBottom.Y)
            {
                double halfDistance = (radius.TopRight / (radius.TopRight + radius.BottomRight)) * rect.Height;
                rightTop.Y = halfDistance;
                rightBottom.Y = halfDistance;
            }

            if (bottomRight.X < bottomLeft.X)
            {
                double halfDistance = (radius.BottomLeft / (radius.BottomLeft + radius.BottomRight)) * rect.Width;
                bottomRight.X = halfDistance;
                bottomLeft.X = halfDistance;
            }

            if (leftBottom.Y < leftTop.Y)
            {
                double halfDistance = (radius.TopLeft / (radius.TopLeft + radius.BottomLeft)) * rect.Height;
                leftBottom.Y = halfDistance;
                leftTop.Y = halfDistance;
            }

            // The offset places the path inside rect instead of at the origin.
            var offset = new Vector(rect.TopLeft.X, rect.TopLeft.Y);
            topLeft += offset;
            topRight += offset;
            rightTop += offset;
            rightBottom += offset;
            bottomRight += offset;
            bottomLeft += offset;
            leftBottom += offset;
            leftTop += offset;

            // The figure starts at bottomLeft, and isClosed is the inverse of omitBottom, so an
            // open figure lacks exactly the bottom side.
            ctx.BeginFigure(bottomLeft, true, !omitBottom);
            {
                // Arc radii equal the corner's horizontal and vertical extents. When both are zero
                // the arc is skipped, and the following LineTo makes a square corner.
                double width = bottomLeft.X - rect.BottomLeft.X;
                double height = rect.BottomLeft.Y - leftBottom.Y;
                if (!DoubleUtil.IsZero(width) || !DoubleUtil.IsZero(height))
                {
                    ctx.ArcTo(leftBottom, new Size(width, height), 0, false, SweepDirection.Clockwise, true, false);
                }
            }

            ctx.LineTo(leftTop, true, false);

            {
                double width = topLeft.X - rect.TopLeft.X;
                double height = leftTop.Y - rect.TopLeft.Y;
                if (!DoubleUtil.IsZero(width) || !DoubleUtil.IsZero(height))
                {
                    ctx.ArcTo(topLeft, new Size(width, height), 0, false, SweepDirection.Clockwise, true, false);
                }
            }

            // The top edge runs between the two top arcs. Where overlapping radii were split, it
            // has zero length.
            ctx.LineTo(topRight, true, false);

            {
                double width = rect.TopRight.X - topRight.X;
                double height = rightTop.Y - rect.TopRight.Y;
                if (!DoubleUtil.IsZero(width) || !DoubleUtil.IsZero(height))
                {
                    ctx.ArcTo(rightTop, new Size(width, height), 0, false, SweepDirection.Clockwise, true, false);
                }
            }

            ctx.LineTo(rightBottom, true, false);

            {
                double width = rect.BottomRight.X - bottomRight.X;
                double height = rect.BottomRight.Y - rightBottom.Y;
                if (!DoubleUtil.IsZero(width) || !DoubleUtil.IsZero(height))
                {
                    ctx.ArcTo(bottomRight, new Size(width, height), 0, false, SweepDirection.Clockwise, true, false);
                }
            }

            // With omitBottom the path ends at bottomRight, leaving the bottom side undrawn.
            if (!omitBottom)
            {
                ctx.LineTo(bottomLeft, true, false);
            }
        }
    }
}
