/*
 * Separator that adds an orientation, a line size and a separate margin for each orientation as
 * dependency properties, so styles can set them and bindings can target them. It registers its own
 * default style key, so a style keyed on this type is used instead of the base Separator's.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class TelvimexSeparator : Separator
    {

        /// <summary>
        /// Defaults to Horizontal.
        /// </summary>
        public static readonly  DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(TelvimexSeparator), new PropertyMetadata(Orientation.Horizontal));
        /// <summary>
        /// The cast makes the default a boxed double; a boxed int would not match the property
        /// type, and registration would reject it.
        /// </summary>
        public static readonly DependencyProperty LineSizeProperty = DependencyProperty.Register("LineSize", typeof(double), typeof(TelvimexSeparator), new PropertyMetadata((double)1));
        /// <summary>
        /// Both margin properties are registered without an explicit default value.
        /// </summary>
        public static readonly DependencyProperty HorizontalOrientationMarginProperty = DependencyProperty.Register("HorizontalOrientationMargin", typeof(Thickness), typeof(TelvimexSeparator), new PropertyMetadata());
        public static readonly DependencyProperty VerticalOrientationMarginProperty = DependencyProperty.Register("VerticalOrientationMargin", typeof(Thickness), typeof(TelvimexSeparator), new PropertyMetadata());

        static TelvimexSeparator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexSeparator), new FrameworkPropertyMetadata(typeof(TelvimexSeparator)));
        }


        public Orientation Orientation
        {
            get { return (Orientation) GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty,value); }
        }

        public double LineSize
        {
            get { return (double) GetValue(LineSizeProperty); }
            set { SetValue(LineSizeProperty,value); }
        }

        public Thickness HorizontalOrientationMargin
        {
            get { return (Thickness) GetValue(HorizontalOrientationMarginProperty); }
            set { SetValue(HorizontalOrientationMarginProperty,value); }
        }

        public Thickness VerticalOrientationMargin
        {
            get { return (Thickness) GetValue(VerticalOrientationMarginProperty); }
            set { SetValue(VerticalOrientationMarginProperty,value); }
        }
    }
}
