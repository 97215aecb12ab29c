/*
 * Inverts a bound Visibility: Visible becomes Collapsed, while Collapsed and Hidden become
 * Visible; null yields Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Telvimex.LabCore.UI.Controls.Converters
{
    public class VisibleToNotVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // A non-null value that is not a Visibility throws InvalidCastException here.
                return (Visibility) value == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
