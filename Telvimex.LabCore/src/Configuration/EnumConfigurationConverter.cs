using System;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Converts between string and enumeration.
    /// </summary>
    /// <typeparam name="T">The type of the enumeration.</typeparam>
    public class EnumConfigurationConverter<T> : ConfigurationConverterBase
    {
        /// <summary>
        /// Converts the specified value to its enumeration representation.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="value">The value to convert.</param>
        /// <returns>The converted value.</returns>
        /// <exception cref="System.ArgumentException">
        /// Throws an exception if the value cannot be converted to the enumeration type.
        /// </exception>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A non-string value throws InvalidCastException. Null passes the cast and is rejected
            // below.
            var stringValue = (string)value;
            if (!string.IsNullOrEmpty(stringValue))
            {
                var upperFirstChar =
                    stringValue[0].ToString().ToUpperInvariant() +
                    stringValue.Substring(1);

                // Only values whose first character changes when upper-cased are accepted. For
                // example "fast" is mapped, while "Fast" or "1" is rejected.
                if (upperFirstChar == stringValue)
                {
                    throw new ArgumentException("Cannot map value to enum", "value");
                }

                // Parsing ignores case. A name that is not in T throws ArgumentException.
                return Enum.Parse(typeof(T), upperFirstChar, true);
            }

            throw new ArgumentException("Cannot map value to enum", "value");
        }
    }
}
