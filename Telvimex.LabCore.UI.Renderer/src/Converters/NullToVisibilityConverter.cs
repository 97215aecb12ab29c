namespace Telvimex.LabCore.UI.Renderer.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Converter that maps a set value to <see cref="Visibility.Visible"/> and a not set value to
    /// <see cref="Visibility.Collapsed"/>.
    /// </summary>
    public class NullToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts the null value to a <see cref="Visibility"/> value.
        /// </summary>
        /// <returns>
        /// A converted value.If the method returns null, the valid null value is used.
        /// </returns>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only null collapses; any other value, including an empty string, false, 0 or
            // DependencyProperty.UnsetValue, is shown.
            if (value != null)
            {
                return Visibility.Visible;
            }

            // Collapsed, not Hidden, so the element also gives up its layout space.
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Usable only in one-way bindings; a write back from the target throws.
            throw new NotImplementedException();
        }
    }
}
