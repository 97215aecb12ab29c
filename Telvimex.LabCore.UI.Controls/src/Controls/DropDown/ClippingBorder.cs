/*
 * Clips the control's content to the inner edge of a rounded border. The template must contain
 * PART_ClippingBorder and PART_ContentPresenter, and OnApplyTemplate throws a XamlParseException
 * if either is missing. On each size change, OnSizeChanged extends the presenter outward by
 * BorderThickness and pulls the clipping border inward by the same amount. It then clips to the
 * area inside the border: a rounded rectangle when all four radii match, otherwise the path built
 * by DrawClip. The size handler uses both template parts, so it needs the template to be applied
 * first.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Telvimex.LabCore.UI.Controls.Controls.DropDown
{
    public class ClippingBorder : ContentControl
    {
        static ClippingBorder()
        {
            // There is no change callback, so changing only CornerRadius does not rebuild the clip
            // until the next size change.
            CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(ClippingBorder), new PropertyMetadata(new CornerRadius()));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ClippingBorder), new FrameworkPropertyMetadata(typeof(ClippingBorder)));
        }

        public ClippingBorder()
        {
            SizeChanged += OnSizeChanged;
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public static readonly DependencyProperty CornerRadiusProperty;

        private Border clippingBorder;
        private ContentPresenter contentPresenter;

        public override void OnApplyTemplate()
        {
            clippingBorder = GetTemplateChild("PART_ClippingBorder") as Border;
            contentPresenter = GetTemplateChild("PART_ContentPresenter") as ContentPresenter;

            if (clippingBorder == null)
            {
                throw new XamlParseException("Could not find [PART_ClippingBorder]");
            }

            if (contentPresenter == null)
            {
                throw new XamlParseException("Could not find [PART_ContentPresenter]");
            }
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs sizeChangedEventArgs)
        {
            // Calculate mainBorders real size
            double actualWidth = ActualWidth - (BorderThickness.Left + BorderThickness.Right);
            // For example, an ActualWidth of 100 with a BorderThickness of 2 on each side gives a
            // clip width of 96.
            double actualHeight = ActualHeight - (BorderThickness.Top + BorderThickness.Bottom);

            // Add margin so clip can be extended beyond the border
            contentPresenter.Margin = new Thickness(-BorderThickness.Left, -BorderThickness.Top,
                -BorderThickness.Right,
                -BorderThickness.Bottom);

            // Add margin to clip at the inner border
            clippingBorder.Margin = new Thickness(BorderThickness.Left, BorderThickness.Top, BorderThickness.Right,
                BorderThickness.Bottom);

            // The comparison is exact. Radii 4,4,4,4 use the rounded rectangle, while 4,4,0,0 go
            // to DrawClip.
            if (CornerRadius.BottomLeft == CornerRadius.BottomRight && CornerRadius.TopLeft == CornerRadius.TopRight &&
                CornerRadius.TopLeft == CornerRadius.BottomLeft) // is uniform
            {
                clippingBorder.Clip =
                    DrawSimpleClip(new Rect(new Size(actualWidth, actualHeight)), CornerRadius.TopLeft);
            }
            else
            {
                clippingBorder.Clip = DrawClip(new Rect(new Size(actualWidth, actualHeight)), CornerRadius);
            }
        }

        private static RectangleGeometry DrawSimpleClip(Rect rect, double cornerRadius)
        {
            return new RectangleGeometry(rect, cornerRadius, cornerRadius);
        }

        /// <summary>
        /// Builds one closed, filled figure, drawn clockwise. It starts on the left edge just below
        /// the top-left corner and alternates a 90-degree arc per corner with a straight edge. Each
        /// corner's arc size is that corner's radius. The figure's automatic close draws the
        /// remaining left edge back to the start.
        /// </summary>
        private static PathGeometry DrawClip(Rect rect, CornerRadius cornerRadius)
        {
            StreamGeometry geometry = new StreamGeometry();

            PathGeometry uiElementClip = new PathGeometry();

            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(rect.TopLeft + new Vector(0, cornerRadius.TopLeft), true, true);
                context.ArcTo(new Point(rect.TopLeft.X + cornerRadius.TopLeft, rect.TopLeft.Y),
                    new Size(cornerRadius.TopLeft, cornerRadius.TopLeft), 90, false,
                    SweepDirection.Clockwise, true, true);
                context.LineTo(rect.TopRight - new Vector(cornerRadius.TopRight, 0), true, true);
                context.ArcTo(new Point(rect.TopRight.X, rect.TopRight.Y + cornerRadius.TopRight),
                    new Size(cornerRadius.TopRight, cornerRadius.TopRight), 90, false,
                    SweepDirection.Clockwise, true, true);
                context.LineTo(rect.BottomRight - new Vector(0, cornerRadius.BottomRight), true, true);
                context.ArcTo(new Point(rect.BottomRight.X - cornerRadius.BottomRight, rect.BottomRight.Y),
                    new Size(cornerRadius.BottomRight, cornerRadius.BottomRight), 90, false,
                    SweepDirection.Clockwise, true, true);
                context.LineTo(rect.BottomLeft + new Vector(cornerRadius.BottomLeft, 0), true, true);
                context.ArcTo(new Point(rect.BottomLeft.X, rect.BottomLeft.Y - cornerRadius.BottomLeft),
                    new Size(cornerRadius.BottomLeft, cornerRadius.BottomLeft), 90, false,
                    SweepDirection.Clockwise, true, true);
            }

            // Freezing makes the stream geometry read-only before it is wrapped in the returned
            // PathGeometry.
            geometry.Freeze();

            uiElementClip.AddGeometry(geometry);

            return uiElementClip;
        }
    }
}
