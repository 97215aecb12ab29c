/*
 * Defines the instrument list's grid view, with three columns bound to the IsDefault, Name and
 * Status fields. Only the IsDefault check box can be focused and edited. Each check change is
 * posted to the data source straight away, filtering and sorting are off for every column, and
 * only one row can be selected at a time.
 */
using System;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Telvimex.LC120.InstrumentManager.Controls.InstrumentListGrid
{
    /// <summary>
    /// InstrumentListGridView class
    /// </summary>
    public sealed class InstrumentListGridView : GridView
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentListGridView"/> class.
        /// </summary>
        public InstrumentListGridView()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentListGridView"/> class.
        /// InstrumentListGridView initialization
        /// </summary>
        /// <param name="grid">GridControl instance</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Object is assigned to another object.")]
        public InstrumentListGridView(GridControl grid)
            : base(grid)
        {
            // One repository item serves every cell of the IsDefault column. ExportMode.Value
            // makes exports write the underlying value rather than the displayed text.
            RepositoryItemCheckEdit isdefaultEdit = new RepositoryItemCheckEdit();
            isdefaultEdit.ExportMode = ExportMode.Value;
            // Posting on each value change pushes the tick into the bound data at once, instead of
            // waiting for the cell to lose focus.
            isdefaultEdit.EditValueChanged += this.RepItem_EditValueChanged;

            this.Columns.AddRange(new GridColumn[] {
                 new GridColumn()
                {
                    // Name and FieldName come from the same resource value; the loop below finds
                    // the IsDefault column by FieldName.
                    Name = InstrumentListGridResource.IsDefaultColumnField,
                    Caption = InstrumentListGridResource.IsDefaultColumnCaption,
                    FieldName = InstrumentListGridResource.IsDefaultColumnField,
                    Visible = true,
                    VisibleIndex = 0,
                    ColumnEdit = isdefaultEdit
                },
                new GridColumn()
                {
                    Name = InstrumentListGridResource.NameColumnField,
                    Caption = InstrumentListGridResource.NameColumnCaption,
                    FieldName = InstrumentListGridResource.NameColumnField,
                    Visible = true,
                    VisibleIndex = 1
                },
                new GridColumn()
                {
                    Name = InstrumentListGridResource.StatusColumnField,
                    Caption = InstrumentListGridResource.StatusColumnCaption,
                    FieldName = InstrumentListGridResource.StatusColumnField,
                    Visible = true,
                    VisibleIndex = 2
                }});

            foreach (GridColumn column in this.Columns)
            {
                // Only the IsDefault column can be edited and focused, at a fixed width of 50
                // pixels. Name and Status stay read-only because focus cannot enter them.
                if (column.FieldName == InstrumentListGridResource.IsDefaultColumnField)
                {
                    column.OptionsColumn.FixedWidth = true;
                    column.Width = 50;
                    column.OptionsColumn.AllowEdit = true;
                    column.OptionsColumn.AllowFocus = true;
                }
                else
                {
                    column.OptionsColumn.AllowEdit = false;
                    column.OptionsColumn.AllowFocus = false;
                }
                // Column filtering, the auto-filter row and sorting are turned off for every
                // column, so rows cannot be reordered or hidden from the column headers.
                column.OptionsFilter.AllowFilter = false;
                column.OptionsFilter.AllowAutoFilter = false;
                column.OptionsColumn.AllowSort = DefaultBoolean.False;
            }
            // Single selection by row: choosing a row replaces any earlier selection.
            this.OptionsSelection.MultiSelect = false;
            this.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// A Edit value changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">EventArgs instance</param>
        private void RepItem_EditValueChanged(object sender, EventArgs e)
        {
            PostEditor();
        }

        #endregion

        #region overriden methods

        /// <summary>
        /// A overridden view name of representing class.
        /// </summary>
        protected override string ViewName
        {
            get
            {
                // Matches the name that InstrumentListGridControl.CreateDefaultView passes to
                // CreateView when it builds its default view.
                return "InstrumentListGridView";
            }
        }

        #endregion
    }
}
