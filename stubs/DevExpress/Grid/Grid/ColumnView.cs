// Stand-in for DevExpress.XtraGrid.Views.Base (BaseView, ColumnView: the rows of the data source, their order, focus and selection), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// Supplies the grid views with their event argument types, plus a BaseView that builds its
    /// view info and handler from the registrator the grid control lists under the view's name,
    /// falling back to the view's own defaults. ColumnView holds the rows: BindData reads the data
    /// source into a list and its item properties. The rows are data source indices, filtered by
    /// CustomRowFilter and sorted by SortInfo with ties kept in source order, and a row handle is a
    /// position in that order. RefreshData only marks the rows stale, and EnsureRows, reached
    /// through RowCount, FocusedRowHandle and the selection getters, rebuilds them once. Focus and
    /// selection hold the row objects themselves, compared by reference for reference types, so
    /// they follow rows across re-sorting and drop rows that leave the list; an in-place editor is
    /// loaded from its cell, and PostEditor validates its value and writes it back through
    /// SetRowCellValue.
    /// </summary>
    public class InvalidRowExceptionEventArgs : ExceptionEventArgs
    {
        public InvalidRowExceptionEventArgs(string errorText, Exception exception, int rowHandle, object row) : base(errorText, exception)
        {
            RowHandle = rowHandle; Row = row; WindowCaption = "Error";
        }

        public int RowHandle { get; private set; }
        public object Row { get; private set; }
        public string WindowCaption { get; set; }
    }

    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);

    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(string errorText, Exception exception) { ErrorText = errorText; Exception = exception; ExceptionMode = ExceptionMode.DisplayError; }
        public string ErrorText { get; set; }
        public Exception Exception { get; private set; }
        public ExceptionMode ExceptionMode { get; set; }
    }

    public class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRow, bool visible) { ListSourceRow = listSourceRow; Visible = visible; }
        public int ListSourceRow { get; private set; }
        public bool Visible { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);

    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value) { Value = value; Valid = true; }
        public object Value { get; set; }
        public bool Valid { get; set; }
        public string ErrorText { get; set; }
    }

    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    /// <summary>Base of the views a grid control shows.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;
        private BaseViewInfo viewInfo;
        private BaseViewHandler handler;
        private int updateCount;

        public event EventHandler DataSourceChanged;
        public event EventHandler Layout;
        public event EventHandler GotFocus;
        public event EventHandler LostFocus;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;

        protected BaseView() { }

        public string Name { get; set; }
        public object Tag { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public bool IsLoading { get; private set; }

        /// <summary>The name that pairs the view with its registrator.</summary>
        protected virtual string ViewName { get { return "BaseView"; } }
        internal string RegistrationName { get { return ViewName; } }

        public virtual GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                if (gridControl == value) return;
                gridControl = value;
                viewInfo = null;
                handler = null;
                if (value != null) OnGridControlChanged();
            }
        }

        protected virtual void OnGridControlChanged() { }

        public object DataSource { get { return gridControl == null ? null : gridControl.DataSource; } }


        internal BaseViewInfo BaseViewInfo
        {
            get
            {
                if (viewInfo == null)
                {
                    BaseInfoRegistrator r = gridControl == null ? null : gridControl.AvailableViews[ViewName];
                    viewInfo = r == null ? null : r.CreateViewInfo(this);
                    if (viewInfo == null || viewInfo.View != this) viewInfo = CreateDefaultViewInfo();
                }
                return viewInfo;
            }
        }

        internal BaseViewHandler Handler
        {
            get
            {
                if (handler == null)
                {
                    BaseInfoRegistrator r = gridControl == null ? null : gridControl.AvailableViews[ViewName];
                    handler = r == null ? null : r.CreateHandler(this);
                    if (handler == null || handler.BaseView != this) handler = CreateDefaultHandler();
                }
                return handler;
            }
        }

        internal abstract BaseViewInfo CreateDefaultViewInfo();
        internal abstract BaseViewHandler CreateDefaultHandler();

        public virtual void BeginInit() { IsLoading = true; }
        public virtual void EndInit() { IsLoading = false; LayoutChanged(); }

        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (--updateCount <= 0) { updateCount = 0; LayoutChanged(); } }
        protected bool IsLockUpdate { get { return updateCount > 0; } }

        public virtual void BeginDataUpdate() { BeginUpdate(); }
        public virtual void EndDataUpdate() { EndUpdate(); RefreshData(); }

        public virtual void RefreshData() { }

        /// <summary>Recalculates the layout and repaints.</summary>
        public virtual void LayoutChanged()
        {
            if (IsLockUpdate) return;
            if (Layout != null) Layout(this, EventArgs.Empty);
            if (gridControl != null) gridControl.OnViewLayoutChanged(this);
        }

        public void Invalidate() { if (gridControl != null && !IsLockUpdate) gridControl.Invalidate(); }

        public virtual void Focus() { if (gridControl != null) gridControl.Focus(); }

        /// <summary>
        /// Copies nothing in this stub, unlike DevExpress, where it puts the text of the selected
        /// rows on the clipboard.
        /// </summary>
        public virtual void CopyToClipboard() { }

        public virtual int RowCount { get { return 0; } }
        public virtual bool IsEditing { get { return false; } }
        public virtual BaseEdit ActiveEditor { get { return null; } }
        public virtual void ShowEditor() { }
        public virtual bool PostEditor() { return true; }
        public virtual bool CloseEditor() { return true; }
        public virtual void HideEditor() { }
        public virtual bool UpdateCurrentRow() { return true; }

        internal void RaiseDataSourceChanged() { if (DataSourceChanged != null) DataSourceChanged(this, EventArgs.Empty); }
        internal void RaiseMouseDown(MouseEventArgs e) { if (MouseDown != null) MouseDown(this, e); }
        internal void RaiseMouseUp(MouseEventArgs e) { if (MouseUp != null) MouseUp(this, e); }
        internal void RaiseMouseMove(MouseEventArgs e) { if (MouseMove != null) MouseMove(this, e); }
        internal void RaiseClick(EventArgs e) { if (Click != null) Click(this, e); }
        internal void RaiseDoubleClick(EventArgs e) { if (DoubleClick != null) DoubleClick(this, e); }
        internal void RaiseKeyDown(KeyEventArgs e) { if (KeyDown != null) KeyDown(this, e); }
        internal void RaiseKeyUp(KeyEventArgs e) { if (KeyUp != null) KeyUp(this, e); }
        internal void RaiseKeyPress(KeyPressEventArgs e) { if (KeyPress != null) KeyPress(this, e); }
        internal void RaiseGotFocus() { if (GotFocus != null) GotFocus(this, EventArgs.Empty); }
        internal void RaiseLostFocus() { if (LostFocus != null) LostFocus(this, EventArgs.Empty); }

        internal virtual void Draw(Graphics g, Rectangle bounds) { }
        internal virtual void OnResize(Rectangle bounds) { }
        internal virtual void OnDataChanged() { }
        internal virtual void OnLostFocusInternal() { }

        protected override void Dispose(bool disposing)
        {
            GridControl grid = gridControl;
            base.Dispose(disposing);
            if (disposing && grid != null && grid.MainView == this) grid.OnMainViewDisposed(this);
        }
    }

    /// <summary>
    /// The rows of the data source as the view shows them: filtered (CustomRowFilter), sorted
    /// (SortInfo, CustomColumnSort), with a focused row and selected rows. A row handle is the
    /// row's position in that order; selection and focus follow the row objects across re-sorting
    /// and list resets.
    /// </summary>
    public abstract class ColumnView : BaseView
    {
        private sealed class RefComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) { return x != null && x.GetType().IsValueType ? x.Equals(y) : ReferenceEquals(x, y); }
            public int GetHashCode(object obj) { return obj == null ? 0 : obj.GetType().IsValueType ? obj.GetHashCode() : RuntimeHelpers.GetHashCode(obj); }
        }

        private readonly GridColumnCollection columns;
        private readonly GridColumnSortInfoCollection sortInfo;
        private readonly List<GridColumn> visibleColumns = new List<GridColumn>();
        private readonly HashSet<object> selected = new HashSet<object>(new RefComparer());
        private readonly Dictionary<GridColumn, Dictionary<object, object>> unboundValues = new Dictionary<GridColumn, Dictionary<object, object>>();
        private readonly Dictionary<GridColumn, string> columnErrors = new Dictionary<GridColumn, string>();
        private readonly ColumnViewOptionsFilter optionsFilter = new ColumnViewOptionsFilter();
        private IList list = new object[0];
        private IBindingList boundList;
        private bool dataBound;
        private PropertyDescriptorCollection props = PropertyDescriptorCollection.Empty;
        private List<int> rows = new List<int>();
        private object focusedRow;
        private INotifyPropertyChanged watchedRow;
        private int focusedHandle = GridControl.InvalidRowHandle;
        private bool hasFocusedRow;
        private GridColumn focusedColumn;
        private int selectionLock;
        private bool selectionChangedPending;
        private bool rebuilding;
        private bool rowsPending;
        private bool rowModified;

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event RowFilterEventHandler CustomRowFilter;
        /// <summary>
        /// Never raised in this stub, which has no column filters; DevExpress raises it when the
        /// view's filter changes.
        /// </summary>
        public event EventHandler ColumnFilterChanged;
        public event EventHandler StartSorting;
        public event EventHandler EndSorting;
        public event EventHandler RowCountChanged;
        public event ValidateRowEventHandler ValidateRow;
        public event InvalidRowExceptionEventHandler InvalidRowException;
        public event RowAllowEventHandler BeforeLeaveRow;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event InvalidValueExceptionEventHandler InvalidValueException;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event CustomRowCellEditEventHandler CustomRowCellEditForEditing;

        protected ColumnView()
        {
            columns = new GridColumnCollection(this);
            sortInfo = new GridColumnSortInfoCollection(this);
        }

        public GridColumnCollection Columns { get { return columns; } }
        public GridColumnSortInfoCollection SortInfo { get { return sortInfo; } }
        public ColumnViewOptionsFilter OptionsFilter { get { return optionsFilter; } }
        public OptionsLayoutGrid OptionsLayout { get; } = new OptionsLayoutGrid();
        public ColumnViewOptionsBehavior OptionsBehavior { get { return OptionsBehaviorBase; } }
        public ColumnViewOptionsSelection OptionsSelection { get { return OptionsSelectionBase; } }
        internal abstract ColumnViewOptionsBehavior OptionsBehaviorBase { get; }
        internal abstract ColumnViewOptionsSelection OptionsSelectionBase { get; }
        /// <summary>
        /// This flag is only stored in this stub, and rows are filtered only by CustomRowFilter;
        /// DevExpress applies the view's filter criteria while this is true.
        /// </summary>
        public bool ActiveFilterEnabled { get; set; } = true;

        /// <summary>The visible columns in display order.</summary>
        public List<GridColumn> VisibleColumns { get { return visibleColumns.ToList(); } }
        internal List<GridColumn> VisibleColumnsList { get { return visibleColumns; } }

        public GridColumn[] SortedColumns { get { return sortInfo.Columns.ToArray(); } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && boundList != null) boundList.ListChanged -= OnListChanged;
            base.Dispose(disposing);
        }

        #region Columns
        internal void OnColumnAdded(GridColumn c)
        {
            // Visible or VisibleIndex set before the column joined the view.
            if (c.visible || c.pendingVisibleIndex >= 0) SetColumnVisibleIndex(c, c.pendingVisibleIndex >= 0 ? c.pendingVisibleIndex : int.MaxValue);
            if (c.SortOrder != ColumnSortOrder.None) OnColumnSortChanged(c);
            if (c.ColumnEdit != null && GridControl != null) GridControl.RepositoryItems.Add(c.ColumnEdit);
            LayoutChanged();
        }

        internal void OnColumnRemoved(GridColumn c)
        {
            visibleColumns.Remove(c);
            sortInfo.Columns.Remove(c);
            if (focusedColumn == c) focusedColumn = null;
            LayoutChanged();
        }

        internal void OnColumnsCleared()
        {
            visibleColumns.Clear();
            sortInfo.Columns.Clear();
            focusedColumn = null;
            LayoutChanged();
        }

        internal void OnColumnFieldChanged(GridColumn c) { Invalidate(); }

        internal virtual void BestFitColumn(GridColumn c) { }

        internal virtual void OnColumnWidthChanged(GridColumn c) { LayoutChanged(); }

        internal virtual void SetColumnVisibleIndex(GridColumn c, int index)
        {
            int old = visibleColumns.IndexOf(c);
            if (index < 0)
            {
                if (old < 0) return;
                visibleColumns.Remove(c);
            }
            else
            {
                visibleColumns.Remove(c);
                visibleColumns.Insert(Math.Min(index, visibleColumns.Count), c);
                if (old == visibleColumns.IndexOf(c)) return;
            }
            OnColumnPositionChanged(c);
            LayoutChanged();
        }

        internal virtual void OnColumnPositionChanged(GridColumn c) { }

        internal void OnColumnSortChanged(GridColumn c)
        {
            if (c.SortOrder == ColumnSortOrder.None) sortInfo.Columns.Remove(c);
            else if (!sortInfo.Columns.Contains(c)) sortInfo.Columns.Add(c);
            OnSortInfoChanged();
        }

        internal void SetSortIndex(GridColumn c, int index)
        {
            sortInfo.Columns.Remove(c);
            if (index < 0) c.SetSortOrderSilently(ColumnSortOrder.None);
            else
            {
                if (c.SortOrder == ColumnSortOrder.None) c.SetSortOrderSilently(ColumnSortOrder.Ascending);
                sortInfo.Columns.Insert(Math.Min(index, sortInfo.Columns.Count), c);
            }
            OnSortInfoChanged();
        }

        internal void OnSortInfoChanged()
        {
            if (StartSorting != null) StartSorting(this, EventArgs.Empty);
            RefreshData();
            if (EndSorting != null) EndSorting(this, EventArgs.Empty);
        }


        public GridColumn FocusedColumn
        {
            get { return focusedColumn; }
            set
            {
                if (focusedColumn == value) return;
                CloseEditor();
                GridColumn prev = focusedColumn;
                focusedColumn = value;
                if (FocusedColumnChanged != null) FocusedColumnChanged(this, new FocusedColumnChangedEventArgs(prev, value));
                Invalidate();
            }
        }

        internal RepositoryItem DefaultEditFor(GridColumn c)
        {
            Type t = GetColumnType(c);
            // This stub picks only a check editor for bool and a text editor for every other type;
            // DevExpress picks the default editor by type, for example a date editor for DateTime.
            if (t == typeof(bool) || t == typeof(bool?)) return new RepositoryItemCheckEdit();
            return new RepositoryItemTextEdit();
        }

        /// <summary>The editor settings of a cell: CustomRowCellEdit, else the column's editor.</summary>
        public RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column)
        {
            RepositoryItem item = column.ColumnEdit;
            if (CustomRowCellEdit != null)
            {
                var e = new CustomRowCellEditEventArgs(rowHandle, column, item);
                CustomRowCellEdit(this, e);
                item = e.RepositoryItem;
            }
            return item;
        }

        internal RepositoryItem GetEditingRepositoryItem(int rowHandle, GridColumn column)
        {
            RepositoryItem item = GetRowCellRepositoryItem(rowHandle, column);
            if (CustomRowCellEditForEditing != null)
            {
                var e = new CustomRowCellEditEventArgs(rowHandle, column, item);
                CustomRowCellEditForEditing(this, e);
                item = e.RepositoryItem;
            }
            return item ?? DefaultEditFor(column);
        }

        internal void PopulateColumns()
        {
            BeginUpdate();
            try
            {
                foreach (PropertyDescriptor p in props)
                {
                    if (!p.IsBrowsable || typeof(IList).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(string) && p.PropertyType != typeof(byte[])) continue;
                    columns.Add(new GridColumn { FieldName = p.Name, Caption = p.DisplayName, Name = "col" + p.Name, Visible = true });
                }
            }
            finally { EndUpdate(); }
        }

        #endregion

        #region Data
        /// <summary>Reads the grid control's data source into this view.</summary>
        internal void BindData()
        {
            if (boundList != null) boundList.ListChanged -= OnListChanged;
            boundList = null;
            object ds = DataSource;
            object data = ds == null ? null : ListBindingHelper.GetList(ds, GridControl.DataMember);
            list = data as IList ?? (data is IEnumerable && !(data is string) ? ((IEnumerable)data).Cast<object>().ToList() : (IList)new object[0]);
            props = ds == null ? PropertyDescriptorCollection.Empty : ListBindingHelper.GetListItemProperties(list);
            boundList = list as IBindingList;
            if (boundList != null) boundList.ListChanged += OnListChanged;
            unboundValues.Clear();
            if (columns.Count == 0 && OptionsBehaviorBase.AutoPopulateColumns && props.Count > 0) PopulateColumns();
            hasFocusedRow = false;
            rowsPending = false;
            BuildRows();
            if (RowCount > 0 && !hasFocusedRow) SetFocusedRowCore(0, true);
            // Only a data source set or taken away is a change (not the grid's EndInit without one).
            bool wasBound = dataBound;
            dataBound = ds != null;
            if (dataBound || wasBound) RaiseDataSourceChanged();
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged) { OnDataChanged(); Invalidate(); return; }
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
                props = ListBindingHelper.GetListItemProperties(list);
            RefreshData();
        }

        /// <summary>Asks for the rows to be rebuilt; that is done once, when they are next read or drawn.</summary>
        public override void RefreshData()
        {
            if (IsLockUpdate || rebuilding) return;
            rowsPending = true;
            Invalidate();
        }

        internal void EnsureRows()
        {
            if (!rowsPending) return;
            rowsPending = false;
            int prevCount = rows.Count, prevFocused = FocusedRowHandle;
            BuildRows();
            if (!hasFocusedRow && rows.Count > 0) SetFocusedRowCore(0, true);
            // The focused row kept at another place (the list reordered or sorted) is a change of the focused handle.
            else if (hasFocusedRow && focusedHandle != prevFocused && FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(prevFocused, focusedHandle));
            if (prevCount != rows.Count && RowCountChanged != null) RowCountChanged(this, EventArgs.Empty);
            OnDataChanged();
            LayoutChanged();
        }


        private void BuildRows()
        {
            rebuilding = true;
            try
            {
                int n = list.Count;
                rows = Enumerable.Range(0, n).ToList();
                if (CustomRowFilter != null)
                {
                    var visible = new List<int>();
                    for (int i = 0; i < n; i++)
                    {
                        var e = new RowFilterEventArgs(i, true);
                        CustomRowFilter(this, e);
                        if (!e.Handled || e.Visible) visible.Add(i);
                    }
                    rows = visible;
                }
                if (sortInfo.Count > 0)
                {
                    var order = rows.ToArray();
                    var keys = Enumerable.Range(0, order.Length).ToArray();
                    Array.Sort(keys, (a, b) =>
                    {
                        int r = CompareRows(order[a], order[b]);
                        return r != 0 ? r : a.CompareTo(b);
                    });
                    rows = keys.Select(k => order[k]).ToList();
                }
                var live = new HashSet<object>(rows.Select(i => list[i]), new RefComparer());
                selected.RemoveWhere(o => !live.Contains(o));
                if (hasFocusedRow && !live.Contains(focusedRow)) hasFocusedRow = false;
                focusedHandle = hasFocusedRow ? HandleOf(focusedRow) : GridControl.InvalidRowHandle;
            }
            finally { rebuilding = false; }
        }

        private int CompareRows(int a, int b)
        {
            foreach (GridColumn c in sortInfo.Columns)
            {
                object v1 = GetListSourceRowCellValue(a, c), v2 = GetListSourceRowCellValue(b, c);
                int r;
                if (c.SortMode == ColumnSortMode.DisplayText) r = string.Compare(GetListSourceDisplayText(c, v1, a), GetListSourceDisplayText(c, v2, b), StringComparison.CurrentCulture);
                else r = CompareValues(v1, v2);
                if (c.SortMode == ColumnSortMode.Custom && CustomColumnSort != null)
                {
                    var e = new CustomColumnSortEventArgs(c, v1, v2, a, b, list[a], list[b], c.SortOrder) { Result = r };
                    CustomColumnSort(this, e);
                    if (e.Handled) r = e.Result;
                }
                if (c.SortOrder == ColumnSortOrder.Descending) r = -r;
                if (r != 0) return r;
            }
            return 0;
        }

        private static int CompareValues(object a, object b)
        {
            if (a == DBNull.Value) a = null;
            if (b == DBNull.Value) b = null;
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a is string && b is string) return string.Compare((string)a, (string)b, StringComparison.CurrentCulture);
            try { return Comparer.Default.Compare(a, b); }
            catch (ArgumentException) { return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture); }
        }

        public override int RowCount { get { EnsureRows(); return rows.Count; } }
        /// <summary>The rows by their index in the data source, whatever the view's filter and sort.</summary>
        public DevExpress.Data.BaseGridController DataController { get { return new DevExpress.Data.BaseGridController(i => i >= 0 && i < list.Count ? list[i] : null); } }

        public bool IsValidRowHandle(int rowHandle) { return rowHandle >= 0 && rowHandle < RowCount; }

        public int GetDataSourceRowIndex(int rowHandle) { return IsValidRowHandle(rowHandle) ? rows[rowHandle] : -1; }

        public int GetRowHandle(int dataSourceIndex)
        {
            EnsureRows();
            int h = rows.IndexOf(dataSourceIndex);
            return h >= 0 ? h : GridControl.InvalidRowHandle;
        }

        internal int HandleOf(object row)
        {
            var cmp = new RefComparer();
            for (int i = 0; i < rows.Count; i++) if (cmp.Equals(list[rows[i]], row)) return i;
            return GridControl.InvalidRowHandle;
        }

        public virtual object GetRow(int rowHandle) { return IsValidRowHandle(rowHandle) ? list[rows[rowHandle]] : null; }

        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }

        internal PropertyDescriptor GetDescriptor(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName)) return null;
            return props.Find(fieldName, false) ?? props.Find(fieldName, true);
        }

        public Type GetColumnType(GridColumn c)
        {
            switch (c.UnboundType)
            {
                case UnboundColumnType.Integer: return typeof(int);
                case UnboundColumnType.Decimal: return typeof(decimal);
                case UnboundColumnType.DateTime: return typeof(DateTime);
                case UnboundColumnType.String: return typeof(string);
                case UnboundColumnType.Boolean: return typeof(bool);
                case UnboundColumnType.Object: return typeof(object);
            }
            PropertyDescriptor p = GetDescriptor(c.FieldName);
            if (p != null) return p.PropertyType;
            if (c.FieldName.Contains('.') && list.Count > 0)
            {
                object v = GetPathValue(list[0], c.FieldName);
                if (v != null) return v.GetType();
            }
            return typeof(object);
        }

        private static object GetPathValue(object row, string path)
        {
            foreach (string part in path.Split('.'))
            {
                if (row == null) return null;
                PropertyDescriptor p = TypeDescriptor.GetProperties(row).Find(part, false);
                row = p == null ? null : p.GetValue(row);
            }
            return row;
        }

        public object GetListSourceRowCellValue(int listSourceRowIndex, GridColumn column)
        {
            if (column == null || listSourceRowIndex < 0 || listSourceRowIndex >= list.Count) return null;
            object row = list[listSourceRowIndex];
            if (column.IsUnbound && GetDescriptor(column.FieldName) == null)
            {
                Dictionary<object, object> cache;
                object stored = null;
                if (unboundValues.TryGetValue(column, out cache)) cache.TryGetValue(row ?? this, out stored);
                if (CustomUnboundColumnData == null) return stored;
                var e = new CustomColumnDataEventArgs(column, listSourceRowIndex, row, stored, true);
                CustomUnboundColumnData(this, e);
                return e.Value;
            }
            PropertyDescriptor p = GetDescriptor(column.FieldName);
            if (p != null) return p.GetValue(row);
            return column.FieldName.Contains('.') ? GetPathValue(row, column.FieldName) : null;
        }

        public object GetListSourceRowCellValue(int listSourceRowIndex, string fieldName) { return GetListSourceRowCellValue(listSourceRowIndex, columns[fieldName] ?? new GridColumn { FieldName = fieldName }); }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return GetListSourceRowCellValue(GetDataSourceRowIndex(rowHandle), column);
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            GridColumn c = columns[fieldName];
            return c != null ? GetRowCellValue(rowHandle, c) : GetListSourceRowCellValue(GetDataSourceRowIndex(rowHandle), new GridColumn { FieldName = fieldName });
        }

        public object GetFocusedRowCellValue(GridColumn column) { return GetRowCellValue(FocusedRowHandle, column); }
        public object GetFocusedRowCellValue(string fieldName) { return GetRowCellValue(FocusedRowHandle, fieldName); }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            return GetDisplayText(column, GetRowCellValue(rowHandle, column), rowHandle, GetRowCellRepositoryItem(rowHandle, column));
        }

        public string GetRowCellDisplayText(int rowHandle, string fieldName) { return GetRowCellDisplayText(rowHandle, columns[fieldName]); }

        internal string GetListSourceDisplayText(GridColumn column, object value, int listSourceIndex) { return GetDisplayText(column, value, GetRowHandle(listSourceIndex), column.ColumnEdit); }

        internal string GetDisplayText(GridColumn column, object value, int rowHandle, RepositoryItem item)
        {
            string text;
            if (item != null) text = item.GetDisplayText(column.DisplayFormat.IsEmpty ? null : column.DisplayFormat, value);
            else if (value is bool) text = (bool)value ? "Checked" : "Unchecked";
            else text = column.DisplayFormat.GetDisplayText(value);
            if (CustomColumnDisplayText != null)
            {
                var e = new CustomColumnDisplayTextEventArgs(column, value, text, GetDataSourceRowIndex(rowHandle), rowHandle);
                CustomColumnDisplayText(this, e);
                text = e.DisplayText;
            }
            return text ?? string.Empty;
        }

        /// <summary>Writes a cell value to the row (or to the unbound column) and raises CellValueChanged.</summary>
        public virtual void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            int index = GetDataSourceRowIndex(rowHandle);
            if (column == null || index < 0) return;
            if (CellValueChanging != null) CellValueChanging(this, new CellValueChangedEventArgs(rowHandle, column, value));
            object row = list[index];
            if (column.IsUnbound && GetDescriptor(column.FieldName) == null)
            {
                Dictionary<object, object> cache;
                if (!unboundValues.TryGetValue(column, out cache)) unboundValues[column] = cache = new Dictionary<object, object>(new RefComparer());
                cache[row ?? this] = value;
                if (CustomUnboundColumnData != null) CustomUnboundColumnData(this, new CustomColumnDataEventArgs(column, index, row, value, false));
            }
            else
            {
                PropertyDescriptor p = GetDescriptor(column.FieldName);
                if (p == null || p.IsReadOnly) return;
                p.SetValue(row, ConvertTo(value, p.PropertyType));
                // .NET's BindingSource reports a change of its current item by itself; Mono's does not.
                var source = DataSource as BindingSource;
                if (source != null) source.ResetItem(index);
            }
            rowModified = true;
            SyncEditorValue(rowHandle, column);
            if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(rowHandle, column, value));
            Invalidate();
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value) { SetRowCellValue(rowHandle, columns[fieldName], value); }
        public void SetFocusedRowCellValue(GridColumn column, object value) { SetRowCellValue(FocusedRowHandle, column, value); }
        public void SetFocusedRowCellValue(string fieldName, object value) { SetRowCellValue(FocusedRowHandle, fieldName, value); }

        internal static object ConvertTo(object value, Type type)
        {
            if (value == null || value == DBNull.Value) return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                if (target.IsEnum) return value is string ? Enum.Parse(target, (string)value) : Enum.ToObject(target, value);
                if (value is string && string.IsNullOrEmpty((string)value) && Nullable.GetUnderlyingType(type) != null) return null;
                return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                TypeConverter tc = TypeDescriptor.GetConverter(target);
                return tc.CanConvertFrom(value.GetType()) ? tc.ConvertFrom(value) : value;
            }
        }

        public virtual void DeleteRow(int rowHandle)
        {
            int index = GetDataSourceRowIndex(rowHandle);
            if (index < 0 || list.IsReadOnly || list.IsFixedSize) return;
            CloseEditor();
            var view = list as DataView;
            if (view != null) view[index].Delete();
            else list.RemoveAt(index);
            if (boundList == null) RefreshData();
        }

        #endregion

        #region Column errors
        public void SetColumnError(GridColumn column, string errorText)
        {
            if (column == null) return;
            if (string.IsNullOrEmpty(errorText)) columnErrors.Remove(column);
            else columnErrors[column] = errorText;
            Invalidate();
        }

        public string GetColumnError(GridColumn column)
        {
            string text;
            return column != null && columnErrors.TryGetValue(column, out text) ? text : string.Empty;
        }

        public bool HasColumnErrors { get { return columnErrors.Count > 0; } }

        #endregion

        #region Focus
        public int FocusedRowHandle
        {
            get { EnsureRows(); return hasFocusedRow ? focusedHandle : GridControl.InvalidRowHandle; }
            set { SetFocusedRowCore(value, !OptionsSelectionBase.MultiSelect); }
        }

        /// <summary>Moves the focus; with select the selection becomes the focused row.</summary>
        internal bool SetFocusedRowCore(int rowHandle, bool select)
        {
            int prev = FocusedRowHandle;
            if (!IsValidRowHandle(rowHandle)) rowHandle = GridControl.InvalidRowHandle;
            if (prev == rowHandle && hasFocusedRow == IsValidRowHandle(rowHandle))
            {
                if (select && IsValidRowHandle(rowHandle)) SelectOnly(rowHandle);
                return true;
            }
            if (IsValidRowHandle(prev) && !LeaveRow(prev)) return false;
            CloseEditor();
            hasFocusedRow = IsValidRowHandle(rowHandle);
            focusedRow = hasFocusedRow ? GetRow(rowHandle) : null;
            focusedHandle = rowHandle;
            if (select && hasFocusedRow) SelectOnly(rowHandle);
            // The grid keeps a bound BindingSource's current item on the focused row (not while the
            // source's own position is still that of a list it has just replaced).
            var source = DataSource as BindingSource;
            if (source != null && hasFocusedRow && source.Position < source.Count && source.Position != GetDataSourceRowIndex(rowHandle)) source.Position = GetDataSourceRowIndex(rowHandle);
            // .NET's BindingSource passes its current item's property changes on as ItemChanged when
            // its list does not (an array), Mono's does not: the grid follows the focused row itself.
            if (watchedRow != null) watchedRow.PropertyChanged -= OnFocusedRowPropertyChanged;
            IRaiseItemChangedEvents inner = source != null ? source.List as IRaiseItemChangedEvents : null;
            watchedRow = source != null && (inner == null || !inner.RaisesItemChangedEvents) ? focusedRow as INotifyPropertyChanged : null;
            if (watchedRow != null) watchedRow.PropertyChanged += OnFocusedRowPropertyChanged;
            MakeRowVisible(rowHandle);
            if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, FocusedRowHandle));
            Invalidate();
            return true;
        }

        private void OnFocusedRowPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (hasFocusedRow && sender == focusedRow) { OnDataChanged(); Invalidate(); }
        }

        /// <summary>Validates the row being left (ValidateRow); false keeps the focus on it.</summary>
        private bool LeaveRow(int rowHandle)
        {
            if (BeforeLeaveRow != null)
            {
                var a = new RowAllowEventArgs(rowHandle, true);
                BeforeLeaveRow(this, a);
                if (!a.Allow) return false;
            }
            if (!CloseEditor()) return false;
            return UpdateCurrentRow(rowHandle);
        }

        /// <summary>Ends the edit of the focused row, raising ValidateRow.</summary>
        public override bool UpdateCurrentRow() { return UpdateCurrentRow(FocusedRowHandle); }

        private bool UpdateCurrentRow(int rowHandle)
        {
            if (!rowModified || ValidateRow == null) { rowModified = false; return true; }
            var e = new ValidateRowEventArgs(rowHandle, GetRow(rowHandle));
            ValidateRow(this, e);
            if (e.Valid) { rowModified = false; return true; }
            var ex = new InvalidRowExceptionEventArgs(string.IsNullOrEmpty(e.ErrorText) ? "Invalid row" : e.ErrorText, null, rowHandle, e.Row);
            if (InvalidRowException != null) InvalidRowException(this, ex);
            if (ex.ExceptionMode == ExceptionMode.DisplayError)
                MessageBox.Show(GridControl, ex.ErrorText + Environment.NewLine + "Do you want to correct the value?", ex.WindowCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (ex.ExceptionMode == ExceptionMode.ThrowException) throw new InvalidOperationException(ex.ErrorText);
            if (ex.ExceptionMode == ExceptionMode.Ignore) { rowModified = false; return true; }
            return false;
        }

        public virtual void MakeRowVisible(int rowHandle) { }

        #endregion

        #region Selection
        public int SelectedRowsCount { get { EnsureRows(); return OptionsSelectionBase.MultiSelect ? selected.Count : (hasFocusedRow ? 1 : 0); } }

        public int[] GetSelectedRows()
        {
            EnsureRows();
            if (!OptionsSelectionBase.MultiSelect) return hasFocusedRow ? new[] { FocusedRowHandle } : new int[0];
            var result = new List<int>();
            for (int i = 0; i < rows.Count; i++) if (selected.Contains(list[rows[i]])) result.Add(i);
            return result.ToArray();
        }

        public bool IsRowSelected(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle)) return false;
            return OptionsSelectionBase.MultiSelect ? selected.Contains(GetRow(rowHandle)) : rowHandle == FocusedRowHandle;
        }

        public void SelectRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle)) return;
            if (!OptionsSelectionBase.MultiSelect) { FocusedRowHandle = rowHandle; return; }
            if (selected.Add(GetRow(rowHandle))) OnSelectionChanged(CollectionChangeAction.Add, rowHandle);
        }

        public void UnselectRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle) || !OptionsSelectionBase.MultiSelect) return;
            if (selected.Remove(GetRow(rowHandle))) OnSelectionChanged(CollectionChangeAction.Remove, rowHandle);
        }

        public void InvertRowSelection(int rowHandle)
        {
            if (IsRowSelected(rowHandle)) UnselectRow(rowHandle);
            else SelectRow(rowHandle);
        }

        public void SelectRange(int startRowHandle, int endRowHandle)
        {
            BeginSelection();
            try
            {
                for (int i = Math.Min(startRowHandle, endRowHandle); i <= Math.Max(startRowHandle, endRowHandle); i++) SelectRow(i);
            }
            finally { EndSelection(); }
        }

        public virtual void SelectAll()
        {
            if (!OptionsSelectionBase.MultiSelect) return;
            BeginSelection();
            try { for (int i = 0; i < RowCount; i++) SelectRow(i); }
            finally { EndSelection(); }
        }

        public void ClearSelection()
        {
            if (selected.Count == 0) return;
            selected.Clear();
            OnSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        internal void SelectOnly(int rowHandle)
        {
            if (!OptionsSelectionBase.MultiSelect) return;
            object row = GetRow(rowHandle);
            if (selected.Count == 1 && selected.Contains(row)) return;
            BeginSelection();
            try
            {
                selected.Clear();
                selectionChangedPending = true;
                if (row != null) selected.Add(row);
            }
            finally { EndSelection(); }
        }

        public void BeginSelection() { selectionLock++; }

        public void EndSelection()
        {
            if (--selectionLock > 0) return;
            selectionLock = 0;
            if (selectionChangedPending)
            {
                selectionChangedPending = false;
                RaiseSelectionChanged(new SelectionChangedEventArgs(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle));
            }
        }


        private void OnSelectionChanged(CollectionChangeAction action, int rowHandle)
        {
            if (selectionLock > 0) { selectionChangedPending = true; return; }
            RaiseSelectionChanged(new SelectionChangedEventArgs(action, rowHandle));
        }

        private void RaiseSelectionChanged(SelectionChangedEventArgs e)
        {
            Invalidate();
            if (SelectionChanged != null) SelectionChanged(this, e);
        }
        #endregion

        #region Editing
        private BaseEdit activeEditor;
        private RepositoryItem activeItem;
        private bool syncingEditor;

        public override BaseEdit ActiveEditor { get { return activeEditor; } }
        public override bool IsEditing { get { return activeEditor != null; } }
        internal object ActiveEditorValue { get { return activeEditor.EditValue; } }
        internal RepositoryItem ActiveItem { get { return activeItem; } }

        /// <summary>Whether the focused cell may be edited.</summary>
        internal bool CanEditCell(int rowHandle, GridColumn column)
        {
            if (column == null || !IsValidRowHandle(rowHandle)) return false;
            if (!OptionsBehaviorBase.Editable || !column.OptionsColumn.AllowEdit || !column.OptionsColumn.AllowFocus) return false;
            return true;
        }

        public override void ShowEditor()
        {
            int h = FocusedRowHandle;
            if (activeEditor != null || !CanEditCell(h, focusedColumn) || GridControl == null) return;
            var ce = new CancelEventArgs();
            if (ShowingEditor != null) ShowingEditor(this, ce);
            if (ce.Cancel) return;
            RepositoryItem item = GetEditingRepositoryItem(h, focusedColumn);
            BaseEdit editor = item.CreateEditor();
            editor.InplaceType = true;
            if (OptionsBehaviorBase.ReadOnly || focusedColumn.OptionsColumn.ReadOnly) editor.Properties.ReadOnly = true;
            syncingEditor = true;
            try { editor.LoadEditValue(GetListSourceRowCellValue(GetDataSourceRowIndex(h), focusedColumn)); }
            finally { syncingEditor = false; }
            editor.IsModified = false;
            activeEditor = editor;
            activeItem = item;
            editor.EditValueChanged += OnActiveEditorValueChanged;
            if (editor is CheckEdit) editor.MouseUp += OnCheckEditorMouseUp;
            GridControl.ShowInplaceEditor(editor, GetEditorBounds(h, focusedColumn), !(editor is CheckEdit));
            if (ShownEditor != null) ShownEditor(this, EventArgs.Empty);
            Invalidate();
        }

        internal virtual Rectangle GetEditorBounds(int rowHandle, GridColumn column) { return Rectangle.Empty; }

        /// <summary>The in-place check box is not on screen; a click passed to it (SendMouse) toggles it.</summary>
        private void OnCheckEditorMouseUp(object sender, MouseEventArgs e)
        {
            var check = sender as CheckEdit;
            if (check != null && e.Button == MouseButtons.Left && !check.Properties.ReadOnly && check == activeEditor) check.Checked = !check.Checked;
        }

        private void OnActiveEditorValueChanged(object sender, EventArgs e)
        {
            if (!syncingEditor && activeEditor != null) activeEditor.IsModified = true;
            Invalidate();
        }

        /// <summary>Keeps an open editor showing a value written to its cell from code.</summary>
        private void SyncEditorValue(int rowHandle, GridColumn column)
        {
            if (activeEditor == null || syncingEditor || rowHandle != FocusedRowHandle || column != focusedColumn) return;
            syncingEditor = true;
            try { activeEditor.EditValue = GetListSourceRowCellValue(GetDataSourceRowIndex(rowHandle), column); activeEditor.IsModified = false; }
            finally { syncingEditor = false; }
        }

        /// <summary>Writes the editor's value to the cell; false when validation rejected it.</summary>
        public override bool PostEditor()
        {
            if (activeEditor == null || syncingEditor) return true;
            if (!activeEditor.IsModified) return true;
            if (!ValidateEditor()) return false;
            object value = activeEditor.EditValue;
            int h = FocusedRowHandle;
            activeEditor.IsModified = false;
            syncingEditor = true;
            try { SetRowCellValue(h, focusedColumn, value); }
            finally { syncingEditor = false; }
            return true;
        }

        /// <summary>Runs the editor's own validation and ValidatingEditor; shows the error when it fails.</summary>
        public bool ValidateEditor()
        {
            if (activeEditor == null) return true;
            string error = null;
            bool valid = activeEditor.DoValidate();
            object value = activeEditor.EditValue;
            if (valid && ValidatingEditor != null)
            {
                var ve = new BaseContainerValidateEditorEventArgs(value);
                ValidatingEditor(this, ve);
                valid = ve.Valid;
                error = ve.ErrorText;
                if (valid && !Equals(ve.Value, value))
                {
                    syncingEditor = true;
                    try { activeEditor.EditValue = ve.Value; }
                    finally { syncingEditor = false; }
                }
            }
            if (valid) return true;
            var ie = new InvalidValueExceptionEventArgs(string.IsNullOrEmpty(error) ? "Invalid value" : error, null, value);
            if (InvalidValueException != null) InvalidValueException(this, ie);
            if (ie.ExceptionMode == ExceptionMode.DisplayError)
            {
                activeEditor.ErrorText = ie.ErrorText;
                MessageBox.Show(GridControl, ie.ErrorText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (ie.ExceptionMode == ExceptionMode.Ignore) { HideEditor(); return true; }
            return false;
        }

        /// <summary>Posts the editor's value and closes it; false when the value was rejected.</summary>
        public override bool CloseEditor()
        {
            if (activeEditor == null) return true;
            if (!PostEditor()) return false;
            HideEditor();
            return true;
        }

        /// <summary>Closes the editor without posting its value.</summary>
        public override void HideEditor()
        {
            BaseEdit editor = activeEditor;
            if (editor == null) return;
            activeEditor = null;
            activeItem = null;
            editor.EditValueChanged -= OnActiveEditorValueChanged;
            editor.MouseUp -= OnCheckEditorMouseUp;
            if (GridControl != null) GridControl.HideInplaceEditor(editor);
            if (HiddenEditor != null) HiddenEditor(this, EventArgs.Empty);
            Invalidate();
        }
        #endregion
    }
}
