/*
 * Mouse-down handler for a multi-select GridView. A click on a cell of an already selected row,
 * without Shift or Ctrl, focuses that cell, opens its editor and forwards the click to the editor.
 * The event is then marked handled, so the grid's own click processing is skipped.
 */
namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids
{
    using System.Windows.Forms;

    using DevExpress.XtraGrid.Views.Grid;

    public static class GridMultiSelectionHelper
    {
        public static void GridViewMouseDown(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = view.CalcHitInfo(e.Location);

            if (hitInfo.InRowCell)
            {
                if (!view.IsRowSelected(hitInfo.RowHandle))
                {
                    // A click on an unselected row is left to the grid's default handling.
                    return;
                }

                if ((Control.ModifierKeys & (Keys.Shift | Keys.Control)) == 0)
                {
                    view.FocusedRowHandle = hitInfo.RowHandle;
                    view.FocusedColumn = hitInfo.Column;
                    view.ShowEditor();
                    DevExpress.XtraEditors.BaseEdit editor = view.ActiveEditor;

                    if (editor != null)
                    {
                        // The location is converted from grid coordinates to screen coordinates,
                        // then to the editor's client coordinates, so the forwarded click lands at
                        // the same spot.
                        editor.SendMouse(editor.PointToClient(view.GridControl.PointToScreen(e.Location)), e.Button);
                        DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                    }
                }
            }
        }
    }
}
