/*
 * Routes mouse input to virtual keyboard keys; an IMouseEventCapture service reports the input as
 * main-window coordinates. AddMouseCaptureEvent stores the keyboard control and, when the service
 * resolves, registers a left-button-down handler that locks the current window and passes
 * ProcessKeyEvent to the service as its callback. ProcessKeyEvent first releases any key pressed
 * earlier. Then, for a press inside the keyboard's bounds, it hit-tests the main window and
 * presses the nearest KeyControl ancestor of the first visible clickable element. That key is kept
 * in captureKey until the next event, and key handlers are queued on the UI dispatcher rather than
 * called directly.
 */
using System;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.UI.Controls.Tools;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Views
{
    internal class KeyboardMouseEventCaptureHandler
    {
        /// <summary>
        /// Stays null when there is no locator or no registered service; then no handler is
        /// attached and ProcessKeyEvent is never registered.
        /// </summary>
        private IMouseEventCapture eventCapture;

        #region Non public and readonly fields

        private KeyControl captureKey;
        private UserControl keyboard;

        #endregion

        #region Non public methods

        public void AddMouseCaptureEvent(UserControl keyboardControl)
        {
            this.keyboard = keyboardControl;
            var serviceLocator = ServiceLocator.Current;
            if (serviceLocator != null)
            {
                this.eventCapture = serviceLocator.TryResolve<IMouseEventCapture>();
            }
            if (this.eventCapture != null)
            {
                // Passing true means the handler also fires for clicks that a child element
                // already marked as handled.
                this.keyboard.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.MouseLeftButtonDownHandler), true);
                this.eventCapture.Reset(ProcessKeyEvent);
            }
        }

        private void MouseLeftButtonDownHandler(object sender, MouseButtonEventArgs e)
        {
            this.eventCapture.LockCurrentWindow();
        }

        /// <summary>
        /// Only canvases under a popup whose ancestor control's type name ends in AutoCompleteBox
        /// can be rejected. The popup's root Canvas always is. When that root's first Canvas child
        /// has a solid brush, every such canvas is rejected except that first child, and it too is
        /// rejected if its color is transparent. All other elements count as clickable.
        /// </summary>
        private static bool IsClickableElement(UIElement element)
        {
            //Most popup children can be clicked, except those canvases whose background color are transparent, since this black popup may have
            //less width and height compared with the form window, which may cover the area that should be cover by the web dropdown element.
            var canvas = element as Canvas;
            if (canvas != null)
            {
                var popup = element.GetFirstParentOfType<Popup>();
                if (popup != null)
                {
                    //Only the black popup created by autoCompleteBox should be considered.
                    var autoCompleteBox = popup.GetFirstParentOfType<Control>(c => c.GetType().Name.EndsWith("AutoCompleteBox", StringComparison.OrdinalIgnoreCase));
                    if (autoCompleteBox != null)
                    {
                        var canvasChild = popup.Child as Canvas;
                        if (canvasChild == element) return false;
                        if (canvasChild != null)
                        {
                            var canvasChildChild = canvasChild.Children.OfType<Canvas>().FirstOrDefault();
                            if (canvasChildChild != null)
                            {
                                var backgroundColor = canvasChildChild.Background as SolidColorBrush;
                                if (backgroundColor != null)
                                {
                                    return backgroundColor.Color != Colors.Transparent && (element == canvasChild || element == canvasChildChild);
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        private bool ProcessKeyEvent(double x, double y, bool down)
        {
            // Every event, press or release, first releases the held key, so an earlier key is
            // never left pressed.
            var hasCaptureKey = this.captureKey != null;
            if (hasCaptureKey)
            {
                ((IUIDispatcher)UIDispatcher.Instance).BeginInvoke(new Action(this.captureKey.OnMouseLeftButtonUpDirectDispatched));
                this.captureKey = null;
            }
            // For a release, the return value tells whether a held key was released.
            if (!down) return hasCaptureKey;

            // Converting to keyboard coordinates lets the bounds check compare against ActualWidth
            // and ActualHeight; for example, a transformed point of (-3, 10) lies outside.
            var transform = UIApplication.Current.MainWindow.TransformToVisual(this.keyboard);
            var transformedPoint = transform.Transform(new Point(x, y));
            if (this.IsPointOutsideVirtualKeyboardControl(transformedPoint))
                return false;

            var hits = new Point(x, y).FindElementsInHostCoordinates(UIApplication.Current.MainWindow);
            // If no hit is visible and clickable, element is null, the loop never runs, and the
            // press is not claimed.
            var element = hits.FirstOrDefault(c => c.IsVisible && IsClickableElement(c));
            // Walking up the visual tree lets a click on a key's inner text or border still find
            // the key itself.
            for (DependencyObject parent = element; parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                var key = parent as KeyControl;
                if (key != null)
                {
                    this.captureKey = key;
                    ((IUIDispatcher)UIDispatcher.Instance).BeginInvoke(new Action(key.OnMouseLeftButtonDownDirectDispatched));
                    return true;
                }
            }
            return false;
        }

        private bool IsPointOutsideVirtualKeyboardControl(Point point)
        {
            // The edges count as inside, so a point exactly at ActualWidth is not outside.
            return point.X < 0 || point.Y < 0 || point.X > this.keyboard.ActualWidth || point.Y > this.keyboard.ActualHeight;
        }

        #endregion

    }
}
