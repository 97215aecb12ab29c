/*
 * Reads a value as a date and time using the invariant culture and formats it with the given
 * culture's general pattern (G); any conversion or formatting failure yields an empty string
 * instead of an exception.
 */
using System;
using System.Globalization;

namespace Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor
{
    public static class DateFormatHelper
    {
        public static string Format(object value, CultureInfo culture)
        {
            Guard.ArgumentIsNotNull(culture, () => culture);
            string strValue;
            try
            {
                strValue = Convert.ToDateTime(value, CultureInfo.InvariantCulture).ToString("G", culture);
            }
            catch (Exception)
            {
                strValue = string.Empty;
            }

            return strValue;
        }
    }
}
