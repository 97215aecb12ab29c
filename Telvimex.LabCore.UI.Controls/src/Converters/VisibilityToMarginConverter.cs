/*
 * Maps a bound Visibility value to one of two settable Thickness values, so a margin can follow an
 * element's visibility in a one-way binding.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Telvimex.LabCore.UI.Controls.Converters
{
    public class VisibilityToMarginConverter : IValueConverter
    {
        #region Converter Props

        public Thickness VisibleMargin { get; set; }

        public Thickness CollapsedMargin { get; set; }

        #endregion Converter Props

        #region Convert Handlers

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Visibility)
            {
                switch ((Visibility) value)
                {
                    case Visibility.Visible:
                    {
                        return VisibleMargin;
                    }
                    case Visibility.Collapsed:
                    {
                        return CollapsedMargin;
                    }
                }
            }

            // Reached for Visibility.Hidden and for any value that is not a Visibility, null
            // included; UnsetValue makes the binding fall back to the target's other value
            // sources.
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Convert Handlers
    }
}
