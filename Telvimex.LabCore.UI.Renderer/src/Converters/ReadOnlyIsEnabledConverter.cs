namespace Telvimex.LabCore.UI.Renderer.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    
    /// <summary>
    /// Converter that maps readonly to Isenabled
    /// </summary>
    public class ReadOnlyIsEnabledConverter : IValueConverter
    {
        /// <summary>
        /// Converts from readonly to isenabled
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
            // The value must be a bool: null or any other type throws on unboxing. Example:
            // read-only true gives enabled false.
            return !(bool)value;
        }
        
        /// <summary>
        /// Converts from isenabled back to readonly
        /// </summary>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <exception cref="System.NotSupportedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported; writing back from the target throws
            // NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
