/*
 * Maps a bool to Visibility for one-way bindings, so that hidden elements give up their layout
 * space.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Telvimex.LabCore.UI.Renderer.Converters
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or false gives Collapsed, and a value that is not a bool throws on unboxing.
            return (value != null) && ((bool)value) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
