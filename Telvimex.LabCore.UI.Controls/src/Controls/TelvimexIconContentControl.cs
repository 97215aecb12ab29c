using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Controls.Controls.Internal;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Represents a control with a single content of
    /// any type that has an icon.
    /// </summary>
    public class TelvimexIconContentControl : ContentControl
    {
        #region Static

        #region Fields

        /// <summary>
        /// Identifies the <see cref="Icon"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IconProperty;

        /// <summary>
        /// Identifies the <see cref="IconSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IconSizeProperty;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Registers the properties and overrides defaults once for this type before any instance
        /// exists.
        /// </summary>
        static TelvimexIconContentControl()
        {
            IconProperty = DependencyProperty.Register("Icon", typeof(Style), typeof(TelvimexIconContentControl));
            // IconSize defaults to 0.0 and has no coercion or validation, so negative values are
            // stored as given.
            IconSizeProperty = DependencyProperty.Register("IconSize", typeof(double), typeof(TelvimexIconContentControl), new PropertyMetadata(0.0));
            // Points the default style key at this type so its own theme style is used instead of
            // ContentControl's.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexIconContentControl), new FrameworkPropertyMetadata(typeof(TelvimexIconContentControl)));
            // The control itself takes no tab stop or focus, so keyboard focus goes to the content
            // inside it.
            IsTabStopProperty.OverrideMetadata(typeof(TelvimexIconContentControl),
                new FrameworkPropertyMetadata(BooleanBoxes.FalseBox));
            FocusableProperty.OverrideMetadata(typeof(TelvimexIconContentControl),
                new FrameworkPropertyMetadata(BooleanBoxes.FalseBox));

            // Foreground defaults to the system control text brush and is inherited, so child
            // elements pick it up unless they set their own.
            ForegroundProperty.OverrideMetadata(typeof(TelvimexIconContentControl),
                new FrameworkPropertyMetadata(SystemColors.ControlTextBrush,
                    FrameworkPropertyMetadataOptions.Inherits));
        }        

        #endregion Constructors        

        #endregion Static        

        #region Properties

        /// <summary>
        /// Gets or sets a <see cref="Style"/> in special circumstance.
        /// </summary>
        public Style Icon
        {
            // Icon is a Style applied to the icon, not an image; it is null until set.
            get { return (Style)this.GetValue(IconProperty); }
            set { this.SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Gets or sets the size of the <see cref="Icon"/>.
        /// </summary>
        public double IconSize
        {
            get { return (double)this.GetValue(IconSizeProperty); }
            set { this.SetValue(IconSizeProperty, value); }
        }

        #endregion Properties        
    }
}
