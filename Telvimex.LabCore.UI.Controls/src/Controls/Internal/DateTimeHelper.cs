/*
 * Static helpers that turn user-typed date and time text into values and choose .NET format
 * strings. Parsing uses the current culture and tolerates extra whitespace. It yields null instead
 * of throwing. ParseDate then relabels the result's kind through SetDateTimeKind, while ParseTime
 * borrows today's date so only a time of day has to be typed.
 */
using System;
using System.Globalization;

namespace Telvimex.LabCore.UI.Controls.Controls.Internal
{
    internal static class DateTimeHelper
    {
        /// <summary>
        /// Returns null for null, empty or unparsable text. AssumeLocal marks text without zone
        /// information as Local, and a non-null preferredKind then replaces that label without
        /// shifting the clock time.
        /// </summary>
        internal static DateTime? ParseDate(string dateText, DateTimeKind? preferredKind)
        {
            DateTime dateValue;
            if (!string.IsNullOrEmpty(dateText) &&
                DateTime.TryParse(
                    dateText,
                    CultureInfo.CurrentCulture,
                    DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite
                    | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AssumeLocal,
                    out dateValue))
            {
                return SetDateTimeKind(dateValue, preferredKind);
            }
            return null;
        }

        internal static TimeSpan? ParseTime(string timeText)
        {
            if (!string.IsNullOrEmpty(timeText))
            {
                DateTime dateValue;
                // Prefixing today's short date lets time-only text such as "14:30" parse as a full
                // date, from which TimeOfDay yields 14:30:00; any parse failure falls through to
                // null.
                if (DateTime.TryParse(
                    DateTime.Today.ToShortDateString() + " " + timeText,
                    CultureInfo.CurrentCulture,
                    DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite
                    | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AssumeLocal,
                    out dateValue))
                {
                    return dateValue.TimeOfDay;
                }
            }
            return null;
        }

        /// <summary>
        /// Only the Kind label changes; ticks stay the same, so 10:00 Local becomes 10:00 Utc, not
        /// a converted time. A null kind returns the value unchanged.
        /// </summary>
        internal static DateTime SetDateTimeKind(DateTime dateTime, DateTimeKind? kind)
        {
            if (kind.HasValue)
            {
                return DateTime.SpecifyKind(dateTime, kind.Value);
            }
            return dateTime;
        }

        /// <summary>
        /// Both date-time specifiers map to a date-only pattern: "D" for FullDateTime and "d" for
        /// GeneralDateTime. The time part has its own pattern from GetDisplayTimeFormat. Unlisted
        /// specifiers, including Default, give "d".
        /// </summary>
        internal static string GetDisplayDateFormat(DateFormatSpecifier displayFormat)
        {
            switch (displayFormat)
            {
                case DateFormatSpecifier.ShortDate:
                    return "d";
                case DateFormatSpecifier.LongDate:
                    return "D";
                case DateFormatSpecifier.FullDateTime:
                    return "D";
                case DateFormatSpecifier.GeneralDateTime:
                    return "d";
                case DateFormatSpecifier.MonthDay:
                    return "m";
                case DateFormatSpecifier.YearMonth:
                    return "y";
            }
            return "d";
        }

        /// <summary>
        /// Every specifier, listed or not, gets the short time pattern "t".
        /// </summary>
        internal static string GetDisplayTimeFormat(DateFormatSpecifier displayFormat)
        {
            switch (displayFormat)
            {
                case DateFormatSpecifier.FullDateTime:
                    return "t";
                case DateFormatSpecifier.GeneralDateTime:
                    return "t";
            }
            return "t";
        }

        /// <summary>
        /// Unspecified only relabels the value. Local and Utc shift the clock time through
        /// TimeZoneInfo.ConvertTime, which treats an Unspecified input as local time. Any other
        /// kind value throws NotSupportedException.
        /// </summary>
        internal static DateTime ConvertToKind(DateTime value, DateTimeKind destinationKind)
        {
            switch (destinationKind)
            {
                case DateTimeKind.Unspecified:
                    return DateTime.SpecifyKind(value, DateTimeKind.Unspecified);
                case DateTimeKind.Local:
                    return TimeZoneInfo.ConvertTime(value, TimeZoneInfo.Local);
                case DateTimeKind.Utc:
                    return TimeZoneInfo.ConvertTime(value, TimeZoneInfo.Utc);
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Default counts as a format that includes a time, alongside FullDateTime and
        /// GeneralDateTime.
        /// </summary>
        internal static bool IsDateFormatWithTime(DateFormatSpecifier dateFormatSpecifier)
        {
            return dateFormatSpecifier == DateFormatSpecifier.FullDateTime ||
                   dateFormatSpecifier == DateFormatSpecifier.GeneralDateTime ||
                   dateFormatSpecifier == DateFormatSpecifier.Default;
        }

        // Add zeros before and after colon if user didn't do it
        // If entered value cannot be parsed - return it unmodified
        internal static string AddZerosToTime(string timeText)
        {
            // Only a whole number from 0 to 23 is padded: "7" becomes "7:00" and "23" becomes
            // "23:00", while "24", "-1" or "7:3" come back unchanged.
            int hour;
            if (int.TryParse(timeText, out hour) && hour >= 0 && hour < 24)
            {
                // There is workaround for incomplete input.
                // User@time textbox and input "0" -> it will return "00:0" by WPF
                // User@time textbox and input "1" -> it will return "01:0" by WPF
                // User@time textbox and input "2" -> it will return "02:0" by WPF
                // User@time textbox and input "3" -> it will return "03:0" by WPF
                // User@time textbox and input "4" -> it will return "04:0" by WPF
                // User@time textbox and input "23" -> it will return "23:" by WPF
                return timeText + ":00";
            }
            return timeText;
        }
    }
}
