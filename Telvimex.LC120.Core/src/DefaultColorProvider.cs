namespace Telvimex.LC120.Core
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;

    /// <summary>Provides access to the default colors data source.</summary>
    public static class DefaultColorProvider
    {
        /// <summary>
        /// Gets the predefined color for the position number, repeating sequence of colors for numbers exceeding bounds of default data source.
        /// </summary>
        /// <param name="positionNumber">The position number.</param>
        /// <exception cref="System.FormatException">
        /// The position number is not in the format compliant with numeric presentation.
        /// </exception>
        /// <returns>The predefined color.</returns>
        public static Color GetDefaultColorForPosition(string positionNumber)
        {
            int nr = 0;

            if (!Int32.TryParse(positionNumber, out nr))
            {
                throw new FormatException(string.Format(CultureInfo.CurrentCulture, "Unsupported sample number format: '{0}'.", new object[] { positionNumber }));
            }

            return DefaultColorProvider.GetDefaultColorForPosition(nr);
        }

        /// <summary>
        /// Gets the predefined color for the position number, repeating sequence of colors for numbers exceeding bounds of default data source.
        /// </summary>
        /// <param name="positionNumber">The position number.</param>
        /// <exception cref="System.ArgumentException">The default color collection in the settings is empty.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">The position number has to be positive number.</exception>
        /// <returns>The predefined color.</returns>
        public static Color GetDefaultColorForPosition(int positionNumber)
        {
            if (DefaultDataSourceColors.Length == 0)
            {
                throw new ArgumentException("The default color collection in the settings is empty.");
            }

            // Positions are one-based; zero and negative numbers are rejected.
            if (positionNumber < 1)
            {
                throw new ArgumentOutOfRangeException("positionNumber", positionNumber, "The positionNumber has to be positive number.");
            }

            // To index from 0.
            positionNumber--;

            int colorIndex = 0;
            // Each full pass over the palette starts one color earlier. With 12 colors, position
            // 13 becomes index 12, ratio 1, 0 - 1 = -1, which wraps to 11 (the last color).
            // Position 14 gives index 0.
            int ratio = positionNumber / DefaultDataSourceColors.Length;

            if (ratio > 0)
            {
                colorIndex = positionNumber - (ratio * DefaultDataSourceColors.Length);
                colorIndex = colorIndex - ratio;

                // The shift equals the number of completed passes and can exceed the palette size,
                // so a single addition may not be enough to return to range.
                while (colorIndex < 0)
                {
                    colorIndex += DefaultDataSourceColors.Length;
                }
            }
            else
            {
                colorIndex = positionNumber;
            }

            return DefaultDataSourceColors[colorIndex];
        }

        /// <summary>The default color collection.</summary>
        private static readonly Color[] DefaultDataSourceColors = DefaultColorProvider.GetDefaultColors().ToArray();

        /// <summary>
        /// Gets default colors collection.
        /// </summary>
        /// <returns>
        /// Collection of colors.
        /// </returns>
        public static IEnumerable<Color> GetDefaultColors()
        {
            // ToArray forces every entry to be parsed here, so a bad color string fails
            // immediately rather than during later enumeration.
            return Properties.Settings.Default.LC96SmartDefaultColorCollection.Cast<string>().Select(ColorToStringConverter.ConvertBack).ToArray();
        }
    }
}
