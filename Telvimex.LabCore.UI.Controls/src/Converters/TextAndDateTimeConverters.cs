using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace Telvimex.LabCore.UI.Controls.Converters
{
    /// <summary>Shows text of several lines in one line: the line breaks become spaces.</summary>
    public class MultipleToSingleLineConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            return text == null ? value : Regex.Replace(text, @"\s*(\r\n|\r|\n)\s*", " ").Trim();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>Shows a date and time kept in UTC in local time, and takes local time back as UTC.</summary>
    public class UtcDateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime)
            {
                var dateTime = (DateTime)value;
                return dateTime.Kind == DateTimeKind.Local ? dateTime : DateTime.SpecifyKind(dateTime, DateTimeKind.Utc).ToLocalTime();
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime)
            {
                var dateTime = (DateTime)value;
                return dateTime.Kind == DateTimeKind.Utc ? dateTime : DateTime.SpecifyKind(dateTime, DateTimeKind.Local).ToUniversalTime();
            }
            return value;
        }
    }
}
