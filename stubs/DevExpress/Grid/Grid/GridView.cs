// Stand-in for DevExpress.XtraGrid.Views.Grid.GridView (a table of rows and columns drawn with GDI+), written for this project.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }

    public class GridViewAppearances
    {
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject GroupPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject HorzLine { get; } = new AppearanceObject();
        public AppearanceObject VertLine { get; } = new AppearanceObject();
        public AppearanceObject ViewCaption { get; } = new AppearanceObject();
        public AppearanceObject Preview { get; } = new AppearanceObject();
        public AppearanceObject RowSeparator { get; } = new AppearanceObject();
        public AppearanceObject TopNewRow { get; } = new AppearanceObject();
        public AppearanceObject FilterPanel { get; } = new AppearanceObject();
        public AppearanceObject ColumnFilterButton { get; } = new AppearanceObject();
        public AppearanceObject ColumnFilterButtonActive { get; } = new AppearanceObject();
        public AppearanceObject GroupFooter { get; } = new AppearanceObject();
        public AppearanceObject DetailTip { get; } = new AppearanceObject();
        public AppearanceObject FixedLine { get; } = new AppearanceObject();
        public AppearanceObject GroupButton { get; } = new AppearanceObject();
        public AppearanceObject CustomizationFormHint { get; } = new AppearanceObject();
        public AppearanceObject FilterCloseButton { get; } = new AppearanceObject();
    }

    public class GridViewPrintAppearances
    {
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject GroupFooter { get; } = new AppearanceObject();
        public AppearanceObject Lines { get; } = new AppearanceObject();
        public AppearanceObject Preview { get; } = new AppearanceObject();
        public AppearanceObject FilterPanel { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
    }

    /// <summary>
    /// A table view: a header of column captions, an indicator column, the rows of the data in
    /// their sorted order. Draws, hit-tests, sorts on header clicks, edits cells in place, exports
    /// and prints its rows.
    /// </summary>
    public class GridView : ColumnView
    {
        private static readonly Color LineColor = Color.FromArgb(214, 214, 214);
        private readonly GridOptionsView optionsView = new GridOptionsView();
        private readonly GridOptionsSelection optionsSelection = new GridOptionsSelection();
        private readonly GridOptionsBehavior optionsBehavior = new GridOptionsBehavior();
        private readonly GridOptionsCustomization optionsCustomization = new GridOptionsCustomization();
        private readonly GridOptionsMenu optionsMenu = new GridOptionsMenu();
        private readonly GridOptionsPrint optionsPrint = new GridOptionsPrint();
        private readonly GridOptionsNavigation optionsNavigation = new GridOptionsNavigation();
        private readonly GridOptionsDetail optionsDetail = new GridOptionsDetail();
        private readonly GridViewAppearances appearance = new GridViewAppearances();
        private readonly GridViewPrintAppearances appearancePrint = new GridViewPrintAppearances();
        private int topRowIndex, leftCoord;
        private GridState state = GridState.Normal;
        private GridHitInfo downHit;
        private bool downInMultiSelection;
        private bool downOnFocusedCell;
        private int sizingStartX, sizingStartWidth;
        private GridColumn sizingColumn;
        private Form customizationForm;

        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event CustomDrawEventHandler CustomDrawEmptyForeground;
        public event GridMenuEventHandler ShowGridMenu;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event EventHandler ColumnWidthChanged;
        public event EventHandler ColumnPositionChanged;
        public event EventHandler ColumnChanged;
        /// <summary>
        /// Never raised in this stub, because it does no grouping.
        /// </summary>
        public event EventHandler EndGrouping;
        public event EventHandler TopRowChanged;
        public event RowHeightEventHandler CalcRowHeight;
        public event RowClickEventHandler RowClick;
        public event RowCellClickEventHandler RowCellClick;

        public GridView() : this(null) { }

        public GridView(GridControl grid)
        {
            RowHeight = -1;
            IndicatorWidth = -1;
            ColumnPanelRowHeight = -1;
            GroupFooterShowMode = GroupFooterShowMode.VisibleIfExpanded;
            if (grid != null) GridControl = grid;
        }

        protected override string ViewName { get { return "GridView"; } }

        internal override BaseViewInfo CreateDefaultViewInfo() { return new GridViewInfo(this); }
        internal override BaseViewHandler CreateDefaultHandler() { return new GridHandler(this); }

        public GridOptionsView OptionsView { get { return optionsView; } }
        public new GridOptionsSelection OptionsSelection { get { return optionsSelection; } }
        public new GridOptionsBehavior OptionsBehavior { get { return optionsBehavior; } }
        public GridOptionsCustomization OptionsCustomization { get { return optionsCustomization; } }
        public GridOptionsMenu OptionsMenu { get { return optionsMenu; } }
        public GridOptionsPrint OptionsPrint { get { return optionsPrint; } }
        public GridOptionsNavigation OptionsNavigation { get { return optionsNavigation; } }
        public GridOptionsDetail OptionsDetail { get { return optionsDetail; } }
        /// <summary>
        /// Only stored. No filter panel, auto filter row or column filter buttons are drawn, unlike
        /// DevExpress.
        /// </summary>
        public new GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        internal override ColumnViewOptionsBehavior OptionsBehaviorBase { get { return optionsBehavior; } }
        internal override ColumnViewOptionsSelection OptionsSelectionBase { get { return optionsSelection; } }
        public GridViewAppearances Appearance { get { return appearance; } }
        public GridViewPrintAppearances AppearancePrint { get { return appearancePrint; } }
        public int RowHeight { get; set; }
        public int IndicatorWidth { get; set; }
        public int ColumnPanelRowHeight { get; set; }
        /// <summary>
        /// Always 0 here, because this stub cannot group rows. DevExpress returns the number of
        /// columns the rows are grouped by.
        /// </summary>
        public int GroupCount { get { return 0; } }
        public string GroupPanelText { get; set; }
        /// <summary>
        /// Only stored. No group rows or group footers are drawn, so this setting changes nothing
        /// here.
        /// </summary>
        public GroupFooterShowMode GroupFooterShowMode { get; set; }
        public ScrollStyleFlags ScrollStyle { get; set; } = ScrollStyleFlags.Default;
        /// <summary>
        /// Only stored. GridControl shows the vertical bar whenever the rows overflow and hides it
        /// otherwise, whatever this is set to. DevExpress can keep the bar always shown or always
        /// hidden.
        /// </summary>
        public ScrollVisibility VertScrollVisibility { get; set; } = ScrollVisibility.Auto;
        public DrawFocusRectStyle FocusRectStyle { get { return optionsView.FocusRectStyle; } set { optionsView.FocusRectStyle = value; } }
        public GridState State { get { return IsEditing ? GridState.Editing : state; } }

        internal GridViewInfo ViewInfo { get { return (GridViewInfo)BaseViewInfo; } }
        internal Font ViewFont { get { return GridControl != null ? GridControl.Font : Control.DefaultFont; } }
        internal int ActualIndicatorWidth { get { return IndicatorWidth > 0 ? IndicatorWidth : 20; } }
        internal int ColumnPanelRowHeightActual { get { return ColumnPanelRowHeight > 0 ? ColumnPanelRowHeight : HeaderFont.Height + 10; } }
        internal int GroupPanelHeight { get { return ViewFont.Height + 18; } }
        private Font HeaderFont { get { return appearance.HeaderPanel.Options.UseFont ? appearance.HeaderPanel.Font : ViewFont; } }
        private Font RowFont { get { return appearance.Row.Options.UseFont ? appearance.Row.Font : ViewFont; } }

        public int TopRowIndex
        {
            get { return topRowIndex; }
            set
            {
                int v = Math.Max(0, Math.Min(value, MaxTopRowIndex));
                if (v == topRowIndex) return;
                CloseEditor();
                topRowIndex = v;
                if (TopRowChanged != null) TopRowChanged(this, EventArgs.Empty);
                LayoutChanged();
            }
        }

        public int LeftCoord
        {
            get { return optionsView.ColumnAutoWidth ? 0 : leftCoord; }
            set
            {
                int max = Math.Max(0, ViewInfo.TotalColumnsWidth - (ViewBounds.Width - ViewInfo.IndicatorWidth));
                int v = Math.Max(0, Math.Min(value, max));
                if (v == leftCoord) return;
                CloseEditor();
                leftCoord = v;
                LayoutChanged();
            }
        }

        internal Rectangle ViewBounds { get { return GridControl == null ? Rectangle.Empty : GridControl.ViewRectangle; } }

        /// <summary>The largest top row that still fills the rows area.</summary>
        internal int MaxTopRowIndex
        {
            get
            {
                if (GridControl == null) return Math.Max(0, RowCount - 1);
                int h = ViewBounds.Height - (optionsView.ShowGroupPanel ? GroupPanelHeight : 0) - (optionsView.ShowColumnHeaders ? ColumnPanelRowHeightActual : 0);
                int i = RowCount;
                while (i > 0 && h - GetRowHeight(i - 1) >= 0) { h -= GetRowHeight(i - 1); i--; }
                return Math.Max(0, i);
            }
        }

        internal int VisibleRowCount { get { return Math.Max(1, RowCount - MaxTopRowIndex); } }

        public int GetRowHeight(int rowHandle)
        {
            int h = RowHeight > 0 ? RowHeight : RowFont.Height + 7;
            if (optionsView.RowAutoHeight && IsValidRowHandle(rowHandle) && GridControl != null && ViewInfo.ColumnsInfo.Count > 0)
            {
                using (Graphics g = GridControl.CreateGraphics())
                {
                    foreach (GridColumnInfoArgs c in ViewInfo.ColumnsInfo)
                    {
                        string text = GetRowCellDisplayText(rowHandle, c.Column);
                        if (string.IsNullOrEmpty(text)) continue;
                        var size = g.MeasureString(text, RowFont, Math.Max(1, c.Bounds.Width - 6));
                        h = Math.Max(h, (int)Math.Ceiling(size.Height) + 6);
                    }
                }
            }
            if (CalcRowHeight != null)
            {
                var e = new CalcRowHeightEventArgs(rowHandle, h);
                CalcRowHeight(this, e);
                h = e.RowHeight;
            }
            return Math.Max(1, h);
        }


        public GridHitInfo CalcHitInfo(Point pt)
        {
            if (GridControl == null) return new GridHitInfo { View = this, HitPoint = pt };
            ViewInfo.Calc(ViewBounds);
            return ViewInfo.CalcHitInfo(pt);
        }

        public GridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }

        public override void MakeRowVisible(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle) || GridControl == null) return;
            if (rowHandle < topRowIndex) TopRowIndex = rowHandle;
            else
            {
                int h = ViewBounds.Height - (optionsView.ShowGroupPanel ? GroupPanelHeight : 0) - (optionsView.ShowColumnHeaders ? ColumnPanelRowHeightActual : 0);
                int top = rowHandle;
                while (top > 0 && h - GetRowHeight(top) >= GetRowHeight(top - 1)) { h -= GetRowHeight(top); top--; }
                if (top > topRowIndex) TopRowIndex = top;
            }
        }

        /// <summary>
        /// The invalidate argument is ignored in this stub. In DevExpress it tells whether the row
        /// is repainted.
        /// </summary>
        public void MakeRowVisible(int rowHandle, bool invalidate) { MakeRowVisible(rowHandle); }

        public override void LayoutChanged()
        {
            if (topRowIndex > MaxTopRowIndex) topRowIndex = MaxTopRowIndex;
            base.LayoutChanged();
        }

        internal override void OnColumnWidthChanged(GridColumn c)
        {
            base.OnColumnWidthChanged(c);
            // Widths the view sets itself while its update is locked (BestFitColumns, a restored
            // layout) are not reported: the views best-fit on load, and a load changes nothing.
            if (ColumnWidthChanged != null && !IsLockUpdate) ColumnWidthChanged(this, EventArgs.Empty);
        }

        internal override void OnColumnPositionChanged(GridColumn c)
        {
            if (ColumnPositionChanged != null) ColumnPositionChanged(this, EventArgs.Empty);
            if (ColumnChanged != null) ColumnChanged(this, EventArgs.Empty);
        }

        public void BestFitColumns()
        {
            BeginUpdate();
            try { foreach (GridColumn c in VisibleColumnsList.ToList()) BestFitColumn(c); }
            finally { EndUpdate(); }
        }

        internal override void BestFitColumn(GridColumn c)
        {
            if (GridControl == null) return;
            using (Graphics g = GridControl.CreateGraphics())
            {
                float w = g.MeasureString(c.GetCaption(), HeaderFont).Width + 20;
                for (int i = 0; i < RowCount; i++) w = Math.Max(w, g.MeasureString(GetRowCellDisplayText(i, c), RowFont).Width + 10);
                c.Width = (int)Math.Ceiling(w);
            }
        }

        internal override Rectangle GetEditorBounds(int rowHandle, GridColumn column)
        {
            ViewInfo.Calc(ViewBounds);
            GridRowInfo r = ViewInfo.RowsInfo.FirstOrDefault(x => x.RowHandle == rowHandle);
            GridColumnInfoArgs c = ViewInfo.ColumnsInfo.FirstOrDefault(x => x.Column == column);
            return r == null || c == null ? Rectangle.Empty : Rectangle.Inflate(ViewInfo.GetCellBounds(r, c), -1, -1);
        }

        #region Drawing
        private AppearanceObject Default(Color back, Color fore, Font font)
        {
            var a = new AppearanceObject();
            a.BackColor = back;
            a.ForeColor = fore;
            a.Font = font;
            return a;
        }

        private static void Apply(AppearanceObject target, AppearanceObject source)
        {
            if (source.Options.UseBackColor) target.BackColor = source.BackColor;
            if (source.Options.UseForeColor) target.ForeColor = source.ForeColor;
            if (source.Options.UseFont) target.Font = source.Font;
            if (source.Options.UseBorderColor) target.BorderColor = source.BorderColor;
            if (source.Options.UseImage) target.Image = source.Image;
            if (source.Options.UseTextOptions)
            {
                if (source.TextOptions.HAlignment != HorzAlignment.Default) target.TextOptions.HAlignment = source.TextOptions.HAlignment;
                if (source.TextOptions.VAlignment != VertAlignment.Default) target.TextOptions.VAlignment = source.TextOptions.VAlignment;
                if (source.TextOptions.WordWrap != DevExpress.Utils.WordWrap.Default) target.TextOptions.WordWrap = source.TextOptions.WordWrap;
                if (source.TextOptions.Trimming != Trimming.Default) target.TextOptions.Trimming = source.TextOptions.Trimming;
            }
        }

        internal override void Draw(Graphics g, Rectangle bounds)
        {
            GridViewInfo vi = ViewInfo;
            vi.Calc(bounds);
            var cache = new GraphicsCache(g);
            AppearanceObject empty = Default(Color.White, Color.Black, ViewFont);
            Apply(empty, appearance.Empty);
            using (var b = new SolidBrush(empty.BackColor)) g.FillRectangle(b, bounds);

            // The group panel shows only its text. Column headers cannot be dropped on it to group
            // rows, unlike DevExpress.
            if (!vi.GroupPanelBounds.IsEmpty)
            {
                AppearanceObject gp = Default(Color.FromArgb(200, 205, 214), Color.FromArgb(80, 80, 80), ViewFont);
                Apply(gp, appearance.GroupPanel);
                using (var b = new SolidBrush(gp.BackColor)) g.FillRectangle(b, vi.GroupPanelBounds);
                TextRenderer.DrawText(g, GroupPanelText ?? GridLocalizer.Active.GetLocalizedString(GridStringId.GridGroupPanelText), gp.Font,
                    Rectangle.Inflate(vi.GroupPanelBounds, -8, 0), gp.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }

            Region clip = g.Clip;
            DrawRows(g, cache, vi);
            DrawHeaders(g, cache, vi);
            g.Clip = clip;

            if (RowCount == 0 && CustomDrawEmptyForeground != null)
            {
                var e = new CustomDrawEventArgs(cache, vi.RowsBounds, empty);
                CustomDrawEmptyForeground(this, e);
            }
        }

        private void DrawHeaders(Graphics g, GraphicsCache cache, GridViewInfo vi)
        {
            if (vi.ColumnsPanelBounds.Height <= 0) return;
            AppearanceObject header = Default(Color.FromArgb(235, 236, 239), Color.Black, HeaderFont);
            Apply(header, appearance.HeaderPanel);
            Rectangle panel = vi.ColumnsPanelBounds;
            using (var b = new SolidBrush(header.BackColor)) g.FillRectangle(b, panel);
            if (vi.IndicatorWidth > 0)
            {
                var corner = new Rectangle(panel.Left, panel.Top, vi.IndicatorWidth, panel.Height);
                DrawIndicator(g, cache, corner, GridControl.InvalidRowHandle, true, header);
            }
            g.SetClip(new Rectangle(panel.Left + vi.IndicatorWidth, panel.Top, panel.Width - vi.IndicatorWidth, panel.Height));
            foreach (GridColumnInfoArgs ci in vi.ColumnsInfo)
            {
                AppearanceObject a = new AppearanceObject(header);
                Apply(a, ci.Column.AppearanceHeader);
                if (CustomDrawColumnHeader != null)
                {
                    var e = new ColumnHeaderCustomDrawEventArgs(cache, ci.Column, ci.Bounds, a);
                    CustomDrawColumnHeader(this, e);
                    if (e.Handled) continue;
                }
                using (var b = new SolidBrush(a.BackColor)) g.FillRectangle(b, ci.Bounds);
                using (var p = new Pen(LineColor)) g.DrawRectangle(p, ci.Bounds.Left, ci.Bounds.Top, ci.Bounds.Width - 1, ci.Bounds.Height - 1);
                Rectangle text = Rectangle.Inflate(ci.Bounds, -4, 0);
                if (ci.Column.SortOrder != ColumnSortOrder.None)
                {
                    text.Width -= 12;
                    int cx = ci.Bounds.Right - 10, cy = ci.Bounds.Top + ci.Bounds.Height / 2;
                    Point[] tri = ci.Column.SortOrder == ColumnSortOrder.Ascending
                        ? new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 3) }
                        : new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 3) };
                    using (var b = new SolidBrush(a.ForeColor)) g.FillPolygon(b, tri);
                }
                HorzAlignment h = a.TextOptions.HAlignment;
                TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine
                    | (h == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : h == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left);
                if (ci.Column.OptionsColumn.ShowCaption) TextRenderer.DrawText(g, ci.Column.GetCaption(), a.Font, text, a.ForeColor, flags);
            }
            g.ResetClip();
        }

        private void DrawIndicator(Graphics g, GraphicsCache cache, Rectangle r, int rowHandle, bool topMost, AppearanceObject header)
        {
            var info = new IndicatorObjectInfoArgs
            {
                Bounds = r, IsTopMost = topMost, RowHandle = rowHandle, Appearance = new AppearanceObject(header),
                ImageIndex = !topMost && rowHandle == FocusedRowHandle ? 0 : -1, DisplayText = null
            };
            if (CustomDrawRowIndicator != null)
            {
                var e = new RowIndicatorCustomDrawEventArgs(cache, rowHandle, info);
                CustomDrawRowIndicator(this, e);
                if (e.Handled) return;
            }
            using (var b = new SolidBrush(info.Appearance.BackColor)) g.FillRectangle(b, r);
            using (var p = new Pen(LineColor)) g.DrawRectangle(p, r.Left, r.Top, r.Width - 1, r.Height - 1);
            if (info.ImageIndex >= 0)
            {
                int cx = r.Left + r.Width / 2, cy = r.Top + r.Height / 2;
                using (var b = new SolidBrush(info.Appearance.ForeColor)) g.FillPolygon(b, new[] { new Point(cx - 3, cy - 4), new Point(cx - 3, cy + 4), new Point(cx + 2, cy) });
            }
            if (!string.IsNullOrEmpty(info.DisplayText))
                TextRenderer.DrawText(g, info.DisplayText, info.Appearance.Font, r, info.Appearance.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        private void DrawRows(Graphics g, GraphicsCache cache, GridViewInfo vi)
        {
            AppearanceObject header = Default(Color.FromArgb(235, 236, 239), Color.Black, HeaderFont);
            Apply(header, appearance.HeaderPanel);
            bool focused = GridControl != null && GridControl.ContainsFocus;
            foreach (GridRowInfo ri in vi.RowsInfo)
            {
                int h = ri.RowHandle;
                AppearanceObject row = Default(Color.White, Color.Black, RowFont);
                Apply(row, appearance.Row);
                bool even = h % 2 == 0;
                if (optionsView.EnableAppearanceEvenRow && !even) Apply(row, DefaultIfUnset(appearance.EvenRow, Color.FromArgb(242, 245, 250)));
                if (optionsView.EnableAppearanceOddRow && even) Apply(row, appearance.OddRow);
                bool isFocused = h == FocusedRowHandle;
                bool isSelected = IsRowSelected(h);
                Color normalBack = row.BackColor, normalFore = row.ForeColor;
                if (isSelected && (!isFocused || !optionsSelection.EnableAppearanceFocusedRow))
                {
                    if (focused || !optionsSelection.EnableAppearanceHideSelection) { row.BackColor = Color.FromArgb(206, 225, 247); row.ForeColor = Color.Black; Apply(row, appearance.SelectedRow); }
                    else Apply(row, DefaultIfUnset(appearance.HideSelectionRow, Color.FromArgb(225, 225, 225)));
                }
                if (isFocused && optionsSelection.EnableAppearanceFocusedRow)
                {
                    row.BackColor = Color.FromArgb(67, 123, 181);
                    row.ForeColor = Color.White;
                    Apply(row, appearance.FocusedRow);
                }
                // A transparent focused or selected row keeps its normal colours.
                if (row.BackColor.A == 0) { row.BackColor = normalBack; row.ForeColor = normalFore; }
                if (RowStyle != null) RowStyle(this, new RowStyleEventArgs(h, row));

                if (vi.IndicatorWidth > 0)
                    DrawIndicator(g, cache, new Rectangle(ri.Bounds.Left, ri.Bounds.Top, vi.IndicatorWidth, ri.Bounds.Height), h, false, header);
                g.SetClip(new Rectangle(vi.RowsBounds.Left + vi.IndicatorWidth, vi.RowsBounds.Top, vi.RowsBounds.Width - vi.IndicatorWidth, vi.RowsBounds.Height));
                foreach (GridColumnInfoArgs ci in vi.ColumnsInfo)
                {
                    Rectangle cell = vi.GetCellBounds(ri, ci);
                    GridColumn column = ci.Column;
                    var a = new AppearanceObject(row);
                    if (!(isFocused && optionsSelection.EnableAppearanceFocusedRow) && !isSelected) Apply(a, column.AppearanceCell);
                    else if (column.AppearanceCell.Options.UseTextOptions) Apply(a, new AppearanceObject(column.AppearanceCell) { });
                    if (isFocused && column == FocusedColumn && optionsSelection.EnableAppearanceFocusedCell && focused && column.OptionsColumn.AllowFocus)
                        Apply(a, appearance.FocusedCell);
                    object value = GetRowCellValue(h, column);
                    if (isFocused && column == FocusedColumn && ActiveEditor is CheckEdit) value = ActiveEditor.EditValue;
                    if (RowCellStyle != null) RowCellStyle(this, new RowCellStyleEventArgs(h, column, a, value));
                    RepositoryItem item = GetRowCellRepositoryItem(h, column);
                    string text = GetDisplayText(column, value, h, item);
                    if (CustomDrawCell != null)
                    {
                        var e = new RowCellCustomDrawEventArgs(cache, cell, a, h, column, value, text);
                        CustomDrawCell(this, e);
                        if (e.Handled) { DrawCellLines(g, cell); continue; }
                        text = e.DisplayText;
                    }
                    using (var b = new SolidBrush(a.BackColor)) g.FillRectangle(b, cell);
                    if (!(IsEditing && isFocused && column == FocusedColumn && !(ActiveEditor is CheckEdit)))
                        DrawCellContent(g, cell, a, value, text, item, column);
                    DrawCellLines(g, cell);
                    if (isFocused && column == FocusedColumn && focused && optionsView.FocusRectStyle == DrawFocusRectStyle.CellFocus && column.OptionsColumn.AllowFocus)
                        ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(cell, -1, -1));
                }
                g.ResetClip();
            }
        }

        private static AppearanceObject DefaultIfUnset(AppearanceObject a, Color back)
        {
            if (a.Options.UseBackColor) return a;
            var d = new AppearanceObject(a);
            d.BackColor = back;
            return d;
        }

        private void DrawCellLines(Graphics g, Rectangle cell)
        {
            using (var p = new Pen(LineColor))
            {
                if (optionsView.ShowVertLines) g.DrawLine(p, cell.Right - 1, cell.Top, cell.Right - 1, cell.Bottom - 1);
                if (optionsView.ShowHorzLines) g.DrawLine(p, cell.Left, cell.Bottom - 1, cell.Right - 1, cell.Bottom - 1);
            }
        }

        private void DrawCellContent(Graphics g, Rectangle cell, AppearanceObject a, object value, string text, RepositoryItem item, GridColumn column)
        {
            Rectangle r = Rectangle.Inflate(cell, -3, -1);
            if (value is bool || item is RepositoryItemCheckEdit)
            {
                bool on = value is bool ? (bool)value : value != null && value != DBNull.Value && (item is RepositoryItemCheckEdit) && ((RepositoryItemCheckEdit)item).GetCheckState(value) == CheckState.Checked;
                int s = Math.Min(13, Math.Min(r.Width, r.Height));
                var box = new Rectangle(r.Left + (r.Width - s) / 2, r.Top + (r.Height - s) / 2, s, s);
                using (var b = new SolidBrush(Color.White)) g.FillRectangle(b, box);
                using (var p = new Pen(Color.FromArgb(90, 90, 90))) g.DrawRectangle(p, box);
                if (on)
                    using (var p = new Pen(Color.Black, 2f))
                        g.DrawLines(p, new[] { new Point(box.Left + 3, box.Top + s / 2), new Point(box.Left + s / 2 - 1, box.Bottom - 3), new Point(box.Right - 3, box.Top + 3) });
                return;
            }
            if (value is Color)
            {
                var c = (Color)value;
                var swatch = Rectangle.Inflate(cell, -3, -3);
                if (!c.IsEmpty)
                {
                    using (var b = new SolidBrush(c)) g.FillRectangle(b, swatch);
                    using (var p = new Pen(Color.Gray)) g.DrawRectangle(p, swatch.Left, swatch.Top, swatch.Width - 1, swatch.Height - 1);
                }
                return;
            }
            var image = value as Image;
            if (image != null)
            {
                float k = Math.Min(1f, Math.Min(r.Width / (float)image.Width, r.Height / (float)image.Height));
                int w = (int)(image.Width * k), h = (int)(image.Height * k);
                g.DrawImage(image, r.Left + (r.Width - w) / 2, r.Top + (r.Height - h) / 2, w, h);
                return;
            }
            if (string.IsNullOrEmpty(text)) return;
            HorzAlignment ha = a.TextOptions.HAlignment;
            if (ha == HorzAlignment.Default)
            {
                Type t = Nullable.GetUnderlyingType(column.ColumnType) ?? column.ColumnType;
                bool numeric = t == typeof(int) || t == typeof(double) || t == typeof(decimal) || t == typeof(float) || t == typeof(long) || t == typeof(short);
                ha = numeric ? HorzAlignment.Far : HorzAlignment.Near;
            }
            bool wrap = optionsView.RowAutoHeight || a.TextOptions.WordWrap == DevExpress.Utils.WordWrap.Wrap;
            TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix
                | (wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter)
                | (ha == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : ha == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left);
            TextRenderer.DrawText(g, text, a.Font, r, a.ForeColor, flags);
        }
        #endregion

        #region Input
        internal void ProcessMouseDown(DXMouseEventArgs e)
        {
            GridHitInfo hit = CalcHitInfo(e.Location);
            downHit = hit;
            if (e.Button != MouseButtons.Left) return;
            if (hit.HitTest == GridHitTest.ColumnEdge && optionsCustomization.AllowColumnResizing && hit.Column.OptionsColumn.AllowSize && !hit.Column.OptionsColumn.FixedWidth)
            {
                state = GridState.ColumnSizing;
                sizingColumn = hit.Column;
                sizingStartX = e.X;
                sizingStartWidth = ViewInfo.ColumnsInfo.First(c => c.Column == hit.Column).Bounds.Width;
                return;
            }
            // A press on a header only prepares a sort click or a column menu. Headers cannot be
            // dragged here to move columns, unlike DevExpress with column moving allowed.
            if (hit.InColumn) { state = GridState.ColumnDown; return; }
            if (!hit.InRow) return;

            downOnFocusedCell = hit.RowHandle == FocusedRowHandle && hit.Column != null && hit.Column == FocusedColumn;
            downInMultiSelection = SelectedRowsCount > 1 && IsRowSelected(hit.RowHandle);
            if (IsEditing && !downOnFocusedCell && !CloseEditor()) return;
            Keys mods = Control.ModifierKeys;
            if (optionsSelection.MultiSelect && (mods & Keys.Control) != 0)
            {
                if (!SetFocusedRowCore(hit.RowHandle, false)) return;
                InvertRowSelection(hit.RowHandle);
            }
            else if (optionsSelection.MultiSelect && (mods & Keys.Shift) != 0)
            {
                int from = FocusedRowHandle;
                if (!SetFocusedRowCore(hit.RowHandle, false)) return;
                BeginSelection();
                ClearSelection();
                SelectRange(Math.Max(0, from), hit.RowHandle);
                EndSelection();
            }
            else if (!SetFocusedRowCore(hit.RowHandle, true)) return;
            else if (optionsSelection.MultiSelect && !IsRowSelected(hit.RowHandle)) SelectOnly(hit.RowHandle);
            else if (optionsSelection.MultiSelect && SelectedRowsCount > 1) SelectOnly(hit.RowHandle);

            if (hit.Column != null && hit.Column.OptionsColumn.AllowFocus) FocusedColumn = hit.Column;
            if (hit.InRowCell && (mods & (Keys.Control | Keys.Shift)) == 0)
            {
                EditorShowMode mode = ShowMode;
                if (mode == EditorShowMode.MouseDown || (mode == EditorShowMode.MouseDownFocused && downOnFocusedCell))
                    ShowEditorByMouse(e);
            }
        }

        private EditorShowMode ShowMode
        {
            get
            {
                EditorShowMode mode = optionsBehavior.EditorShowMode;
                if (mode == EditorShowMode.Default) mode = optionsSelection.MultiSelect ? EditorShowMode.Click : EditorShowMode.MouseDown;
                return mode;
            }
        }

        /// <summary>Opens the cell editor for a click; a check box also takes the click unless it fell on a row of a multi-row selection.</summary>
        private void ShowEditorByMouse(MouseEventArgs e)
        {
            if (FocusedColumn != downHit.Column || FocusedRowHandle != downHit.RowHandle) return;
            bool wasOpen = IsEditing;
            ShowEditor();
            var check = ActiveEditor as CheckEdit;
            if (check != null && (wasOpen || !downInMultiSelection)) check.SendMouse(Point.Empty, e.Button);
            else if (check == null && !wasOpen && ActiveEditor != null && ActiveEditor.Parent == GridControl)
                ActiveEditor.SendMouse(ActiveEditor.PointToClient(GridControl.PointToScreen(e.Location)), e.Button);
        }

        internal void ProcessMouseUp(DXMouseEventArgs e)
        {
            GridHitInfo hit = CalcHitInfo(e.Location);
            GridState was = state;
            state = GridState.Normal;
            if (was == GridState.ColumnSizing) { sizingColumn = null; return; }
            if (e.Button == MouseButtons.Right)
            {
                if (hit.InColumn && downHit != null && downHit.Column == hit.Column) ShowColumnMenu(hit, e.Location);
                else ShowMenu(GridMenuType.Row, hit, e.Location);
                return;
            }
            if (e.Button != MouseButtons.Left || downHit == null) return;
            if (was == GridState.ColumnDown && hit.InColumn && hit.Column == downHit.Column) { ClickHeader(hit.Column); return; }
            if (hit.InRow && hit.RowHandle == downHit.RowHandle)
            {
                object value = hit.Column == null ? null : GetRowCellValue(hit.RowHandle, hit.Column);
                if (hit.InRowCell && RowCellClick != null) RowCellClick(this, new RowCellClickEventArgs(e, hit.RowHandle, hit.Column, value));
                if (RowClick != null) RowClick(this, new RowClickEventArgs(e, hit.RowHandle));
                if (hit.InRowCell && hit.Column == downHit.Column && (Control.ModifierKeys & (Keys.Control | Keys.Shift)) == 0)
                {
                    EditorShowMode mode = ShowMode;
                    if (mode == EditorShowMode.MouseUp || mode == EditorShowMode.Click && (downOnFocusedCell || !optionsSelection.MultiSelect))
                        ShowEditorByMouse(e);
                }
            }
            RaiseClick(EventArgs.Empty);
        }

        internal void ProcessMouseMove(DXMouseEventArgs e)
        {
            if (state == GridState.ColumnSizing && sizingColumn != null)
            {
                sizingColumn.Width = Math.Max(sizingColumn.MinWidth, sizingStartWidth + e.X - sizingStartX);
                return;
            }
            if (GridControl == null) return;
            GridHitInfo hit = CalcHitInfo(e.Location);
            GridControl.Cursor = hit.HitTest == GridHitTest.ColumnEdge && optionsCustomization.AllowColumnResizing ? Cursors.VSplit : Cursors.Default;
        }

        internal void ProcessMouseWheel(MouseEventArgs e)
        {
            TopRowIndex -= Math.Sign(e.Delta) * 3;
        }

        private void ClickHeader(GridColumn column)
        {
            if (!optionsCustomization.AllowSort || column.OptionsColumn.AllowSort == DefaultBoolean.False) return;
            CloseEditor();
            Keys mods = Control.ModifierKeys;
            if ((mods & Keys.Control) != 0) { column.SortOrder = ColumnSortOrder.None; return; }
            ColumnSortOrder next = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            if ((mods & Keys.Shift) != 0) column.SortOrder = next;
            else SortInfo.ClearAndAddRange(new[] { new GridColumnSortInfo(column, next) });
        }

        private GridMenuEventArgs ShowMenu(GridMenuType type, GridHitInfo hit, Point pt)
        {
            var e = new PopupMenuShowingEventArgs(type, pt, hit);
            if (ShowGridMenu != null) ShowGridMenu(this, e);
            if (PopupMenuShowing != null) PopupMenuShowing(this, e);
            return e;
        }

        /// <summary>The column header menu: sorting, hiding the column, the column chooser.</summary>
        private void ShowColumnMenu(GridHitInfo hit, Point pt)
        {
            GridMenuEventArgs e = ShowMenu(GridMenuType.Column, hit, pt);
            if (!e.Allow || !optionsMenu.EnableColumnMenu || GridControl == null) return;
            GridColumn column = hit.Column;
            var menu = new ContextMenuStrip();
            Func<GridStringId, string> text = id => GridLocalizer.Active.GetLocalizedString(id);
            bool canSort = optionsCustomization.AllowSort && column.OptionsColumn.AllowSort != DefaultBoolean.False;
            menu.Items.Add(text(GridStringId.MenuColumnSortAscending), null, (s, a) => SortInfo.ClearAndAddRange(new[] { new GridColumnSortInfo(column, ColumnSortOrder.Ascending) })).Enabled = canSort;
            menu.Items.Add(text(GridStringId.MenuColumnSortDescending), null, (s, a) => SortInfo.ClearAndAddRange(new[] { new GridColumnSortInfo(column, ColumnSortOrder.Descending) })).Enabled = canSort;
            menu.Items.Add(text(GridStringId.MenuColumnClearSorting), null, (s, a) => column.SortOrder = ColumnSortOrder.None).Enabled = canSort && column.SortOrder != ColumnSortOrder.None;
            menu.Items.Add(new ToolStripSeparator());
            if (optionsCustomization.AllowQuickHideColumns)
                menu.Items.Add(text(GridStringId.MenuColumnRemoveColumn), null, (s, a) => column.Visible = false).Enabled = column.OptionsColumn.AllowShowHide;
            menu.Items.Add(text(GridStringId.MenuColumnColumnCustomization), null, (s, a) => ShowCustomization());
            menu.Items.Add(text(GridStringId.MenuColumnBestFit), null, (s, a) => BestFitColumn(column));
            menu.Closed += (s, a) => GridControl.BeginInvoke((Action)menu.Dispose);
            menu.Show(GridControl, pt);
        }

        /// <summary>Shows the column chooser: the hidden columns, a double click shows one again.</summary>
        public void ShowCustomization()
        {
            if (GridControl == null) return;
            if (customizationForm != null && !customizationForm.IsDisposed) { customizationForm.Activate(); return; }
            var list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            Action fill = () =>
            {
                list.Items.Clear();
                foreach (GridColumn c in Columns) if (!c.Visible && c.OptionsColumn.ShowInCustomizationForm) list.Items.Add(c);
            };
            fill();
            list.DoubleClick += (s, a) =>
            {
                var c = list.SelectedItem as GridColumn;
                if (c == null) return;
                c.Visible = true;
                fill();
            };
            customizationForm = new Form
            {
                Text = GridLocalizer.Active.GetLocalizedString(GridStringId.CustomizationCaption), FormBorderStyle = FormBorderStyle.SizableToolWindow,
                Size = new Size(180, 240), StartPosition = FormStartPosition.Manual, ShowInTaskbar = false,
                Location = GridControl.PointToScreen(new Point(Math.Max(0, GridControl.Width - 180), 0))
            };
            customizationForm.Controls.Add(list);
            customizationForm.Owner = GridControl.FindForm();
            Layout += (s, a) => { if (customizationForm != null && !customizationForm.IsDisposed) fill(); };
            customizationForm.FormClosed += (s, a) => customizationForm = null;
            customizationForm.Show();
        }

        public void HideCustomization()
        {
            if (customizationForm != null && !customizationForm.IsDisposed) customizationForm.Close();
            customizationForm = null;
        }

        internal void ProcessKeyDown(KeyEventArgs e)
        {
            if (IsEditing)
            {
                if (e.KeyCode == Keys.Escape) { HideEditor(); e.Handled = true; }
                else if (e.KeyCode == Keys.Enter) { CloseEditor(); e.Handled = true; }
                return;
            }
            int h = FocusedRowHandle;
            bool shift = e.Shift && optionsSelection.MultiSelect;
            switch (e.KeyCode)
            {
                case Keys.Up: MoveFocus(h - 1, shift); break;
                case Keys.Down: MoveFocus(h + 1, shift); break;
                case Keys.PageUp: MoveFocus(h - VisibleRowCount, shift); break;
                case Keys.PageDown: MoveFocus(h + VisibleRowCount, shift); break;
                case Keys.Home: if (e.Control) MoveFocus(0, shift); else MoveColumn(-int.MaxValue); break;
                case Keys.End: if (e.Control) MoveFocus(RowCount - 1, shift); else MoveColumn(int.MaxValue); break;
                case Keys.Left: MoveColumn(-1); break;
                case Keys.Right: MoveColumn(1); break;
                case Keys.Tab:
                    if (!optionsNavigation.UseTabKey) return;
                    MoveColumn(e.Shift ? -1 : 1);
                    break;
                case Keys.F2:
                case Keys.Enter:
                    ShowEditor();
                    break;
                case Keys.Space:
                    ShowEditor();
                    if (ActiveEditor is CheckEdit) ActiveEditor.SendMouse(Point.Empty, MouseButtons.Left);
                    break;
                case Keys.A:
                    if (!e.Control) return;
                    SelectAll();
                    break;
                case Keys.C:
                case Keys.Insert:
                    if (!e.Control) return;
                    CopyToClipboard();
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }

        internal void ProcessKeyPress(KeyPressEventArgs e)
        {
            if (IsEditing || char.IsControl(e.KeyChar) || e.KeyChar == ' ') return;
            ShowEditor();
            var text = ActiveEditor as TextEdit;
            if (text != null && !text.Properties.ReadOnly)
            {
                text.EditValue = e.KeyChar.ToString();
                text.IsModified = true;
                text.SelectionStart = text.Text.Length;
                e.Handled = true;
            }
        }

        private void MoveFocus(int rowHandle, bool extend)
        {
            if (RowCount == 0) return;
            rowHandle = Math.Max(0, Math.Min(RowCount - 1, rowHandle));
            int anchor = FocusedRowHandle;
            if (!SetFocusedRowCore(rowHandle, !extend)) return;
            if (extend)
            {
                BeginSelection();
                SelectRange(Math.Max(0, anchor), rowHandle);
                EndSelection();
            }
        }

        private void MoveColumn(int delta)
        {
            var cols = VisibleColumnsList.Where(c => c.OptionsColumn.AllowFocus).ToList();
            if (cols.Count == 0) return;
            int i = FocusedColumn == null ? 0 : cols.IndexOf(FocusedColumn);
            long next = Math.Max(0, Math.Min(cols.Count - 1, (long)i + delta));
            FocusedColumn = cols[(int)next];
        }

        public override void ShowEditor()
        {
            if (GridControl == null) return;
            MakeRowVisible(FocusedRowHandle);
            base.ShowEditor();
        }
        #endregion

        #region Export, print and layout
        /// <summary>The header and rows (all, or the selected ones with PrintSelectedRowsOnly) as printed cells.</summary>
        internal PrintTable GetPrintTable()
        {
            var table = new PrintTable { PrintHeader = optionsPrint.PrintHeader, Font = RowFont, HeaderFont = HeaderFont };
            AppearanceObject header = appearancePrint.HeaderPanel.Options.UseBackColor ? appearancePrint.HeaderPanel : appearance.HeaderPanel;
            if (header.Options.UseBackColor) table.HeaderBackColor = header.BackColor;
            if (header.Options.UseForeColor) table.HeaderForeColor = header.ForeColor;
            var ps = new PrintingSystem();
            List<GridColumn> cols = VisibleColumnsList.ToList();
            foreach (GridColumn c in cols)
            {
                HorzAlignment ha = c.AppearanceCell.TextOptions.HAlignment;
                table.Columns.Add(new PrintColumn
                {
                    Caption = c.GetCaption(), Width = c.Width,
                    Alignment = ha == HorzAlignment.Center ? TextAlignment.MiddleCenter : ha == HorzAlignment.Far ? TextAlignment.MiddleRight : TextAlignment.MiddleLeft
                });
            }
            IEnumerable<int> handles = optionsPrint.PrintSelectedRowsOnly ? GetSelectedRows() : Enumerable.Range(0, RowCount);
            foreach (int h in handles)
            {
                var cells = new PrintCell[cols.Count];
                for (int i = 0; i < cols.Count; i++)
                {
                    GridColumn c = cols[i];
                    object value = GetRowCellValue(h, c);
                    RepositoryItem item = GetRowCellRepositoryItem(h, c);
                    string display = GetDisplayText(c, value, h, item);
                    string text = display;
                    if (item != null)
                    {
                        IVisualBrick brick = item.GetBrick(new PrintCellHelperInfo(ps, value, display));
                        if (brick != null && brick.Text != null) text = brick.Text;
                        if (item.ExportMode == ExportMode.Value) text = Convert.ToString(value, CultureInfo.CurrentCulture);
                    }
                    cells[i] = new PrintCell { Text = text, Value = value };
                }
                table.Rows.Add(cells);
            }
            return table;
        }

        public void ExportToText(Stream stream, TextExportOptions options) { Document(ps => ps.ExportToText(stream, options)); }
        public void ExportToText(string filePath, TextExportOptions options) { Document(ps => ps.ExportToText(filePath, options)); }
        public void ExportToText(string filePath) { ExportToText(filePath, new TextExportOptions()); }
        public void ExportToText(Stream stream) { ExportToText(stream, new TextExportOptions()); }
        public void ExportToCsv(string filePath) { Document(ps => ps.ExportToCsv(filePath)); }
        public void ExportToCsv(Stream stream) { Document(ps => ps.ExportToCsv(stream)); }
        public void ExportToCsv(string filePath, CsvExportOptions options) { Document(ps => ps.ExportToCsv(filePath, options)); }
        public void ExportToHtml(string filePath) { Document(ps => ps.ExportToHtml(filePath)); }
        public void ExportToHtml(Stream stream) { Document(ps => ps.ExportToHtml(stream)); }
        public void ExportToPdf(string filePath) { Document(ps => ps.ExportToPdf(filePath)); }
        public void ExportToPdf(Stream stream) { Document(ps => ps.ExportToPdf(stream)); }

        /// <summary>Writes the rows as an Excel XML spreadsheet.</summary>
        public void ExportToXls(string filePath) { using (var s = File.Create(filePath)) ExportToXls(s); }

        public void ExportToXls(Stream stream)
        {
            PrintTable t = GetPrintTable();
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (XmlWriter w = XmlWriter.Create(stream, settings))
            {
                const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
                w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                w.WriteStartElement("Workbook", ss);
                w.WriteAttributeString("xmlns", "ss", null, ss);
                w.WriteStartElement("Worksheet", ss);
                w.WriteAttributeString("Name", ss, string.IsNullOrEmpty(Name) ? "Sheet1" : Name);
                w.WriteStartElement("Table", ss);
                Action<IEnumerable<KeyValuePair<string, object>>> row = cells =>
                {
                    w.WriteStartElement("Row", ss);
                    foreach (var c in cells)
                    {
                        w.WriteStartElement("Cell", ss);
                        w.WriteStartElement("Data", ss);
                        bool number = c.Value is int || c.Value is double || c.Value is decimal || c.Value is float || c.Value is long;
                        w.WriteAttributeString("Type", ss, number ? "Number" : "String");
                        w.WriteString(number ? Convert.ToString(c.Value, CultureInfo.InvariantCulture) : c.Key ?? string.Empty);
                        w.WriteEndElement();
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                };
                if (t.PrintHeader) row(t.Columns.Select(c => new KeyValuePair<string, object>(c.Caption, null)));
                foreach (PrintCell[] cells in t.Rows) row(cells.Select(c => new KeyValuePair<string, object>(c.Text, c.Value)));
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }

        private void Document(Action<PrintingSystem> export)
        {
            var ps = new PrintingSystem();
            var link = new PrintableComponentLink(ps) { Component = new TableSource(this) };
            link.CreateDocument();
            export(ps);
        }

        private sealed class TableSource : Component, IPrintable
        {
            private readonly GridView view;
            public TableSource(GridView view) { this.view = view; }
            public PrintTable GetPrintTable() { return view.GetPrintTable(); }
        }

        public void Print() { Link().Print(); }
        public void PrintDialog() { Link().PrintDlg(); }
        public void ShowPrintPreview() { Link().ShowPreviewDialog(); }
        /// <summary>
        /// This opens the same plain preview as ShowPrintPreview, not a ribbon preview as in
        /// DevExpress.
        /// </summary>
        public void ShowRibbonPrintPreview() { ShowPrintPreview(); }

        private PrintableComponentLink Link() { return new PrintableComponentLink(new PrintingSystem()) { Component = new TableSource(this) }; }

        /// <summary>Copies the selected rows as tab separated text.</summary>
        public override void CopyToClipboard()
        {
            List<GridColumn> cols = VisibleColumnsList.ToList();
            var sb = new StringBuilder();
            if (optionsBehavior.CopyToClipboardWithColumnHeaders) sb.AppendLine(string.Join("\t", cols.Select(c => c.GetCaption())));
            foreach (int h in GetSelectedRows()) sb.AppendLine(string.Join("\t", cols.Select(c => GetRowCellDisplayText(h, c))));
            if (sb.Length > 0) Clipboard.SetDataObject(sb.ToString(), true);
        }

        /// <summary>Writes the column layout (visibility, order, width, sorting) as XML.</summary>
        public void SaveLayoutToStream(Stream stream)
        {
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (XmlWriter w = XmlWriter.Create(stream, settings))
            {
                // Only column visibility, order, width and sorting are written. DevExpress also
                // saves view options and filter settings in its layout.
                w.WriteStartElement("XtraSerializer");
                w.WriteAttributeString("version", "1.0");
                w.WriteAttributeString("application", "View");
                w.WriteStartElement("Columns");
                foreach (GridColumn c in Columns)
                {
                    w.WriteStartElement("Column");
                    w.WriteAttributeString("Name", c.Name);
                    w.WriteAttributeString("FieldName", c.FieldName);
                    w.WriteAttributeString("Visible", c.Visible ? "true" : "false");
                    w.WriteAttributeString("VisibleIndex", c.VisibleIndex.ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("Width", c.Width.ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("SortOrder", c.SortOrder.ToString());
                    w.WriteAttributeString("SortIndex", c.SortIndex.ToString(CultureInfo.InvariantCulture));
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }


        public void RestoreLayoutFromStream(Stream stream)
        {
            var doc = new XmlDocument();
            doc.Load(stream);
            // Only the Column elements in the shape SaveLayoutToStream writes are read. Other
            // layout settings are not restored as DevExpress restores them.
            var entries = doc.SelectNodes("/XtraSerializer/Columns/Column").Cast<XmlElement>().ToList();
            BeginUpdate();
            try
            {
                var sorts = new List<KeyValuePair<int, GridColumnSortInfo>>();
                foreach (XmlElement e in entries.OrderBy(x => int.Parse(x.GetAttribute("VisibleIndex"), CultureInfo.InvariantCulture)))
                {
                    GridColumn c = Columns.ColumnByName(e.GetAttribute("Name")) ?? Columns.ColumnByFieldName(e.GetAttribute("FieldName"));
                    if (c == null) continue;
                    int width;
                    if (int.TryParse(e.GetAttribute("Width"), NumberStyles.Integer, CultureInfo.InvariantCulture, out width)) c.Width = width;
                    int vi = int.Parse(e.GetAttribute("VisibleIndex"), CultureInfo.InvariantCulture);
                    c.VisibleIndex = e.GetAttribute("Visible") == "true" ? vi : -1;
                    ColumnSortOrder order;
                    int si;
                    if (Enum.TryParse(e.GetAttribute("SortOrder"), out order) && order != ColumnSortOrder.None && int.TryParse(e.GetAttribute("SortIndex"), out si))
                        sorts.Add(new KeyValuePair<int, GridColumnSortInfo>(si, new GridColumnSortInfo(c, order)));
                }
                SortInfo.ClearAndAddRange(sorts.OrderBy(s => s.Key).Select(s => s.Value).ToArray());
            }
            finally { EndUpdate(); }
        }

        #endregion
    }
}
