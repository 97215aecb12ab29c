using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
#pragma warning disable 1591

namespace Telvimex.LC120.InstrumentManager.Controls.InstrumentListGrid
{
    // InstrumentListGridViewInfo
    public class InstrumentListGridViewInfo : GridViewInfo
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentListGridViewInfo"/> class.
        /// </summary>
        /// <param name="gridView">GridView here</param>
        public InstrumentListGridViewInfo(GridView gridView)
            : base(gridView)
        {
        }
        #endregion
    }
}
