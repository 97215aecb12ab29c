// Stand-in for DevExpress.XtraGrid.Columns (grid columns, their collection and sort information), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Models grid columns, the column collection and the sort list. A GridColumn keeps its own
    /// state until the collection's insert hook sets its View. After that, Visible, VisibleIndex,
    /// SortIndex, AbsoluteIndex and ColumnType are read from the view, and setters report changes
    /// through view callbacks. Removal hooks call OnColumnRemoved, and AddRange runs inside
    /// BeginUpdate and EndUpdate. The sort list keeps columns in priority order: it sets each
    /// column's SortOrder silently, moves a re-added column to the end, and drops columns whose
    /// order is None. Add, AddRange, Clear and a successful Remove each end with one
    /// OnSortInfoChanged call.
    /// </summary>
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    public enum FixedStyle { None, Left, Right }

    public enum ColumnFilterMode { Value, DisplayText }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>A column: which field it shows, how, where and in which sort order.</summary>
    public class GridColumn : Component
    {
        private readonly OptionsColumn optionsColumn = new OptionsColumn();
        private readonly OptionsColumnFilter optionsFilter = new OptionsColumnFilter();
        private readonly FormatInfo displayFormat = new FormatInfo();
        private readonly AppearanceObject appearanceCell = new AppearanceObject(), appearanceHeader = new AppearanceObject();
        private string fieldName = string.Empty, caption = string.Empty, name = string.Empty;
        internal bool visible;
        internal int pendingVisibleIndex = -1;
        private int width = 75;
        private ColumnSortOrder sortOrder;
        private RepositoryItem columnEdit;

        public GridColumn()
        {
            displayFormat.Changed += (s, e) => Changed();
        }

        [Browsable(false)] public ColumnView View { get; internal set; }

        public string Name { get { return name; } set { name = value ?? string.Empty; } }

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value ?? string.Empty; if (View != null) View.OnColumnFieldChanged(this); }
        }

        public string Caption { get { return caption; } set { caption = value ?? string.Empty; Changed(); } }

        /// <summary>The caption shown: Caption, else the field name split into words.</summary>
        public string GetCaption()
        {
            if (!string.IsNullOrEmpty(caption)) return caption;
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < fieldName.Length; i++)
            {
                if (i > 0 && char.IsUpper(fieldName[i]) && !char.IsUpper(fieldName[i - 1])) sb.Append(' ');
                sb.Append(fieldName[i]);
            }
            return sb.ToString();
        }

        public string CustomizationCaption { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int MinWidth { get; set; } = 20;
        public int MaxWidth { get; set; }
        public FixedStyle Fixed { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public ColumnFilterMode FilterMode { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public OptionsColumn OptionsColumn { get { return optionsColumn; } }
        public OptionsColumnFilter OptionsFilter { get { return optionsFilter; } }
        public FormatInfo DisplayFormat { get { return displayFormat; } }
        public AppearanceObject AppearanceCell { get { return appearanceCell; } }
        public AppearanceObject AppearanceHeader { get { return appearanceHeader; } }
        public int AbsoluteIndex { get { return View == null ? -1 : View.Columns.IndexOf(this); } }

        public RepositoryItem ColumnEdit
        {
            get { return columnEdit; }
            set { columnEdit = value; if (value != null && View != null && View.GridControl != null) View.GridControl.RepositoryItems.Add(value); Changed(); }
        }

        public RepositoryItem RealColumnEdit { get { return columnEdit ?? (View == null ? null : View.DefaultEditFor(this)); } }

        public int Width
        {
            get { return width; }
            set { width = Math.Max(1, value); if (View != null) View.OnColumnWidthChanged(this); }
        }


        public bool Visible
        {
            get { return View != null ? View.VisibleColumnsList.Contains(this) : visible; }
            set
            {
                visible = value;
                if (View != null) View.SetColumnVisibleIndex(this, value ? (Visible ? VisibleIndex : int.MaxValue) : -1);
                else if (!value) pendingVisibleIndex = -1;
            }
        }

        public int VisibleIndex
        {
            get { return View != null ? View.VisibleColumnsList.IndexOf(this) : (visible ? pendingVisibleIndex : -1); }
            set
            {
                visible = value >= 0;
                pendingVisibleIndex = value;
                if (View != null) View.SetColumnVisibleIndex(this, value);
            }
        }

        public ColumnSortOrder SortOrder
        {
            get { return sortOrder; }
            set
            {
                if (sortOrder == value) return;
                sortOrder = value;
                if (View != null) View.OnColumnSortChanged(this);
            }
        }

        internal void SetSortOrderSilently(ColumnSortOrder order) { sortOrder = order; }

        public int SortIndex
        {
            get { return View == null ? -1 : View.SortInfo.IndexOf(this); }
            set { if (View != null) View.SetSortIndex(this, value); }
        }

        public Type ColumnType { get { return View == null ? typeof(object) : View.GetColumnType(this); } }

        public bool IsUnbound { get { return UnboundType != UnboundColumnType.Bound; } }

        public void BestFit() { if (View != null) View.BestFitColumn(this); }

        private void Changed() { if (View != null) View.Invalidate(); }

        public override string ToString() { return GetCaption(); }
    }

    public class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
    {
        private readonly ColumnView view;

        public GridColumnCollection(ColumnView view) { this.view = view; }

        public GridColumn this[int index] { get { return (GridColumn)List[index]; } }

        /// <summary>The column with this field name, else the one with this name.</summary>
        public GridColumn this[string fieldName]
        {
            get { return ColumnByFieldName(fieldName) ?? ColumnByName(fieldName); }
        }

        public GridColumn ColumnByFieldName(string fieldName) { return this.FirstOrDefault(c => c.FieldName == fieldName); }

        public GridColumn ColumnByName(string columnName) { return this.FirstOrDefault(c => c.Name == columnName); }

        public int Add(GridColumn column) { return List.Add(column); }

        public GridColumn Add() { var c = new GridColumn(); Add(c); return c; }

        public GridColumn AddVisible(string fieldName) { var c = new GridColumn { FieldName = fieldName, Visible = true }; Add(c); return c; }

        public GridColumn AddVisible(string fieldName, string caption) { var c = new GridColumn { FieldName = fieldName, Caption = caption, Visible = true }; Add(c); return c; }

        public void AddRange(GridColumn[] columns)
        {
            view.BeginUpdate();
            try { foreach (GridColumn c in columns) Add(c); }
            finally { view.EndUpdate(); }
        }

        public void Remove(GridColumn column) { List.Remove(column); }

        public bool Contains(GridColumn column) { return List.Contains(column); }

        public int IndexOf(GridColumn column) { return List.IndexOf(column); }

        protected override void OnInsertComplete(int index, object value)
        {
            var c = (GridColumn)value;
            c.View = view;
            view.OnColumnAdded(c);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            var c = (GridColumn)value;
            view.OnColumnRemoved(c);
            c.View = null;
        }

        protected override void OnClear()
        {
            foreach (GridColumn c in this.ToList()) view.OnColumnRemoved(c);
        }

        protected override void OnClearComplete()
        {
            view.OnColumnsCleared();
        }

        IEnumerator<GridColumn> IEnumerable<GridColumn>.GetEnumerator() { return InnerList.Cast<GridColumn>().GetEnumerator(); }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; private set; }
        public ColumnSortOrder SortOrder { get; private set; }
    }

    /// <summary>The sorted columns in priority order.</summary>
    public class GridColumnSortInfoCollection : IEnumerable<GridColumnSortInfo>
    {
        private readonly ColumnView view;
        private readonly List<GridColumn> columns = new List<GridColumn>();

        public GridColumnSortInfoCollection(ColumnView view) { this.view = view; }

        public int Count { get { return columns.Count; } }

        public GridColumnSortInfo this[int index] { get { return new GridColumnSortInfo(columns[index], columns[index].SortOrder); } }

        internal List<GridColumn> Columns { get { return columns; } }

        public int IndexOf(GridColumn column) { return columns.IndexOf(column); }

        public void Add(GridColumnSortInfo info) { AddCore(info); view.OnSortInfoChanged(); }

        public void Add(GridColumn column, ColumnSortOrder order) { Add(new GridColumnSortInfo(column, order)); }

        public void AddRange(GridColumnSortInfo[] infos)
        {
            foreach (GridColumnSortInfo i in infos) AddCore(i);
            view.OnSortInfoChanged();
        }

        public void ClearAndAddRange(GridColumnSortInfo[] infos)
        {
            ClearCore();
            AddRange(infos);
        }

        public void Clear() { ClearCore(); view.OnSortInfoChanged(); }

        public void Remove(GridColumn column)
        {
            if (!columns.Remove(column)) return;
            column.SetSortOrderSilently(ColumnSortOrder.None);
            view.OnSortInfoChanged();
        }

        private void AddCore(GridColumnSortInfo info)
        {
            if (info.Column == null) return;
            columns.Remove(info.Column);
            info.Column.SetSortOrderSilently(info.SortOrder);
            if (info.SortOrder != ColumnSortOrder.None) columns.Add(info.Column);
        }

        private void ClearCore()
        {
            foreach (GridColumn c in columns) c.SetSortOrderSilently(ColumnSortOrder.None);
            columns.Clear();
        }

        public IEnumerator<GridColumnSortInfo> GetEnumerator() { return columns.Select(c => new GridColumnSortInfo(c, c.SortOrder)).GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
