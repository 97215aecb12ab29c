namespace Telvimex.LC120.Core
{
    using System;
    using System.Drawing;
    using System.Globalization;

    /// <summary>
    /// The converter of sample number to representation of sample position as string.
    /// </summary>
    public static class NumberToPositionConverter
    {
        /// <summary>
        /// Converts index referring sample position to string representation.
        /// </summary>
        /// <param name="positionNumber">String representing zero based index of position starting from top left corner.</param>
        /// <param name="plateSize">Sie of plate.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="positionNumber"/> is <c>null</c>.</exception>
        /// <exception cref="System.FormatException"><paramref name="positionNumber"/> can not be parsed to int value.</exception>
        /// <exception cref="System.ArgumentException">
        /// The plate size parameters are negative or width is equal to 0.
        /// </exception>
        /// <returns>Human readable position.</returns>
        public static string Convert(string positionNumber, Size plateSize)
        {
            if (positionNumber == null)
            {
                throw new ArgumentNullException("positionNumber", "Argument can not be null.");
            }

            int positionNumberInBoundaries = 0;

            // The number is one-based despite the parameter description: "1" maps to "A1".
            if (!Int32.TryParse(positionNumber, out positionNumberInBoundaries))
            {
                throw new FormatException(string.Format(CultureInfo.CurrentCulture, "Unsupported sample number format: '{0}'.", new object[] { positionNumber }));
            }

            if (plateSize.Width <= 0)
            {
                throw new ArgumentException("Plate width must be more then zero.", "plateSize");
            }

            if (plateSize.Height <= 0)
            {
                throw new ArgumentException("Plate height must be more then zero.", "plateSize");
            }

            // Change to 0 based index.
            positionNumberInBoundaries--;

            // Calculate plate coordinates.
            int rowIndex = positionNumberInBoundaries / plateSize.Width;

            int colIndex = 0;
            Math.DivRem(positionNumberInBoundaries, plateSize.Width, out colIndex);

            return PositionStringToPointConverter.ConvertBack(rowIndex, colIndex);
        }

        /// <summary>
        /// Converts position string to index referring sample position.
        /// </summary>
        /// <param name="positionText">Human readable position.</param>
        /// <param name="plateSize">Sie of plate.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="positionText"/> is <c>null</c>.</exception>
        /// <exception cref="System.FormatException"><paramref name="positionText"/> is not in good format.</exception>
        /// <exception cref="System.ArgumentException">
        /// The plate size parameters are negative or width is equal to 0.
        /// </exception>
        /// <returns>String representing zero based index of position starting from top left corner.</returns>
        public static string ConvertBack(string positionText, Size plateSize)
        {
            if (plateSize.Width <= 0)
            {
                throw new ArgumentNullException("plateSize", "Plate width must be more then zero.");
            }

            if (plateSize.Height <= 0)
            {
                throw new ArgumentNullException("plateSize", "Plate height must be more then zero.");
            }

            // The returned point holds the row in X and the column in Y.
            Point convertedPoint = PositionStringToPointConverter.Convert(positionText);

            return ConvertBack(convertedPoint.X, convertedPoint.Y, plateSize);
        }

        /// <summary>
        /// Converts index referring sample position to  string representation.
        /// </summary>
        /// <param name="rowIndex">Zero based index of row.</param>
        /// <param name="colIndex">Zero based index of column.</param>
        /// <param name="plateSize">Sie of plate.</param>
        /// <returns>Human readable position.</returns>
        public static string ConvertBack(int rowIndex, int colIndex, Size plateSize)
        {
            // This is the inverse of Convert, and the result is one-based. Row 1, column 0 on a
            // plate 12 wide gives 12 + 0 + 1 = 13.
            return ((plateSize.Width * rowIndex) + colIndex + 1).ToString(CultureInfo.InvariantCulture);
        }
    }
}
