using System.Collections.Generic;

namespace Telvimex.LC120.Infrastructure.Common.Utils
{
    /// <summary>
    /// Compares to wells by position.
    /// </summary>
    public class PositionComparer : IComparer<string>
    {
        #region Members

        /// <summary>
        /// Picks whether rows or columns are compared first; the value is passed unchanged to
        /// ComparingUtils for every comparison.
        /// </summary>
        private ComparingUtils.PositionCompareType type;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PositionComparer class.
        /// </summary>
        public PositionComparer(ComparingUtils.PositionCompareType type)
        {
            this.type = type;
        }

        /// <summary>
        /// Initializes a new instance of the PositionComparer class that compares as the user set
        /// (as the Rel Quant analysis orders its replicate groups).
        /// </summary>
        public PositionComparer()
            : this(ComparingUtils.PositionCompareType.ByUserSetting)
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Compares two wells by position.
        /// </summary>
        /// <param name="x">First well position.</param>
        /// <param name="y">Second well position.</param>
        /// <returns>Results of compare.</returns>
        public int Compare(string x, string y)
        {
            // Null and empty positions sort before any real position, so this comparer can sort
            // lists that contain unassigned wells.
            return ComparingUtils.ComparePosition(x, y, this.type);
        }

        #endregion Methods
    }
}
