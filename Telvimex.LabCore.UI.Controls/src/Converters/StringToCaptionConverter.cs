/*
 * Turns bound text into a caption control for content bindings, copying only the layout values
 * that were set. The conversion runs one way only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Telvimex.LabCore.UI.Controls.Converters
{
    /// <summary>
    /// Wraps a non-empty string in a new TelvimexCaption on every conversion, applying only the
    /// layout values that are set.
    /// </summary>
    public class StringToCaptionConverter : IValueConverter
    {
        /// <summary>
        /// Left null, the caption's own Margin is kept; MinHeight and VerticalAlignment behave the
        /// same way.
        /// </summary>
        public Thickness? Margin { get; set; }

        public double? MinHeight { get; set; }

        public VerticalAlignment? VerticalAlignment { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string stringValue = value as string;

            if (!string.IsNullOrEmpty(stringValue))
            {
                var caption = new Controls.TelvimexCaption
                {
                    CaptionText = stringValue    
                };

                if (Margin != null)
                    caption.Margin = Margin.Value;

                if (MinHeight != null)
                    caption.MinHeight = MinHeight.Value;

                if (VerticalAlignment != null)
                    caption.VerticalAlignment = VerticalAlignment.Value;

                return caption;
            }

            // Empty strings and values that are not strings, including null, are returned as they
            // came.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
