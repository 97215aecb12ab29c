/*
 * Customises a DevExpress grid view into a results table and adds multi-row editing of selected
 * cells. The constructor builds a fixed set of columns, and only the color and excluded columns
 * can be edited. A left click on a selected row in a column enabled for multi-row edit stores the
 * selection. ShownEditor selects those rows again and, for check boxes, flips the focused value.
 * CellValueChanged then copies the focused row's new value to every other selected item by
 * reflection. Position and dye columns sort through a custom comparison, layouts are saved and
 * restored as XML strings, and layout changes mark a dirty-state manager once one is assigned.
 */
namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase 
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using DevExpress.Data;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraPrinting;

    using log4net;

    using Telvimex.LC120.ControlKit;
    using Telvimex.LC120.Core;
    using Telvimex.LC120.Infrastructure.Common.Utils;
    using Telvimex.LC120.Infrastructure.Interface.Services;

    /// <summary>
    /// ResultGridView class.
    /// </summary>
    public sealed class ResultGridView : GridView
    {
        /// <summary>
        /// Maps a column Name to whether an edit in that column spreads to all selected rows. A
        /// column missing from the map counts as disabled, because every lookup checks ContainsKey
        /// first.
        /// </summary>
        private readonly Dictionary<string, bool> columnMultiRowEditAvailability = new Dictionary<string, bool>();

        /// <summary>
        /// Dye names in the order the dye column should sort. The field is created once and only
        /// ever cleared and refilled, never replaced.
        /// </summary>
        private List<string> dyeOrderDefinition = new List<string>();

        /// <summary>
        /// Row handles that were selected when a multi-edit click happened. MouseDown fills it, and
        /// ShownEditor reselects those rows and then sets it back to null.
        /// </summary>
        private int[] selection;

        /// <summary>
        /// Set to false from the multi-edit MouseDown until ShownEditor has restored the selection,
        /// so selection changes made in between can be ignored by code that reads
        /// HandleSelectionChanged.
        /// </summary>
        private bool handleSelectionChanged = true;

        /// <summary>
        /// Sort order per field name after the last EndSorting. It is null until the first sort, so
        /// that first sort is only recorded and never marks the layout dirty.
        /// </summary>
        private Dictionary<string, ColumnSortOrder> previousSorting;

        /// <summary>
        /// Group count after the last EndGrouping. It starts at zero, so the first grouping of an
        /// ungrouped view counts as a change.
        /// </summary>
        private int previousGroupCount;

        /// <summary>
        /// Stays null until the DirtyStateManager setter runs. Until then, NotifyLayoutChanged does
        /// nothing.
        /// </summary>
        private IDirtyStateManager dirtyStateManager;

        /// <summary>
        /// The logger instance.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(ResultGridView));

        #region construktor
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultGridView"/> class.
        /// </summary>
        public ResultGridView()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultGridView"/> class.
        /// </summary>
        /// <param name="grid">The grid control.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Object is assigned to another object.")]
        public ResultGridView(GridControl grid)
            : base(grid)
        {
            // The color editor's EditValueChanged posts the value at once, so CellValueChanged
            // runs without leaving the cell. ShowText is false, so the cell shows only the color,
            // while export still uses the display text.
            RepositoryItemCustomTextColorEdit repColorEdit = new RepositoryItemCustomTextColorEdit();
            repColorEdit.EditValueChanged += this.RepItemEditValueChanged;
            repColorEdit.ShowWebColors = false;
            repColorEdit.ShowSystemColors = false;
            repColorEdit.ExportMode = ExportMode.DisplayText;
            repColorEdit.ShowText = false;

            // The check editor also posts its value on every change and exports its display text.
            RepositoryItemCheckEdit repCheckEdit = new RepositoryItemCheckEdit();
            repCheckEdit.ExportMode = ExportMode.DisplayText;
            repCheckEdit.EditValueChanged += this.RepItemEditValueChanged;

            // Each column uses the same constant for Name and FieldName, so the Name-keyed
            // availability map matches the FieldName checks made elsewhere. Position and dye use
            // ColumnSortMode.Custom, which routes their sorting to ResultGridViewCustomColumnSort.
            this.Columns.AddRange(
                new[]
                {
                    new GridColumn
                    {
                        Name = ResultGridBase.ColorColumnField, 
                        Caption = ResultGridBase.ColorColumnCaption, 
                        FieldName = ResultGridBase.ColorColumnField, 
                        Visible = true, 
                        VisibleIndex = 0, 
                        ColumnEdit = repColorEdit
                    }, 
                    new GridColumn
                    {
                        Name = ResultGridBase.PositionColumnField, 
                        Caption = ResultGridBase.PositionColumnCaption, 
                        FieldName = ResultGridBase.PositionColumnField, 
                        SortMode = ColumnSortMode.Custom, 
                        Visible = true, 
                        VisibleIndex = 1
                    },
                    new GridColumn
                    {
                        Name = ResultGridBase.SampleNameColumnField, 
                        Caption = ResultGridBase.SampleNameColumnCaption, 
                        FieldName = ResultGridBase.SampleNameColumnField, 
                        Visible = true, 
                        VisibleIndex = 2
                    },
                    new GridColumn
                    {
                        Name = ResultGridBase.GeneNameColumnField, 
                        Caption = ResultGridBase.GeneNameColumnCaption, 
                        FieldName = ResultGridBase.GeneNameColumnField, 
                        Visible = true, 
                        VisibleIndex = 3
                    }, 
                    new GridColumn
                    {
                        Name = ResultGridBase.ExcludedColumnField, 
                        Caption = ResultGridBase.ExcludedColumnCaption, 
                        FieldName = ResultGridBase.ExcludedColumnField, 
                        Visible = true, 
                        VisibleIndex = 4, 
                        ColumnEdit = repCheckEdit
                    }, 
                    new GridColumn
                    {
                        Name = ResultGridBase.SampleTypeColumnField, 
                        Caption = ResultGridBase.SampleTypeColumnCaption, 
                        FieldName = ResultGridBase.SampleTypeColumnField, 
                        Visible = true, 
                        VisibleIndex = 5
                    }, 
                    new GridColumn
                    {
                        Name = ResultGridBase.DyeColumnField, 
                        Caption = ResultGridBase.DyeColumnCaption, 
                        FieldName = ResultGridBase.DyeColumnField, 
                        SortMode = ColumnSortMode.Custom, 
                        Visible = true, 
                        VisibleIndex = 6
                    },
                    new GridColumn
                    {
                        Name = ResultGridBase.NotesColumnField, 
                        Caption = ResultGridBase.NotesColumnCaption, 
                        FieldName = ResultGridBase.NotesColumnField, 
                        Visible = true, 
                        VisibleIndex = 7
                    },
                    new GridColumn
                    {
                        Name = ResultGridBase.PrepNoteColumnField, 
                        Caption = ResultGridBase.PrepNoteColumnCaption, 
                        FieldName = ResultGridBase.PrepNoteColumnField, 
                        Visible = true, 
                        VisibleIndex = 8
                    },
                    new GridColumn
                    {
                        Name = ResultGridBase.NumberColumnField, 
                        Caption = ResultGridBase.NumberColumnCaption, 
                        FieldName = ResultGridBase.NumberColumnField, 
                        Visible = true, 
                        VisibleIndex = 9 
                    }
                });

            // Only color and excluded start with multi-row edit enabled. Other columns can be
            // added through SetMultiRowEditAvailability.
            this.columnMultiRowEditAvailability.Add(ResultGridBase.ColorColumnField, true);
            this.columnMultiRowEditAvailability.Add(ResultGridBase.ExcludedColumnField, true);

            // set special columns in row
            this.Columns[ResultGridBase.NumberColumnField].AppearanceCell.Options.UseTextOptions = true;
            // The number column's cell text is aligned to the near side instead of the default
            // alignment.
            this.Columns[ResultGridBase.NumberColumnField].AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;

            // change some options of each column
            foreach (GridColumn column in this.Columns)
            {
                // define editable columns
                if (column.Name.Equals(ResultGridBase.ColorColumnField, StringComparison.Ordinal) ||
                    column.Name.Equals(ResultGridBase.ExcludedColumnField, StringComparison.Ordinal))
                {
                    // EditorShowMode belongs to the whole view, so both editable columns set the
                    // same view-wide option. Because the editor opens on mouse down, one click
                    // runs MouseDown and then ShownEditor.
                    column.View.OptionsBehavior.EditorShowMode = EditorShowMode.MouseDown;
                }
                else
                {
                    // all other columns cannot be edited or focused.
                    column.OptionsColumn.AllowEdit = false;
                    // Columns that are not editable also cannot take focus, so the focused cell
                    // can only be the color or excluded column.
                    column.OptionsColumn.AllowFocus = false;
                }
            }

            // Attach custom sorting.
            this.CustomColumnSort += this.ResultGridViewCustomColumnSort;

            // Multiple rows can be selected; whole rows are selected.
            this.OptionsSelection.MultiSelect = true;
            // Whole rows are selected, which lets GetSelectedRows return the rows a multi-row edit
            // applies to.
            this.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            // The focused row gets no special highlight, so it looks the same as the other
            // selected rows.
            this.OptionsSelection.EnableAppearanceFocusedRow = false;

            // A multi-edit click raises these events in this order: MouseDown stores the
            // selection, ShownEditor restores it, and CellValueChanged spreads the value.
            this.MouseDown += this.ResultGridViewMouseDown;
            this.CustomDrawRowIndicator += this.ResultGridViewCustomDrawRowIndicator;
            this.ShownEditor += this.ResultGridViewShownEditor;
            this.CellValueChanged += this.ResultGridViewCellValueChanged;
            // The default sort is position and then dye, both ascending. Both columns use the
            // custom comparison.
            this.SortInfo.AddRange(new[]
                {
                    new GridColumnSortInfo(this.Columns[ResultGridBase.PositionColumnField], ColumnSortOrder.Ascending),
                    new GridColumnSortInfo(this.Columns[ResultGridBase.DyeColumnField], ColumnSortOrder.Ascending)
                });
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets the dye order definition array.
        /// </summary>
        public IEnumerable<string> DyeOrderDefinition
        {
            get
            {
                // Returns the live internal list, not a copy.
                return this.dyeOrderDefinition;
            }

            set
            {
                // Assigning null leaves an empty list. Any other value is copied, so later changes
                // to the source sequence are not seen here.
                this.dyeOrderDefinition.Clear();
                if (value != null)
                {
                    this.dyeOrderDefinition.AddRange(value);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the SelectionChanged event should be handled.
        /// </summary>
        public bool HandleSelectionChanged
        {
            get
            {
                return this.handleSelectionChanged;
            }
        }

        /// <summary>
        /// Gets the view name.
        /// </summary>
        protected override string ViewName
        {
            get
            {
                return "ResultGridView";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether layout changes should be propagated.
        /// </summary>
        public bool NotifyGridLayoutChanged
        {
            // Set to false while LoadUserSettings restores a layout. The DirtyStateManager setter
            // sets it to true.
            get;
            set;
        }
        #endregion

        #region methods
        /// <summary>
        /// Decide implementation of copy to clipboard.
        /// </summary>
        public override void CopyToClipboard()
        {
            // Set the options for the text export operation. This determines
            // that the exported file will be a tab-delimited text file.
            var textOptions = new TextExportOptions
            {
                Separator = "\t", 
                TextExportMode = TextExportMode.Text, 
                QuoteStringsWithSeparators = true, 
                Encoding = System.Text.Encoding.UTF8
            };

            // If the export fails, this stays empty, and the empty string is still put on the
            // clipboard.
            var exportedData = string.Empty;
            try
            {
                using (var memStream = new MemoryStream())
                {
                    // With this flag set, ExportToText writes only the selected rows. It is
                    // cleared right after the export so later printing includes all rows again.
                    this.OptionsPrint.PrintSelectedRowsOnly = true;

                    // Export the grid's data to tab-delimited text.
                    this.ExportToText(memStream, textOptions);
                    this.OptionsPrint.PrintSelectedRowsOnly = false;
                    // The stream is rewound so the reader starts at the text just written.
                    memStream.Seek(0, SeekOrigin.Begin);

                    using (var streamReader = new StreamReader(memStream))
                    {
                        exportedData = streamReader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                ResultGridView.log.Error(string.Format(CultureInfo.CurrentCulture, "Error while copying sample list."), ex);
            }

            try
            {
                // Copies the text to the clipboard so it stays after the application exits. If the
                // clipboard is busy, the call retries 4 times, waiting 25 ms between tries.
                Clipboard.SetDataObject(exportedData, true, 4, 25);
            }
            catch (ExternalException ex)
            {
                ResultGridView.log.Error("Copy samples from table view to clipboard failed. The Clipboard could not be cleared.", ex);
            }
        }

        /// <summary>
        /// Gets the user settings.
        /// </summary>
        /// <returns>The user settings.</returns>
        public GridUserSettings GetUserSettings()
        {
            // Writes the layout as XML into memory, rewinds, and reads it back as a UTF-8 string
            // into XmlSettings.
            var settings = new GridUserSettings();
            using (var ms = new MemoryStream())
            {
                this.SaveLayoutToStream(ms);
                using (var sr = new StreamReader(ms, System.Text.Encoding.UTF8))
                {
                    ms.Seek(0, SeekOrigin.Begin);
                    settings.XmlSettings = sr.ReadToEnd();
                }
            }

            return settings;
        }

        /// <summary>
        /// Loads the user settings.
        /// </summary>
        /// <param name="userSettings">The user settings.</param>
        public void LoadUserSettings(GridUserSettings userSettings)
        {
            // A null settings object or blank XML leaves the current layout unchanged.
            if (userSettings != null && !string.IsNullOrWhiteSpace(userSettings.XmlSettings))
            {
                // Restoring the layout raises layout events. Turning notification off keeps them
                // from marking the view dirty. Afterwards it is set to true, whatever its value
                // was before the call.
                this.NotifyGridLayoutChanged = false;
                using (var ms = new MemoryStream())
                {
                    using (var sw = new StreamWriter(ms))
                    {
                        sw.Write(userSettings.XmlSettings);
                        // Flushing pushes the buffered text into the memory stream before it is
                        // rewound and read by RestoreLayoutFromStream.
                        sw.Flush();
                        ms.Seek(0, SeekOrigin.Begin);
                        this.RestoreLayoutFromStream(ms);
                    }
                }

                this.NotifyGridLayoutChanged = true;
            }
        }

        /// <summary>
        /// Sets multi row edit availability.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="enabled">true, if the specified column should be enabled; otherwise, false.</param>
        public void SetMultiRowEditAvailability(string columnName, bool enabled)
        {
            // Adds the entry or overwrites it. Enabling a column here changes how MouseDown,
            // ShownEditor and CellValueChanged treat it, but a user can still only edit it if the
            // column allows editing.
            if (this.columnMultiRowEditAvailability.ContainsKey(columnName))
            {
                this.columnMultiRowEditAvailability[columnName] = enabled;
            }
            else
            {
                this.columnMultiRowEditAvailability.Add(columnName, enabled);
            }
        }

        /// <summary>
        /// Invoked when the edit value of a repository item changes.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void RepItemEditValueChanged(object sender, EventArgs e)
        {
            // Shows the hourglass while PostEditor commits the editor's value to the focused row,
            // so the change applies on the click rather than when the user leaves the cell.
            Hourglass.Enabled = true;
            try
            {
                this.PostEditor();
            }
            finally
            {
                Hourglass.Enabled = false;
            }
        }

        private void ResultGridViewCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Runs only for columns enabled for multi-row edit. Other columns keep single-cell
            // changes.
            if (this.columnMultiRowEditAvailability.ContainsKey(e.Column.Name) && this.columnMultiRowEditAvailability[e.Column.Name])
            {
                // List-change events are paused only when ResultGridControl reports a binding-list
                // data source and the edit is not in the color column. Color changes are applied
                // without pausing.
                var disableSignalling = this.DataSource != null && ((ResultGridControl)this.GridControl).IsBindingListDataSource(this.DataSource)
                    && e.Column.FieldName != ResultGridBase.ColorColumnField;
                // These LINQ queries are lazy. Each Any and the foreach below call GetSelectedRows
                // and GetRow again.
                var otherSelectedRows = this.GetSelectedRows().Where(i => i != this.FocusedRowHandle);
                var otherSelectedItems = otherSelectedRows.Select(i => this.GetRow(i));

                if (disableSignalling)
                {
                    if (otherSelectedItems.Any())
                    {
                        // Turns off RaiseListChangedEvents through reflection, so setting values
                        // on the other items raises no list change for each item. This happens
                        // only when there is at least one other item.
                        this.DataSource.GetType().GetProperty("RaiseListChangedEvents").SetValue(this.DataSource, false, null);
                    }
                }

                // The focused row already holds the edited value. For example, with rows 2, 5 and
                // 7 selected and row 5 focused, setting Excluded to true on row 5 sets Excluded to
                // true on the items of rows 2 and 7.
                var newValue = this.GetRowCellValue(this.FocusedRowHandle, e.Column);

                try
                {
                    foreach(var item in otherSelectedItems)
                    {
                        if (item != null)
                        {
                            var t = item.GetType();
                            // The value is written to the item property named after the column's
                            // FieldName. Items without that property are skipped.
                            var p = t.GetProperty(e.Column.FieldName);
                            if (p != null)
                            {
                                p.SetValue(item, newValue, null);
                            }
                        }
                    }
                }
                finally
                {
                    // Runs even if a property set throws. It turns list-change events back on,
                    // then calls ResetBindings once so bound controls refresh a single time for
                    // all the changed items.
                    if (disableSignalling && otherSelectedItems.Any())
                    {
                        this.DataSource.GetType().GetProperty("RaiseListChangedEvents").SetValue(this.DataSource, true, null);
                        this.DataSource.GetType().GetMethod("ResetBindings").Invoke(this.DataSource, null);
                    }
                }
            }
        }

        /// <summary>
        /// Draws an asterisk in the top-most row indicator.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void ResultGridViewCustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            if (e.Info.IsTopMost)
            {
                // The top-most row indicator shows an asterisk instead of its image.
                e.Info.DisplayText = "*";
                e.Info.ImageIndex = -1;
            }
        }

        /// <summary>
        /// Pre-selects the rows to be affected by multiple edit. Disables focus change during rows selection.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void ResultGridViewMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                var view = sender as GridView;
                var hitInfo = view.CalcHitInfo(e.Location);
                // Applies only to a left click on a cell of an enabled column in a row that is
                // already selected. Clicks on unselected rows keep the normal selection behavior.
                if (hitInfo.InRowCell &&
                    this.columnMultiRowEditAvailability.ContainsKey(hitInfo.Column.Name) &&
                    this.columnMultiRowEditAvailability[hitInfo.Column.Name] &&
                    view.IsRowSelected(hitInfo.RowHandle))
                {
                    // Stores the current selection and pauses selection handling before focusing
                    // the clicked cell. This lets ShownEditor restore the selection that existed
                    // before the click.
                    this.handleSelectionChanged = false;
                    this.selection = view.GetSelectedRows();
                    view.FocusedColumn = hitInfo.Column;
                    view.FocusedRowHandle = hitInfo.RowHandle;
                }

                // A left click on a column header selects all rows.
                if (hitInfo.HitTest == GridHitTest.Column)
                {
                    this.SelectAll();
                }
            }
        }

        /// <summary>
        /// Performs multiple edit of cell value after editor is activated.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void ResultGridViewShownEditor(object sender, EventArgs e)
        {
            var view = sender as GridView;
            // Only enabled columns are handled. The stored selection is cleared after this block
            // whether or not it was used.
            if (this.columnMultiRowEditAvailability.ContainsKey(view.FocusedColumn.Name) && this.columnMultiRowEditAvailability[view.FocusedColumn.Name])
            {
                if (this.selection != null)
                {
                    // BeginSelection and EndSelection group the reselection of the stored rows
                    // into one selection update.
                    view.BeginSelection();
                    foreach (var rowHandle in this.selection)
                    {
                        view.SelectRow(rowHandle);
                    }

                    view.EndSelection();

                    // enable the SelectionChanged event
                    this.handleSelectionChanged = true;
                    // The toggle happens only when more than one row was selected and the editor's
                    // type is exactly RepositoryItemCheckEdit, not a subclass. SetRowCellValue
                    // then raises CellValueChanged, which copies the flipped value to the other
                    // rows. For example, a false cell among three selected rows becomes true, and
                    // the other two rows become true as well. The cast expects a non-null bool in
                    // the cell.
                    if (this.selection.Length > 1 && view.FocusedColumn.ColumnEdit != null && view.FocusedColumn.ColumnEdit.GetType() == typeof(RepositoryItemCheckEdit))
                    {
                        {
                            Hourglass.Enabled = true;
                            try
                            {
                                var value = (bool)view.GetRowCellValue(view.FocusedRowHandle, view.FocusedColumn);
                                view.SetRowCellValue(view.FocusedRowHandle, view.FocusedColumn, !value);
                            }
                            finally
                            {
                                Hourglass.Enabled = false;
                            }
                        }
                    }
                }

                this.selection = null;
            }
        }

        /// <summary>
        /// position sorting and dye sorting.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void ResultGridViewCustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            // Only position and dye reach this handler, because their SortMode is Custom. With no
            // sort order, the default handling is left in place.
            if (e.SortOrder != ColumnSortOrder.None)
            {
                e.Handled = true;
                // Cell values are read as strings. A value that is not a string becomes null
                // before the comparison.
                var text1 = this.GetListSourceRowCellValue(e.ListSourceRowIndex1, e.Column) as string;
                var text2 = this.GetListSourceRowCellValue(e.ListSourceRowIndex2, e.Column) as string;
                // Ascending compares positions with ByRow. Descending compares with ByColumn and
                // then negates the result.
                var massCompareType = e.SortOrder == ColumnSortOrder.Ascending
                                      ? ComparingUtils.PositionCompareType.ByRow
                                      : ComparingUtils.PositionCompareType.ByColumn;
                if (e.Column.Name == ResultGridBase.DyeColumnField)
                {
                    if (this.DyeOrderDefinition != null)
                    {
                        // A comparer is built from the dye order list for each pair compared, so a
                        // new order takes effect on the next sort.
                        var dyeComp = new PredefinedStringComparer(this.dyeOrderDefinition);
                        e.Result = dyeComp.Compare(text1, text2);
                    }
                }
                else
                {
                    e.Result = ComparingUtils.ComparePosition(text1, text2, massCompareType);

                    if (massCompareType == ComparingUtils.PositionCompareType.ByColumn)
                    {
                        e.Result = -e.Result;
                    }
                }
            }
        }

        private void GridViewOnLayoutChanged(object sender, EventArgs eventArgs)
        {
            this.NotifyLayoutChanged();
        }

        private void OnEndSorting(object sender, EventArgs eventArgs)
        {
            // Records each sorted column's FieldName with its order. SequenceEqual compares pairs
            // in sequence, so the same sort columns listed in a different order count as a change.
            var currentSorting = this.SortedColumns.OfType<GridColumn>().ToDictionary(x => x.FieldName, x => x.SortOrder);
            if (previousSorting != null && !previousSorting.SequenceEqual(currentSorting))
            {
                this.NotifyLayoutChanged();
            }

            previousSorting = currentSorting;
        }

        private void OnEndGrouping(object sender, EventArgs eventArgs)
        {
            // Only a change in the number of grouped columns counts as a layout change.
            var currentGrouping = this.GroupCount;
            if (previousGroupCount != currentGrouping)
            {
                this.NotifyLayoutChanged();
            }

            previousGroupCount = currentGrouping;
        }

        private void NotifyLayoutChanged()
        {
            // Marks the state dirty only when notification is on and a manager is assigned.
            if (this.NotifyGridLayoutChanged && this.dirtyStateManager != null)
            {
                this.dirtyStateManager.IsDirty = true;
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the dirty state manager.
        /// </summary>
        public IDirtyStateManager DirtyStateManager
        {
            get
            {
                return this.dirtyStateManager;
            }

            set
            {
                // A null assignment is ignored and keeps the previous manager. Each non-null
                // assignment turns notification on and attaches the layout handlers, so assigning
                // again subscribes them again.
                if (value != null)
                {
                    this.dirtyStateManager = value;
                    this.NotifyGridLayoutChanged = true;

                    this.ColumnFilterChanged += this.GridViewOnLayoutChanged;

                    this.ColumnChanged += this.GridViewOnLayoutChanged;

                    this.ColumnPositionChanged += this.GridViewOnLayoutChanged;

                    this.ColumnWidthChanged += this.GridViewOnLayoutChanged;

                    this.EndSorting += this.OnEndSorting;

                    this.EndGrouping += this.OnEndGrouping;
                }
            }
        }
    }
}
