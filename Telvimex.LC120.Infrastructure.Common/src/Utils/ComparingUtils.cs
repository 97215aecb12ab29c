using System;
using System.Drawing;
using System.Globalization;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.Infrastructure.Common.Utils
{
    /// <summary>
    /// Methods to help comparing process.
    /// </summary>
    public static class ComparingUtils
    {
        #region Nested types

        /// <summary>
        /// Position comparing type.
        /// </summary>
        public enum PositionCompareType
        {
            /// <summary>
            /// Position comparing by row.
            /// </summary>
            ByRow,

            /// <summary>
            /// Position comparing by column.
            /// </summary>
            ByColumn,

            /// <summary>
            /// Position comparing in the order the user sees positions (by row: the program has no
            /// setting of its own for it).
            /// </summary>
            ByUserSetting = ByRow,

            // The same orders, as the HRM analysis names them.
            Horizontal = ByRow,

            Vertical = ByColumn
        }

        #endregion Nested types

        #region Methods

        /// <summary>
        /// Compares wells by position.
        /// </summary>
        /// <param name="position1">First well.</param>
        /// <param name="position2">Second well.</param>
        /// <param name="type">Type of comparing.</param>
        /// <returns>Results of comparing.</returns>
        public static int ComparePosition(string position1, string position2, PositionCompareType type)
        {
            // Null and empty count as equal to each other and sort before any non-empty position,
            // which keeps the ordering consistent for sorting.
            if (string.IsNullOrEmpty(position1))
            {
                return (string.IsNullOrEmpty(position2)) ? 0 : -1;
            }

            if (string.IsNullOrEmpty(position2))
            {
                // The first position is known to be non-empty here, so this always returns +1.
                return (string.IsNullOrEmpty(position1)) ? 0 : +1;
            }

            Point location1 = PositionStringToPointConverter.Convert(position1);
            Point location2 = PositionStringToPointConverter.Convert(position2);
            // Equal grid points compare as equal even when the strings differ, for example in case
            // or format, provided the converter maps them to the same point.
            if (location1 == location2)
            {
                return 0;
            }

            int compareResult;
            switch (type)
            {
                // X is compared first, then Y. Which axis is the plate row depends on
                // PositionStringToPointConverter.
                case PositionCompareType.ByRow:
                    compareResult = location1.X.CompareTo(location2.X);
                    if (compareResult != 0)
                    {
                        return compareResult;
                    }

                    return location1.Y.CompareTo(location2.Y);
                // Same two keys in reverse priority: Y is compared first, and X only breaks ties.
                case PositionCompareType.ByColumn:
                    compareResult = location1.Y.CompareTo(location2.Y);
                    if (compareResult != 0)
                    {
                        return compareResult;
                    }

                    return location1.X.CompareTo(location2.X);
                // Reached only by an enum value cast from an integer outside the declared members.
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Invalid position comparing type: {0}.", type.ToString()));
            }
        }

        #endregion
    }
}
