using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    ///     Displays a simple drop shadow from the specified color (black by default).
    ///     The shadow can be oriented in all 4 directions.
    /// </summary>
    public class TelvimexLineShadow : StackPanel
    {
        /// <summary>
        /// Plain fields rather than dependency properties. Every setter rebuilds all child lines at
        /// once, so these values do not support binding, styling or animation.
        /// </summary>
        private Color color;
        private double endOpacity;
        private ShadowOrientation orientation;
        private int shadowDepth;
        private double startOpacity;

        /// <summary>
        ///     Initializes a new instance of the <see cref="TelvimexLineShadow" /> class.
        /// </summary>
        public TelvimexLineShadow()
        {
            // Setting Color and StartOpacity each trigger a rebuild. At that point ShadowDepth is
            // still zero, so no lines are created yet.
            Color = Colors.Black;
            StartOpacity = 0.2;
        }

        /// <summary>
        ///     Gets or sets the orientation of the shadow.
        /// </summary>
        /// <value>
        ///     The shadow's orientation.
        /// </value>
        public ShadowOrientation ShadowOrientation
        {
            get { return orientation; }
            set
            {
                orientation = value;
                UpdateShadow();
            }
        }

        /// <summary>
        ///     Gets or sets the depth.
        /// </summary>
        /// <value>
        ///     The depth.
        /// </value>
        public int ShadowDepth
        {
            get { return shadowDepth; }
            set
            {
                shadowDepth = value;
                UpdateShadow();
            }
        }

        /// <summary>
        ///     Gets or sets the color.
        /// </summary>
        /// <value>
        ///     The color.
        /// </value>
        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                UpdateShadow();
            }
        }

        /// <summary>
        ///     Gets or sets the start opacity.
        /// </summary>
        /// <value>
        ///     The opacity.
        /// </value>
        public double StartOpacity
        {
            get { return startOpacity; }
            set
            {
                startOpacity = value;
                UpdateShadow();
            }
        }

        /// <summary>
        ///     Gets or sets the end opacity.
        /// </summary>
        /// <value>
        ///     The end opacity.
        /// </value>
        public double EndOpacity
        {
            get { return endOpacity; }
            set
            {
                endOpacity = value;
                UpdateShadow();
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A StackPanel normally has no template, so this rebuild only happens if a template is
            // actually applied.
            UpdateShadow();
        }

        /// <summary>
        ///     Creates a subtle drowp shadow using lines.
        /// </summary>
        private void UpdateShadow()
        {
            // Clear items
            Children.Clear();

            // With ShadowDepth zero this divides by zero and gives an infinite or NaN step. The
            // loop then creates no lines, so nothing uses the step.
            double opacityStep = (StartOpacity - EndOpacity)/ShadowDepth;

            bool useHorizontalMode = ShadowOrientation == ShadowOrientation.Left ||
                                     ShadowOrientation == ShadowOrientation.Right;
            // Left and Right shadows stack vertical lines side by side. Top and Bottom shadows
            // stack horizontal lines one above another.
            Orientation = useHorizontalMode ? Orientation.Horizontal : Orientation.Vertical;

            // Create a solid brush
            var brush = new SolidColorBrush(Color);

            for (int i = 0; i < ShadowDepth; i++)
            {
                // A unit line stretched to fill its slot. Each line is one layout-rounded stroke
                // wide and spans the panel's cross axis.
                var line = new Line
                {
                    X1 = 0,
                    Y1 = 0,
                    X2 = useHorizontalMode ? 0 : 1,
                    Y2 = useHorizontalMode ? 1 : 0,
                    Stretch = Stretch.Fill,
                    UseLayoutRounding = true,
                };

                if (useHorizontalMode)
                {
                    line.VerticalAlignment = VerticalAlignment.Stretch;
                }
                else
                {
                    line.HorizontalAlignment = HorizontalAlignment.Stretch;
                }

                line.StrokeStartLineCap = PenLineCap.Square;
                line.StrokeEndLineCap = PenLineCap.Square;
                line.Stroke = brush;
                // The opacity ramp is reversed for Top and Left, so the darkest line is always the
                // last child, next to the shadowed edge. Example: depth 4, start 0.2, end 0 gives
                // 0.05, 0.10, 0.15, 0.20 for Top or Left, and 0.20, 0.15, 0.10, 0.05 for Bottom or
                // Right.
                if (ShadowOrientation == ShadowOrientation.Top || ShadowOrientation == ShadowOrientation.Left)
                {
                    line.Opacity = EndOpacity + (i + 1)*opacityStep;
                }
                else
                {
                    line.Opacity = StartOpacity - i*opacityStep;
                }

                Children.Add(line);
            }
        }
    }
}
