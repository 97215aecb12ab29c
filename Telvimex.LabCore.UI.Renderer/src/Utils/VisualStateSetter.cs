using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Renderer.Utils
{
    /// <summary>
    /// <para>With this class you can set the state of a <see cref="Control"/> in XAML.</para>
    /// <para>
    /// With this code,
    /// <code>&lt;controls:CloseCarousel dxe:VisualStateSetter.State="Open"/&gt;</code>
    /// the Open state will be applied,
    /// <code>&lt;controls:CloseCarousel dxe:VisualStateSetter.State="Closed"/&gt;</code>
    /// the Closed state.
    /// </para>
    /// </summary>
    public static class VisualStateSetter
    {
        public static readonly DependencyProperty StateProperty =
            DependencyProperty.RegisterAttached("State", typeof(string), typeof(VisualStateSetter), new PropertyMetadata(StateChanged));

        public static void SetState(DependencyObject target, string state)
        {
            Guard.ArgumentIsNotNull(target, () => target);
            target.SetValue(StateProperty, state);
        }

        public static string GetState(DependencyObject target)
        {
            Guard.ArgumentIsNotNull(target, () => target);
            return target.GetValue(StateProperty) as string;
        }

        /// <summary>
        /// Only Control instances can enter visual states; setting State on any other
        /// DependencyObject has no visible effect.
        /// </summary>
        private static void StateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as Control;
            if (control != null)
            {
                // Transitions are used when moving to the new state; a state name the template
                // does not define has no effect.
                VisualStateManager.GoToState(control, (string)e.NewValue, true);
            }
        }
    }
}
