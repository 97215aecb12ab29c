/*
 * Copies one editor's value into the same column of every selected row of a grid view, so a single
 * edit applies across a multi-row selection. CheckEditValueChanged is meant as an
 * edit-value-changed handler, and its sender must be a BaseEdit. Both constructor arguments are
 * required and are fixed for the handler's lifetime.
 */
namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids
{
    using System;

    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;

    public class MultiRowEditHandler
    {
        private readonly GridView gridView;
        private readonly GridColumn gridColumn;

        public MultiRowEditHandler(GridView view, GridColumn column)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", "Argument can not be null");
            }

            if (column == null)
            {
                throw new ArgumentNullException("column", "Argument can not be null");
            }

            this.gridView = view;
            this.gridColumn = column;
        }

        public void CheckEditValueChanged(object sender, EventArgs e)
        {
            BaseEdit editor = sender as BaseEdit;
            // The in-place editor is closed before the batch of writes, and the value is then read
            // from the sender for every row.
            this.gridView.CloseEditor();
            this.gridView.BeginDataUpdate();
            int[] selectedRows = this.gridView.GetSelectedRows();
            for (int i = 0; i < selectedRows.Length; i++)
            {
                this.gridView.SetRowCellValue(selectedRows[i], this.gridColumn, editor.EditValue);
            }

            // DataUpdated fires only after EndDataUpdate, once per edit, whatever the number of
            // selected rows.
            this.gridView.EndDataUpdate();

            if (this.DataUpdated != null)
            {
                this.DataUpdated(this, new EventArgs());
            }
        }

        public event EventHandler<EventArgs> DataUpdated;
    }
}
