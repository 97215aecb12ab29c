using System;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Plate
{
    /// <summary>    
    /// This class represents a position in an IPlate.
    /// </summary>
    public class PlatePosition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlatePosition"/> class.
        /// </summary>
        public PlatePosition()
        {
            // A new position starts at column 0, row 0.
            ColumnIndex = 0;
            RowIndex = 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlatePosition"/> class.
        /// </summary>
        public PlatePosition(int columnIndex, int rowIndex)
        {
            ColumnIndex = columnIndex;
            RowIndex = rowIndex;
        }

        #region PUBLIC METHODS

        /// <summary>
        /// Gets the row index
        /// </summary>
        public int RowIndex { get; set; }

        /// <summary>
        /// Gets the column index.
        /// </summary>
        public int ColumnIndex { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            bool equalPos = false;
            // Only an exact PlatePosition counts as equal; a subclass instance with the same
            // indices compares unequal because GetType must match, not just be assignable.
            if (obj != null && obj.GetType() == typeof(PlatePosition))
            {
                PlatePosition pos = (PlatePosition)obj;
                // Two positions are equal when both column and row match, so (2,3) and (3,2)
                // differ.
                if (pos.ColumnIndex == ColumnIndex && pos.RowIndex == RowIndex)
                {
                    equalPos = true;
                }
            }

            return equalPos;
        }

        /// <summary>
        /// Hashes the function
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Keeps equal positions on equal hashes. Example: column 2, row 3 gives 794 ^ 3 = 793.
            // The indices are settable, so a position must not change while it is a key in a hash
            // set or dictionary.
            return (ColumnIndex * 397) ^ RowIndex;
        }

        #endregion

    }
}
