using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Telvimex.LabCore.UI.Renderer.Converters
{
    /// <summary>
    /// Poduces a ViewIdVersion composite string by combining a viewid and a version number.
    /// </summary>
    public class ViewIdVersionConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.
        /// </summary>
        /// <param name="values">The array of values that the source bindings in the <see cref="T:System.Windows.Data.MultiBinding"/> produces. The value <see cref="F:System.Windows.DependencyProperty.UnsetValue"/> indicates that the source binding has no value to provide for conversion.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value.If the method returns null, the valid null value is used.A return value of <see cref="T:System.Windows.DependencyProperty"/>.<see cref="F:System.Windows.DependencyProperty.UnsetValue"/> indicates that the converter did not produce a value, and that the binding will use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> if it is available, or else will use the default value.A return value of <see cref="T:System.Windows.Data.Binding"/>.<see cref="F:System.Windows.Data.Binding.DoNothing"/> indicates that the binding does not transfer the value or use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> or the default value.
        /// </returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // it's a 2 element array we're working with.
            // Strings or nulls.
            if (values == null)
            {
                return null;
            }

            // only can combine 2 values.
            if (values.Length != 2)
            {
                // Any count other than two, e.g. a three-part MultiBinding, gives null rather than
                // a partial result.
                return null;
            }

            if (values.First() == null &&
                values.Last() == null)
            {
                // Only both null gives null; a single null is treated as an empty string below.
                return null;
            }

            // both items are always strings or null.
            var viewid = values.First() == null ? string.Empty : values.First().ToString();
            // Non-string values are turned into text by their own ToString.
            var versionNumber = values.Last() == null ? string.Empty : values.Last().ToString();

            // if version number is empty, send back viewid as is.
            // returned string is never null.
            if (string.IsNullOrEmpty(versionNumber))
            {
                // No version: the view id alone, e.g. ("Orders", null) gives "Orders".
                return string.Format(CultureInfo.InvariantCulture, "{0}", viewid);
            }

            // Both present: ("Orders", 3) gives "Orders.V3"; a null id with version "2" gives
            // ".V2".
            return string.Format(CultureInfo.InvariantCulture, "{0}.V{1}", viewid, versionNumber);
        }

        /// <summary>
        /// Converting back is not supported.
        /// </summary>
        /// <param name="value">The value that the binding target produces.</param>
        /// <param name="targetTypes">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// Never returns.
        /// </returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The binding must be one-way or one-time, since any write back from the target
            // throws.
            throw new NotSupportedException();
        }
    }
}
