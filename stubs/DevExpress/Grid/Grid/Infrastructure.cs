// Stand-in for the DevExpress.XtraGrid view registration, view infos (layout), hit infos, handlers and localizer, written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Registrator
{
    /// <summary>Creates the view, view info and handler belonging to a view name.</summary>
    public abstract class BaseInfoRegistrator
    {
        public virtual string ViewName { get { return "BaseView"; } }
        public abstract BaseView CreateView(GridControl grid);
        public abstract BaseViewInfo CreateViewInfo(BaseView view);
        public abstract BaseViewHandler CreateHandler(BaseView view);
    }

    public class ColumnViewInfoRegistrator : BaseInfoRegistrator
    {
        public override string ViewName { get { return "ColumnView"; } }
        public override BaseView CreateView(GridControl grid) { return new GridView(grid); }
        public override BaseViewInfo CreateViewInfo(BaseView view) { return new GridViewInfo(view as GridView); }
        public override BaseViewHandler CreateHandler(BaseView view) { return new GridHandler(view as GridView); }
    }

    public class GridInfoRegistrator : ColumnViewInfoRegistrator
    {
        public override string ViewName { get { return "GridView"; } }
    }

    /// <summary>The view kinds a grid knows, by view name.</summary>
    public class InfoCollection : CollectionBase
    {
        public BaseInfoRegistrator this[int index] { get { return (BaseInfoRegistrator)List[index]; } }

        public BaseInfoRegistrator this[string viewName]
        {
            get { return InnerList.Cast<BaseInfoRegistrator>().LastOrDefault(r => r.ViewName == viewName); }
        }

        public int Add(BaseInfoRegistrator registrator) { return List.Add(registrator); }
    }
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseViewInfo
    {
        public BaseViewInfo(BaseView view) { View = view; }
        public BaseView View { get; private set; }
        public Rectangle Bounds { get; protected set; }
        public bool IsReady { get; protected set; }
    }

    public class ColumnViewInfo : BaseViewInfo
    {
        public ColumnViewInfo(ColumnView view) : base(view) { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest
    {
        None, Column, ColumnEdge, ColumnFilterButton, ColumnPanel, RowCell, RowIndicator, RowEdge, Row, RowPreview,
        EmptyRow, GroupPanel, GroupPanelColumn, Footer, CustomizationForm, VScrollBar, HScrollBar, FilterPanel, ViewCaption, Border
    }

    /// <summary>What is at a point of a grid view.</summary>
    public class GridHitInfo
    {
        public GridHitInfo() { RowHandle = GridControl.InvalidRowHandle; }
        public GridView View { get; internal set; }
        public GridHitTest HitTest { get; internal set; }
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
        public Point HitPoint { get; internal set; }
        public bool InRow { get { return HitTest == GridHitTest.Row || HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator || HitTest == GridHitTest.RowEdge; } }
        public bool InRowCell { get { return HitTest == GridHitTest.RowCell; } }
        public bool InColumn { get { return HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnEdge; } }
    }

    public class GridColumnInfoArgs
    {
        public GridColumn Column { get; internal set; }
        public Rectangle Bounds { get; internal set; }
    }

    public class GridRowInfo
    {
        public int RowHandle { get; internal set; }
        public int VisibleIndex { get; internal set; }
        public Rectangle Bounds { get; internal set; }
    }

    /// <summary>The layout of a grid view: panels, header cells and the rows on screen.</summary>
    public class GridViewInfo : ColumnViewInfo
    {
        private readonly List<GridColumnInfoArgs> columns = new List<GridColumnInfoArgs>();
        private readonly List<GridRowInfo> rows = new List<GridRowInfo>();

        public GridViewInfo(GridView gridView) : base(gridView) { }

        public new GridView View { get { return (GridView)base.View; } }
        public Rectangle GroupPanelBounds { get; private set; }
        public Rectangle ColumnsPanelBounds { get; private set; }
        public Rectangle RowsBounds { get; private set; }
        public int IndicatorWidth { get; private set; }
        public int TotalColumnsWidth { get; private set; }
        public List<GridColumnInfoArgs> ColumnsInfo { get { return columns; } }
        public List<GridRowInfo> RowsInfo { get { return rows; } }

        /// <summary>Lays the view out in a rectangle of the grid control.</summary>
        public virtual void Calc(Rectangle bounds)
        {
            GridView v = View;
            v.EnsureRows();
            Bounds = bounds;
            columns.Clear();
            rows.Clear();
            int y = bounds.Top;
            int groupH = v.OptionsView.ShowGroupPanel ? v.GroupPanelHeight : 0;
            GroupPanelBounds = new Rectangle(bounds.Left, y, bounds.Width, groupH);
            y += groupH;
            IndicatorWidth = v.OptionsView.ShowIndicator ? v.ActualIndicatorWidth : 0;
            int headerH = v.OptionsView.ShowColumnHeaders ? v.ColumnPanelRowHeightActual : 0;
            ColumnsPanelBounds = new Rectangle(bounds.Left, y, bounds.Width, headerH);
            y += headerH;
            RowsBounds = new Rectangle(bounds.Left, y, bounds.Width, Math.Max(0, bounds.Bottom - y));

            int x = bounds.Left + IndicatorWidth - v.LeftCoord;
            int available = Math.Max(1, bounds.Width - IndicatorWidth);
            var visible = v.VisibleColumns;
            int[] widths = visible.Select(c => c.Width).ToArray();
            if (v.OptionsView.ColumnAutoWidth && visible.Count > 0)
            {
                int fixedSum = visible.Where(c => c.OptionsColumn.FixedWidth).Sum(c => c.Width);
                int flexSum = Math.Max(1, visible.Where(c => !c.OptionsColumn.FixedWidth).Sum(c => c.Width));
                int rest = Math.Max(0, available - fixedSum);
                int used = 0, lastFlex = -1;
                for (int i = 0; i < visible.Count; i++)
                {
                    if (visible[i].OptionsColumn.FixedWidth) continue;
                    widths[i] = Math.Max(visible[i].MinWidth, visible[i].Width * rest / flexSum);
                    used += widths[i];
                    lastFlex = i;
                }
                if (lastFlex >= 0) widths[lastFlex] = Math.Max(visible[lastFlex].MinWidth, widths[lastFlex] + rest - used);
                x = bounds.Left + IndicatorWidth;
            }
            TotalColumnsWidth = widths.Sum();
            for (int i = 0; i < visible.Count; i++)
            {
                columns.Add(new GridColumnInfoArgs { Column = visible[i], Bounds = new Rectangle(x, ColumnsPanelBounds.Top, widths[i], headerH) });
                x += widths[i];
            }

            int ry = RowsBounds.Top;
            for (int i = v.TopRowIndex; i < v.RowCount && ry < RowsBounds.Bottom; i++)
            {
                int h = v.GetRowHeight(i);
                // Row handle and visible index are both set to the same running index here, so
                // this stub has no group rows and no negative handles, unlike the DevExpress grid,
                // where row handles and visible indexes differ once rows are grouped.
                rows.Add(new GridRowInfo { RowHandle = i, VisibleIndex = i, Bounds = new Rectangle(bounds.Left, ry, bounds.Width, h) });
                ry += h;
            }
            IsReady = true;
        }

        public Rectangle GetCellBounds(GridRowInfo row, GridColumnInfoArgs column)
        {
            return new Rectangle(column.Bounds.Left, row.Bounds.Top, column.Bounds.Width, row.Bounds.Height);
        }

        /// <summary>
        /// This stub's hit test only ever reports None, GroupPanel, ColumnPanel, Column,
        /// ColumnEdge, RowIndicator, Row, RowCell or EmptyRow, so the other GridHitTest values
        /// (footer, filter panel, scroll bars, view caption, row preview and the rest) never come
        /// back from it, unlike the DevExpress grid, which detects those areas too.
        /// </summary>
        public GridHitInfo CalcHitInfo(Point pt)
        {
            var hi = new GridHitInfo { View = View, HitPoint = pt };
            if (!Bounds.Contains(pt)) return hi;
            if (GroupPanelBounds.Contains(pt)) { hi.HitTest = GridHitTest.GroupPanel; return hi; }
            if (ColumnsPanelBounds.Contains(pt))
            {
                hi.HitTest = GridHitTest.ColumnPanel;
                if (pt.X < ColumnsPanelBounds.Left + IndicatorWidth) return hi;
                foreach (GridColumnInfoArgs c in columns)
                {
                    if (pt.X >= c.Bounds.Left && pt.X < c.Bounds.Right)
                    {
                        hi.Column = c.Column;
                        hi.HitTest = pt.X >= c.Bounds.Right - 4 ? GridHitTest.ColumnEdge : GridHitTest.Column;
                        return hi;
                    }
                }
                return hi;
            }
            foreach (GridRowInfo r in rows)
            {
                if (pt.Y < r.Bounds.Top || pt.Y >= r.Bounds.Bottom) continue;
                hi.RowHandle = r.RowHandle;
                if (pt.X < Bounds.Left + IndicatorWidth) { hi.HitTest = GridHitTest.RowIndicator; return hi; }
                hi.HitTest = GridHitTest.Row;
                foreach (GridColumnInfoArgs c in columns)
                {
                    if (pt.X >= c.Bounds.Left && pt.X < c.Bounds.Right)
                    {
                        hi.Column = c.Column;
                        hi.HitTest = GridHitTest.RowCell;
                        break;
                    }
                }
                return hi;
            }
            if (RowsBounds.Contains(pt)) hi.HitTest = GridHitTest.EmptyRow;
            return hi;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base.Handler
{
    /// <summary>Turns the mouse and keyboard input of a grid control into view actions.</summary>
    public class BaseViewHandler
    {
        public BaseViewHandler(BaseView view) { BaseView = view; }
        public BaseView BaseView { get; private set; }

        protected internal virtual void OnMouseDown(MouseEventArgs e) { }
        protected internal virtual void OnMouseUp(MouseEventArgs e) { }
        protected internal virtual void OnMouseMove(MouseEventArgs e) { }
        protected internal virtual void OnMouseWheel(MouseEventArgs e) { }
        protected internal virtual void OnDoubleClick(EventArgs e) { }
        protected internal virtual void OnKeyDown(KeyEventArgs e) { }
        protected internal virtual void OnKeyUp(KeyEventArgs e) { }
        protected internal virtual void OnKeyPress(KeyPressEventArgs e) { }
    }

    public class ColumnViewHandler : BaseViewHandler
    {
        public ColumnViewHandler(ColumnView view) : base(view) { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.Handler
{
    /// <summary>The default input handling of a grid view (selection, focus, sorting, editing, menus).</summary>
    public class GridHandler : ColumnViewHandler
    {
        public GridHandler(GridView gridView) : base(gridView) { }

        public GridView View { get { return (GridView)BaseView; } }

        protected internal override void OnMouseDown(MouseEventArgs e)
        {
            var args = DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e);
            View.RaiseMouseDown(args);
            if (!args.Handled) View.ProcessMouseDown(args);
        }

        protected internal override void OnMouseUp(MouseEventArgs e)
        {
            var args = DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e);
            View.RaiseMouseUp(args);
            if (!args.Handled) View.ProcessMouseUp(args);
        }

        protected internal override void OnMouseMove(MouseEventArgs e)
        {
            var args = DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e);
            View.RaiseMouseMove(args);
            if (!args.Handled) View.ProcessMouseMove(args);
        }

        protected internal override void OnMouseWheel(MouseEventArgs e) { View.ProcessMouseWheel(e); }

        protected internal override void OnDoubleClick(EventArgs e) { View.RaiseDoubleClick(e); }

        protected internal override void OnKeyDown(KeyEventArgs e)
        {
            View.RaiseKeyDown(e);
            if (!e.Handled) View.ProcessKeyDown(e);
        }

        protected internal override void OnKeyUp(KeyEventArgs e) { View.RaiseKeyUp(e); }

        protected internal override void OnKeyPress(KeyPressEventArgs e)
        {
            View.RaiseKeyPress(e);
            if (!e.Handled) View.ProcessKeyPress(e);
        }
    }
}

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId
    {
        GridGroupPanelText, MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnClearSorting, MenuColumnRemoveColumn,
        MenuColumnColumnCustomization, MenuColumnBestFit, MenuColumnBestFitAllColumns, CustomizationCaption, CustomizationColumns,
        MenuColumnGroup, MenuColumnUnGroup, MenuColumnShowColumn, MenuColumnFilterEditor, FilterPanelCustomizeButton, CheckboxSelectorColumnCaption
    }

    /// <summary>The texts the grid shows; Active may be replaced to translate them.</summary>
    public class GridLocalizer
    {
        private static GridLocalizer active = new GridLocalizer();

        public static GridLocalizer Active
        {
            get { return active; }
            set { active = value ?? new GridLocalizer(); }
        }

        public virtual string Language { get { return "English"; } }

        public virtual string GetLocalizedString(GridStringId id)
        {
            switch (id)
            {
                case GridStringId.GridGroupPanelText: return "Drag a column header here to group by that column";
                case GridStringId.MenuColumnSortAscending: return "Sort Ascending";
                case GridStringId.MenuColumnSortDescending: return "Sort Descending";
                case GridStringId.MenuColumnClearSorting: return "Clear Sorting";
                case GridStringId.MenuColumnRemoveColumn: return "Remove This Column";
                case GridStringId.MenuColumnColumnCustomization: return "Column Chooser";
                case GridStringId.MenuColumnBestFit: return "Best Fit";
                case GridStringId.MenuColumnBestFitAllColumns: return "Best Fit (all columns)";
                case GridStringId.CustomizationCaption: return "Customization";
                case GridStringId.CustomizationColumns: return "Columns";
                case GridStringId.MenuColumnShowColumn: return "Show Column";
                // Ids without a case here, such as MenuColumnGroup, MenuColumnUnGroup,
                // MenuColumnFilterEditor, FilterPanelCustomizeButton and
                // CheckboxSelectorColumnCaption, give the enum member's name in this stub, unlike
                // the DevExpress localizer, which returns an English caption for them.
                default: return id.ToString();
            }
        }

        public static string GetString(GridStringId id) { return Active.GetLocalizedString(id); }
    }
}
