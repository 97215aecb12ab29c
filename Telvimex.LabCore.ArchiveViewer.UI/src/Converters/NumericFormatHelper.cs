using System.Globalization;

namespace Telvimex.LabCore.ArchiveViewer.UI.Converters
{
    /// <summary>
    /// Numeric helper class to do the conversions.
    /// </summary>
    public static class NumericFormatHelper
    {
        /// <summary>
        /// Convert the particular value to double to be formatted with the culture specific number format, including the thousand separator.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The double value as string in the culture specific number format, or the value itself if it is not a number.</returns>
        public static object Convert(object value, CultureInfo culture)
        {
            // The culture is checked before value, so a null culture fails even when value is
            // null.
            Guard.ArgumentIsNotNull(culture, () => culture);
            if (value == null)
                return value;

            double numberToFormat;
            // The parse uses the current thread culture, not the culture argument. The same text
            // can therefore parse differently from how it is formatted, for example "1,5" under a
            // comma-decimal thread culture.
            if (double.TryParse(value.ToString(), out numberToFormat))
            {
                // "N" adds group separators and uses the culture's default number of decimals. For
                // example, 1234567 in en-US gives "1,234,567.00".
                return numberToFormat.ToString("N", culture);
            }

            // Text that does not parse as a number is returned unchanged, so mixed content still
            // displays.
            return value;
        }
    }
}
