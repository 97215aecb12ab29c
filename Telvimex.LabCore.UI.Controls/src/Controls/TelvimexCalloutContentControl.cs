/*
 * Sizes callout content to a preferred width and height where the offered space allows, and
 * carries header and scroll bar settings for its template.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// The content of a callout with a header (title), its own close button and scrolling. The
    /// preferred size is the size the content gets when the screen allows it.
    /// </summary>
    public class TelvimexCalloutContentControl : HeaderedContentControl
    {
        /// <summary>
        /// NaN, the default, means no preferred width: the content is measured against whatever
        /// width is offered.
        /// </summary>
        public static readonly DependencyProperty PreferredWidthProperty =
            DependencyProperty.Register("PreferredWidth", typeof(double), typeof(TelvimexCalloutContentControl), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty PreferredHeightProperty =
            DependencyProperty.Register("PreferredHeight", typeof(double), typeof(TelvimexCalloutContentControl), new PropertyMetadata(double.NaN));

        /// <summary>
        /// Both scroll bar settings default to Auto and carry no logic in this class, only values
        /// for the template and styles to read.
        /// </summary>
        public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty =
            DependencyProperty.Register("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(TelvimexCalloutContentControl), new PropertyMetadata(ScrollBarVisibility.Auto));

        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty =
            DependencyProperty.Register("VerticalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(TelvimexCalloutContentControl), new PropertyMetadata(ScrollBarVisibility.Auto));

        static TelvimexCalloutContentControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexCalloutContentControl), new FrameworkPropertyMetadata(typeof(TelvimexCalloutContentControl)));
        }

        public double PreferredWidth
        {
            get { return (double)GetValue(PreferredWidthProperty); }
            set { SetValue(PreferredWidthProperty, value); }
        }

        public double PreferredHeight
        {
            get { return (double)GetValue(PreferredHeightProperty); }
            set { SetValue(PreferredHeightProperty, value); }
        }

        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get { return (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty); }
            set { SetValue(HorizontalScrollBarVisibilityProperty, value); }
        }

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get { return (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty); }
            set { SetValue(VerticalScrollBarVisibilityProperty, value); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // Each preferred size caps the constraint but never raises it: PreferredWidth 400
            // under a 300-wide constraint measures at 300, and under an unbounded (infinite)
            // constraint at 400. The returned size is what the base measure reports for that
            // capped size, so content smaller than the preference stays smaller.
            var size = new Size(
                double.IsNaN(PreferredWidth) ? constraint.Width : System.Math.Min(PreferredWidth, constraint.Width),
                double.IsNaN(PreferredHeight) ? constraint.Height : System.Math.Min(PreferredHeight, constraint.Height));
            return base.MeasureOverride(size);
        }
    }
}
