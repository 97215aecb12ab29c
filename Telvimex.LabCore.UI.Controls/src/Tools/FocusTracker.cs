using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Tools
{
  /// <summary>
  /// Provides an attached property to track the focus of a UI element.
  /// </summary>
  public class FocusTracker : DependencyObject
  {
    /// <summary>
    /// Identifies the <see cref="Track"/> attached property.
    /// </summary>
    public static readonly DependencyProperty TrackProperty =
      DependencyProperty.RegisterAttached("Track", typeof(bool), typeof(FocusTracker), new PropertyMetadata(false, TrackFocusChanged));


    /// <summary>
    /// Sets the track.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="value">if set to <c>true</c> [value].</param>
    public static void SetTrack(DependencyObject element, bool value)
    {
      // A null element is rejected before the value is stored.
      Guard.ArgumentIsNotNull(element, () => element);
      element.SetValue(TrackProperty, value);
    }

    /// <summary>
    /// Gets the track.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <returns></returns>
    public static bool GetTrack(DependencyObject element)
    {
      Guard.ArgumentIsNotNull(element, () => element);
      return (bool)element.GetValue(TrackProperty);
    }

    /// <summary>
    /// Called when the focus has changed.
    /// </summary>
    /// <param name="dependencyObject">The dependency object.</param>
    /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    private static void TrackFocusChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
    {
      var control = dependencyObject as Control;
      // Only Controls outside a CalloutContainerPanel get the LostFocus hook. For other elements
      // the value is stored but has no effect. The parent is checked at the moment the value
      // changes.
      if (control != null && UITools.FindParent<CalloutService.CalloutContainerPanel>(control) == null)
      {
        AttachFocusEvents(control, (bool)args.NewValue);
      }
    }

    /// <summary>
    /// Attaches the focus events.
    /// </summary>
    /// <param name="control">The control.</param>
    /// <param name="attach">if set to <c>true</c> [attach].</param>
    private static void AttachFocusEvents(Control control, bool attach)
    {
      if (attach)
      {
        // WPF calls the change callback only when the value actually changes, so setting true
        // twice does not subscribe twice.
        control.LostFocus += ControlOnLostFocus;
      }
      else
      {
        control.LostFocus -= ControlOnLostFocus;
      }
    }

    /// <summary>
    /// Called when the control has lost the focus.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="routedEventArgs">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
    private static void ControlOnLostFocus(object sender, RoutedEventArgs routedEventArgs)
    {
      var control = sender as Control;
      if (control != null)
      {
        // The handler is static, so this class holds no reference to the control. The subscription
        // lives only in the control's own event.
        UITools.TrackFocus(control);
      }
    }
  }
}
