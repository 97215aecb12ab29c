using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Handler;
#pragma warning disable 1591

namespace Telvimex.LC120.InstrumentManager.Controls.InstrumentListGrid
{
    // InstrumentListGridHandler
    public class InstrumentListGridHandler : GridHandler
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentListGridHandler"/> class.
        /// </summary>
        /// <param name="gridView">GridView</param>
        public InstrumentListGridHandler(GridView gridView)
            : base(gridView)
        {
        }
        #endregion
    }
}
