/*
 * Gives ContextMenuShowing subscribers the hit information for the right-click, so they can tell
 * whether a row, a cell or the column panel was clicked. A null value is rejected with
 * ArgumentNullException.
 */
namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase
{
    using System;

    using DevExpress.XtraGrid.Views.Grid.ViewInfo;

    public class ContextMenuShowingEventArgs : EventArgs
    {
        private GridHitInfo hitInfo;

        #region Construction
        public ContextMenuShowingEventArgs(GridHitInfo gridHitInfo)
        {
            if (gridHitInfo == null)
            {
                throw new ArgumentNullException("gridHitInfo");
            }

            this.hitInfo = gridHitInfo;
        }
        #endregion

        public GridHitInfo GridHitInfo { get { return this.hitInfo; } }
    }
}
