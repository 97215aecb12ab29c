namespace Telvimex.LC120.Core
{
    using System;
    using System.Drawing;
    using System.Globalization;

    /// <summary>
    /// The converter of string containing position defined as row letters and numeric column value to structure <see cref="System.Drawing.Point"/>.
    /// </summary>
    public static class PositionStringToPointConverter
    {
        /// <summary>
        /// Converts string representation of position to <see cref="System.Drawing.Point"/>.
        /// The input string has to be defined as combination of row letters and numerical index of column (i.e. A1, H2, Z12).
        /// The row letters are treated as base 26 based value.
        /// The resulting <see cref="System.Drawing.Point"/> X coordinate contains zero based index value of row.
        /// The row index is sum of base 26 values.
        /// Y coordinate contains zero based index of column.
        /// </summary>
        /// <param name="positionText">The text to parse to <see cref="System.Drawing.Point"/>.</param>
        /// <returns>Point containing X and Y cells zero-based coordinate indexes.</returns>
        public static Point Convert(string positionText)
        {
            if (positionText == null)
            {
                throw new ArgumentNullException("positionText", "Argument can not be null.");
            }

            if (string.IsNullOrWhiteSpace(positionText))
            {
                throw new FormatException(string.Format(CultureInfo.CurrentCulture, "Unsupported sample position format: '{0}'.", new object[] { positionText }));
            }

            int colIndex = -1;

            // The first digit ends the row letters, so "AB12" splits into "AB" and "12".
            for (int i = 0; i < positionText.Length; i++)
            {
                char character = positionText[i];

                if (Char.IsDigit(character))
                {
                    colIndex = i;
                    break;
                }
            }

            if (colIndex == -1)
            {
                throw new FormatException(string.Format(CultureInfo.CurrentCulture, "Unsupported position format: '{0}'.", new object[] { positionText }));
            }

            string rowLetters = positionText.Substring(0, colIndex);

            if (string.IsNullOrWhiteSpace(rowLetters))
            {
                throw new FormatException(string.Format(CultureInfo.CurrentCulture, "Unsupported sample position format: '{0}'.", new object[] { positionText }));
            }

            // Any non-letter before the first digit, including a space, makes LettersToRowIndex
            // throw a FormatException.
            int rowIndex = PlateRowLetters.LettersToRowIndex(rowLetters);

            string colString = positionText.Substring(colIndex);

            int colNumber = 0;

            // Everything from the first digit onward must parse as an integer, so trailing letters
            // as in "A1B" are rejected.
            if (!Int32.TryParse(colString, out colNumber))
            {
                throw new FormatException(string.Format(CultureInfo.CurrentCulture, "Unsupported position format: '{0}'.", new object[] { positionText }));
            }

            // The column is converted to zero-based, so "B3" gives (1, 2).
            return new Point(rowIndex, colNumber - 1);
        }

        /// <summary>
        /// Converts given <see cref="System.Drawing.Point"/> to string containing position defined as row letters and numeric column value.
        /// The input <see cref="System.Drawing.Point"/> contains X and Y cells zero-based coordinate indexes.
        /// The output string has to be defined as combination of row letters and numerical index of column (i.e. A1, H2, Z12).
        /// </summary>
        /// <param name="plateCoordinates">The plate coordinates to convert to string.</param>
        /// <returns>String representation of position.</returns>
        public static string ConvertBack(Point plateCoordinates)
        {
            return ConvertBack(plateCoordinates.X, plateCoordinates.Y);
        }

        /// <summary>
        /// Converts given zero-based row and column indexes to string containing position defined as row letters and numeric column value.
        /// </summary>
        /// <param name="rowIndex">Zero-based index of row.</param>
        /// <param name="colIndex">Zero-based index of column.</param>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="colIndex"/> is less than 0 or is equal to <c>Int32.MaxValue</c>
        /// </exception>
        /// <returns>String representation of coordinates.</returns>
        public static string ConvertBack(int rowIndex, int colIndex)
        {
            if (colIndex < 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Can not convert to position string. Column index must be a positive integer."), "colIndex");
            }

            // Int32.MaxValue is rejected because adding 1 for the one-based column would overflow.
            if (colIndex == Int32.MaxValue)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Can not convert to position string. Column index must be less than {0}.", new object[] { Int32.MaxValue }), "colIndex");
            }

            // A negative row index throws an ArgumentException in RowIndexToLetters.
            string letters = PlateRowLetters.RowIndexToLetters(rowIndex);

            return letters + (colIndex + 1).ToString(CultureInfo.InvariantCulture);
        }
    }
}
