namespace Telvimex.LC120.Core
{
    using System;
    using System.Drawing;
    using System.Globalization;

    /// <summary>
    /// Converts instances of <see cref="System.Drawing.Color"/> as string representations.
    /// </summary>
    public static class ColorToStringConverter
    {
        /// <summary>
        /// Converts the specified <see cref="System.Drawing.Color"/> structure to its equivalent <see cref="System.String"/> representation.
        /// </summary>
        /// <param name="color">The <see cref="System.Drawing.Color"/> structure that is to be converted.</param>
        /// <returns>The <see cref="System.String"/> representation of the specified <see cref="System.Drawing.Color"/> structure.</returns>
        public static string Convert(Color color)
        {
            // The format is alpha, red, green, blue in decimal, separated by colons, and is
            // culture-invariant. For example, opaque red is "255:255:0:0".
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}:{3}", color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Converts the string representation of a color to its <see cref="System.Drawing.Color"/> structure equivalent.
        /// </summary>
        /// <param name="color">The <see cref="System.String"/> containing a <see cref="System.Drawing.Color"/> structure to convert.</param>
        /// <exception cref="System.FormatException">
        /// <paramref name="color"/> is not in a format compliant with specified constraints.
        /// </exception>
        /// <returns>The <see cref="System.Drawing.Color"/> structure that is represented by the value.</returns>
        public static Color ConvertBack(string color)
        {
            return ConvertBack(color, ':');
        }

        /// <summary>
        /// Converts the string representation of a color to its <see cref="System.Drawing.Color"/> structure equivalent.
        /// </summary>
        /// <param name="color">The <see cref="System.String"/> containing a <see cref="System.Drawing.Color"/> structure to convert.</param>
        /// <param name="separator">The character used to delimitate structure component.</param>
        /// <exception cref="System.FormatException">
        /// <paramref name="color"/> is not in a format compliant with specified constraints.
        /// </exception>
        /// <returns>The <see cref="System.Drawing.Color"/> structure that is represented by the value.</returns>
        public static Color ConvertBack(string color, char separator)
        {
            // Null, empty or whitespace input yields Color.Empty instead of throwing.
            if (string.IsNullOrWhiteSpace(color))
            {
                return Color.Empty;
            }

            // Empty entries are dropped, so "255::0:0:0" still parses as four components.
            // Components beyond the fourth are ignored.
            string[] components = color.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);

            string exceptionMessage = string.Format(
                CultureInfo.InvariantCulture, 
                "Invalid argument format, expected string pattern : [0-255]{0}[0-255]{0}[0-255]{0}[0-255]", 
                new object[] { separator });

            if (components == null || components.Length < 4)
            {
                throw new FormatException(exceptionMessage);
            }

            byte a, r, g, b;

            // Byte.TryParse rejects values outside 0 to 255, so a component such as "256" raises a
            // FormatException.
            if (!Byte.TryParse(components[0], out a))
            {
                throw new FormatException(exceptionMessage);
            }

            if (!Byte.TryParse(components[1], out r))
            {
                throw new FormatException(exceptionMessage);
            }

            if (!Byte.TryParse(components[2], out g))
            {
                throw new FormatException(exceptionMessage);
            }

            if (!Byte.TryParse(components[3], out b))
            {
                throw new FormatException(exceptionMessage);
            }

            return Color.FromArgb(a, r, g, b);
        }
    }
}
