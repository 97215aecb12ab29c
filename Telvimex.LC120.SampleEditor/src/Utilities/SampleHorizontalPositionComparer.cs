using System.Collections.Generic;
using Telvimex.LC120.SampleEditor.Model;

namespace Telvimex.LC120.SampleEditor.Utilities
{
    /// <summary>
    /// Orders samples row by row, left to right within a row (A1, A2, ..., B1, ...).
    /// </summary>
    public class SampleHorizontalPositionComparer : IComparer<ISample>
    {
        public int Compare(ISample x, ISample y)
        {
            if (x == null || y == null)
            {
                return x == null ? (y == null ? 0 : -1) : 1;
            }

            int result = x.RowIndex.CompareTo(y.RowIndex);
            return result != 0 ? result : x.ColumnIndex.CompareTo(y.ColumnIndex);
        }
    }
}
