/*
 * Builds the callout body in code and binds it to the CalloutViewModel found in its data context,
 * with a converter that maps the zero-margin flag to a margin. A separate static class creates the
 * opacity storyboards for toast callouts. These are a delayed fade-out, an immediate fade-in on
 * mouse over, and a delayed fade-out after the mouse leaves.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Telvimex.LabCore.UI.Controls.CalloutService
{
    /// <summary>
    /// The body of a callout (registered as view "CalloutView"): a bordered box showing the
    /// <see cref="CalloutViewModel"/> content, with a close button while the model shows it.
    /// </summary>
    [View("CalloutView")]
    public class CalloutView : UserControl
    {
        public CalloutView()
        {
            var content = new ContentPresenter();
            content.SetBinding(ContentPresenter.ContentProperty, new Binding("Content"));
            content.SetBinding(MarginProperty, new Binding("UseZeroMargin") { Converter = new MarginConverter() });

            // Focusable is false, so pressing the close button does not take keyboard focus away
            // from the content.
            var close = new Button { Content = "\u2715", HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Top, Padding = new Thickness(4, 0, 4, 0), Focusable = false };
            close.SetBinding(Button.CommandProperty, new Binding("CloseCommand"));
            close.SetBinding(VisibilityProperty, new Binding("CloseButtonVisible") { Converter = new BooleanToVisibilityConverter() });

            var branded = new ContentPresenter();
            branded.SetBinding(ContentPresenter.ContentProperty, new Binding("BrandedBackground"));

            // Children added later draw on top: the branded background lies beneath the content,
            // and the close button sits above both in the top-right corner.
            var grid = new Grid();
            grid.Children.Add(branded);
            grid.Children.Add(content);
            grid.Children.Add(close);

            var border = new Border
            {
                Child = grid,
                BorderThickness = new Thickness(1),
                BorderBrush = Brushes.Gray,
                Background = Brushes.White,
            };
            // These bindings replace the local brushes. TargetNullValue gives white when
            // Background is null because no BackgroundColor is set, and FallbackValue covers a
            // missing data context or property.
            border.SetBinding(Border.BackgroundProperty, new Binding("Background") { FallbackValue = Brushes.White, TargetNullValue = Brushes.White });
            border.SetBinding(Border.BorderBrushProperty, new Binding("BorderBrush") { FallbackValue = Brushes.Gray, TargetNullValue = Brushes.Gray });
            Content = border;
        }

        private sealed class MarginConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // True gives no margin; false or any non-bool value gives 12 on each side.
                return value is bool && (bool)value ? new Thickness() : new Thickness(12);
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // The margin binding is only used one way, so converting back is not supported.
                throw new NotSupportedException();
            }
        }
    }

    /// <summary>The animations of toast callouts: fading out after their time, and back in on mouse over.</summary>
    public static class CalloutStoryboards
    {
        /// <summary>
        /// Each fade lasts 500 ms after its begin delay.
        /// </summary>
        private static readonly TimeSpan FadeDuration = TimeSpan.FromMilliseconds(500);

        /// <summary>Waits the toast interval (ms), then fades the element out.</summary>
        public static Storyboard GetFadeOutStoryboard(double toastInterval, UIElement target)
        {
            // Example: with toastInterval 3000, opacity stays at 1 for 3 s, then falls to 0
            // between 3 s and 3.5 s.
            return CreateFade(target, 1, 0, TimeSpan.FromMilliseconds(toastInterval));
        }

        /// <summary>Shows the element fully again.</summary>
        public static Storyboard GetMouseOverStoryboard(UIElement target)
        {
            // A null From starts at the current opacity, so a half-faded toast returns to full
            // opacity over 500 ms without a jump.
            return CreateFade(target, null, 1, TimeSpan.Zero);
        }

        /// <summary>After the mouse left: waits the toast interval (ms), then fades the element out.</summary>
        public static Storyboard GetFadeOutWhenMouseLeaveStoryboard(double toastInterval, UIElement target)
        {
            return CreateFade(target, null, 0, TimeSpan.FromMilliseconds(toastInterval));
        }

        private static Storyboard CreateFade(UIElement target, double? from, double to, TimeSpan beginTime)
        {
            Guard.ArgumentIsNotNull(target, () => target);
            // BeginTime delays the start of the animation within the storyboard, and the animation
            // targets the element's Opacity.
            var animation = new DoubleAnimation { From = from, To = to, Duration = FadeDuration, BeginTime = beginTime };
            Storyboard.SetTarget(animation, target);
            Storyboard.SetTargetProperty(animation, new PropertyPath(UIElement.OpacityProperty));
            var storyboard = new Storyboard();
            storyboard.Children.Add(animation);
            return storyboard;
        }
    }
}
