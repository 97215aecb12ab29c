/*
 * Expander with a CornerRadius dependency property and its own default style key; when
 * FocusCapture is true, losing focus first calls UITools.TrackFocus on the control.
 */
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class TelvimexExpander : Expander
    {
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(TelvimexExpander), new PropertyMetadata(default(CornerRadius)));

        static TelvimexExpander()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexExpander), new FrameworkPropertyMetadata(typeof(TelvimexExpander)));
        }

        public TelvimexExpander()
        {
            // Off by default, so a new expander hands lost focus straight to the base handler.
            FocusCapture = false;
        }


        public bool FocusCapture { get; set; }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // TrackFocus is called before base.OnLostFocus runs.
            if (FocusCapture)
            {
                UITools.TrackFocus(this);
            }
            base.OnLostFocus(e);
        }
    }
}
