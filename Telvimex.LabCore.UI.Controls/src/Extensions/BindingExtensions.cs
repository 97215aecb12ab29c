using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Telvimex.LabCore.UI.Controls.Extensions
{
    /// <summary>The state of the keyboard (replaceable, e.g. by tests or a touch keyboard).</summary>
    public interface IKeyboard
    {
        ModifierKeys Modifiers { get; }
    }

    /// <summary>Binding a dependency property to a property of another object in one call.</summary>
    public static class BindingExtensions
    {
        /// <summary>Binds the property of the target to the property of the source given by its path.</summary>
        public static BindingExpressionBase Bind(this DependencyObject target, DependencyProperty targetProperty, object source, string path, BindingMode mode = BindingMode.OneWay)
        {
            Guard.ArgumentIsNotNull(target, () => target);
            return BindingOperations.SetBinding(target, targetProperty, new Binding(path ?? string.Empty) { Source = source, Mode = mode });
        }

        /// <summary>Binds the property of the target to a dependency property of the source.</summary>
        public static BindingExpressionBase Bind(this DependencyObject target, DependencyProperty targetProperty, object source, DependencyProperty sourceProperty, BindingMode mode = BindingMode.OneWay)
        {
            Guard.ArgumentIsNotNull(target, () => target);
            Guard.ArgumentIsNotNull(sourceProperty, () => sourceProperty);
            return BindingOperations.SetBinding(target, targetProperty, new Binding { Path = new PropertyPath(sourceProperty), Source = source, Mode = mode });
        }
    }
}
