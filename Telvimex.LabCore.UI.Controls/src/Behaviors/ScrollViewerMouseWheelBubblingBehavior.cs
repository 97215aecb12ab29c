/*
 * Forwards mouse wheel input from a ScrollViewer to its parent once the viewer can scroll no
 * further in the wheel's direction. OnAttached hooks PreviewMouseWheel and OnDetaching unhooks it.
 * At an edge, the handler marks the event handled and raises a new MouseWheel event on the logical
 * parent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Interactivity;

namespace Telvimex.LabCore.UI.Controls.Behaviors
{
    /// <summary>
    /// Ensures that <see cref="ScrollViewer"/> propates mouse wheel events to its parent.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ScrollViewerMouseWheelBubblingBehavior : Behavior<ScrollViewer>
    {
        /// <summary>
        /// Overrides the OnAttached method.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewMouseWheel += PreviewMouseWheelEvent;
        }

        /// <summary>
        /// Unhooks the OnAttached method when the listener is detached.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseWheel -= PreviewMouseWheelEvent;

            base.OnDetaching();
        }

        private void PreviewMouseWheelEvent(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;

            if (!e.Handled && scrollViewer != null)
            {
                // A positive Delta scrolls up, so the edge is offset 0. Zero or negative scrolls
                // down, and the edge is reached once the offset meets ExtentHeight minus
                // ViewportHeight. For example, extent 500 with viewport 200 puts the bottom at
                // offset 300.
                if ((e.Delta > 0 && scrollViewer.VerticalOffset == 0)
                  || (e.Delta <= 0 && scrollViewer.VerticalOffset >= scrollViewer.ExtentHeight - scrollViewer.ViewportHeight))
                {
                    e.Handled = true;

                    MouseWheelEventArgs mouseEvent = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                    mouseEvent.RoutedEvent = UIElement.MouseWheelEvent;
                    mouseEvent.Source = this;

                    // When Parent is not a UIElement, the event is still marked handled and
                    // nothing is raised.
                    UIElement parent = scrollViewer.Parent as UIElement;
                    if (parent != null)
                    {
                        parent.RaiseEvent(mouseEvent);
                    }
                }
            }
        }
    }
}
