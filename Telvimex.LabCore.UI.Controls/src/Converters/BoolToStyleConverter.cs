/*
 * Picks one of two styles from a boolean. The conversion runs one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Telvimex.LabCore.UI.Controls.Converters
{
    public class BoolToStyleConverter : IValueConverter
    {
        private Style boolTrueStyle;

        private Style boolFalseStyle;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Style convertedObject;

            // Null selects the false style like false does; any other non-bool value fails the
            // cast.
            if (value != null && (bool) value)
                convertedObject = boolTrueStyle;
            else
                convertedObject = boolFalseStyle;

            return convertedObject;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public Style BoolTrueStyle
        {
            get { return boolTrueStyle; }
            set { boolTrueStyle = value; }
        }

        public Style BoolFalseStyle
        {
            get { return boolFalseStyle; }
            set { boolFalseStyle = value; }
        }
    }
}
