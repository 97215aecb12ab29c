/*
 * Converts between strings and DateTime values using the given culture's short date pattern, and
 * accepts only strings as the source and destination type.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Telvimex.LabCore.UI.Controls.Converters
{
    public class DateTimeTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            Guard.ArgumentIsNotNull(culture, () => culture);
            Guard.ArgumentIsNotNull(value, () => value);

            var formatInfo = (DateTimeFormatInfo)culture.GetFormat(typeof(DateTimeFormatInfo));

            var s = value.ToString();
            DateTime result;
            // The exact short date pattern is tried first. Anything else falls through to the
            // lenient parse below, which throws FormatException if it also fails.
            if (DateTime.TryParseExact(s, formatInfo.ShortDatePattern, culture, DateTimeStyles.None, out result))
            {
                return result;
            }

            // These styles allow surrounding white space, give a time-only string the minimum date
            // instead of today's date, and keep a kind marked in the string, such as a trailing Z.
            const DateTimeStyles styles = DateTimeStyles.AllowLeadingWhite
                                          | DateTimeStyles.AllowTrailingWhite
                                          | DateTimeStyles.NoCurrentDateDefault
                                          | DateTimeStyles.RoundtripKind;

            return DateTime.Parse(s, formatInfo, styles);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            Guard.ArgumentIsNotNull(destinationType, () => destinationType);
            Guard.ArgumentIsNotNull(culture, () => culture);

            var date = value as DateTime?;
            // A null or non-DateTime value is rejected in the same way as an unsupported
            // destination type.
            if (date == null || destinationType != typeof(string))
            {
                throw new NotSupportedException();
            }

            var formatInfo = (DateTimeFormatInfo)culture.GetFormat(typeof(DateTimeFormatInfo));

            // Only the short date pattern is written, so the time of day is dropped.
            return date.Value.ToString(formatInfo.ShortDatePattern, culture);
        }
    }
}
