using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Telvimex.LabCore.UI.Renderer.NavigationMenu
{
    /// <summary>
    ///     Converts visibility to an enabled (bool) value.
    /// </summary>
    internal class VisibilityToEnabledConverter : IValueConverter
    {
        /// <summary>
        ///     Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        ///     A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only Visible maps to true; both Hidden and Collapsed give false.
            if (value is Visibility)
            {
                return (Visibility)value == Visibility.Visible;
            }

            // UnsetValue makes the binding use the fallback value instead of treating a wrong
            // input as false.
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        ///     Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        ///     A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; a binding in TwoWay mode would throw on the first write back.
            throw new NotSupportedException();
        }
    }
}
