using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Plate
{
    /// <summary>
    /// A plate: a grid of wells with rows A, B, C... and columns 1, 2, 3..., each well drawing the
    /// items placed at its row and column. Wells are selected by clicking, by dragging over them
    /// (with Ctrl adding to, with Shift extending from the selection), or whole rows and columns
    /// by clicking their headers; the corner header selects the whole plate.
    /// </summary>
    /// <typeparam name="T">Type of the well content.</typeparam>
    public class Plate<T> : XtraUserControl where T : IPlateItem
    {
        #region Fields

        private static readonly Color SelectionColor = Color.FromArgb(67, 123, 181);

        private readonly GridControl grid;
        private readonly GridView view;
        private readonly PlateLegend legend;
        private readonly ToolTipController toolTipController;

        private BindingList<T> items = new BindingList<T>();
        private Size plateSize = new Size(12, 8);
        private List<PlatePosition> selectedPositions = new List<PlatePosition>();

        private bool squareCellsOnlyWhenAutoSized = true;
        private int minCellWidth = 20;
        private int minCellHeight = 16;

        /// <summary>
        /// Set while the left mouse button is down over the plate, with the selection as it was
        /// before the gesture and the well or header where it started.
        /// </summary>
        private bool selecting;
        private List<PlatePosition> selectionBeforeGesture;
        private GridHitInfo gestureStart;
        private bool removingGesture;
        private PlatePosition anchor;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Plate{T}"/> class with a 12 x 8 plate.
        /// </summary>
        public Plate()
        {
            grid = new GridControl();
            view = new GridView(grid);
            grid.MainView = view;
            grid.Dock = DockStyle.Fill;

            view.OptionsBehavior.Editable = false;
            view.OptionsBehavior.AutoPopulateColumns = false;
            view.OptionsCustomization.AllowSort = false;
            view.OptionsCustomization.AllowFilter = false;
            view.OptionsCustomization.AllowGroup = false;
            view.OptionsCustomization.AllowColumnMoving = false;
            view.OptionsCustomization.AllowColumnResizing = false;
            view.OptionsMenu.EnableColumnMenu = false;
            view.OptionsSelection.MultiSelect = false;
            view.OptionsSelection.EnableAppearanceFocusedCell = false;
            view.OptionsSelection.EnableAppearanceFocusedRow = false;
            view.OptionsView.ShowGroupPanel = false;
            view.OptionsView.ShowIndicator = true;
            view.OptionsView.ColumnAutoWidth = false;
            view.IndicatorWidth = 24;

            view.CustomDrawCell += ViewCustomDrawCell;
            view.CustomDrawRowIndicator += ViewCustomDrawRowIndicator;
            view.ShowGridMenu += ViewShowGridMenu;

            grid.MouseDown += GridMouseDown;
            grid.MouseMove += GridMouseMove;
            grid.MouseUp += GridMouseUp;
            grid.KeyDown += GridKeyDown;
            grid.Resize += (sender, e) => UpdateCellSizes();

            toolTipController = new ToolTipController();
            toolTipController.GetActiveObjectInfo += ToolTipControllerGetActiveObjectInfo;
            toolTipController.Hook(grid);

            legend = new PlateLegend();
            legend.Dock = DockStyle.Bottom;
            legend.Height = 24;
            legend.Visible = false;

            Controls.Add(grid);
            Controls.Add(legend);

            BuildLayout();
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the selected wells change, by the user or by <see cref="SelectCells"/>.
        /// </summary>
        public event EventHandler<PlateSelectionEventArgs<T>> SelectionChanged;

        /// <summary>
        /// Occurs for every item drawn in a well. Once handled, the items are drawn by the
        /// handlers instead of by <see cref="IPlateItem.DrawItem"/>.
        /// </summary>
        public event EventHandler<CustomItemDrawEventArgs<T>> CustomItemDraw;

        /// <summary>
        /// Occurs when the mouse rests over a well with items; the handler gives the tool tip.
        /// </summary>
        public event EventHandler<ToolTipInformationEventArgs<T>> GetToolTipObjectInfo;

        /// <summary>
        /// Occurs when the context menu of the plate is requested (right mouse button).
        /// </summary>
        public event GridMenuEventHandler ShowGridMenu;

        /// <summary>
        /// Occurs when a key is pressed while the plate has the focus.
        /// </summary>
        public event KeyEventHandler KeyDownOnPlate;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the back color of the wells.
        /// </summary>
        public Color RowBackColor
        {
            get { return view.Appearance.Row.BackColor; }
            set
            {
                view.Appearance.Row.BackColor = value;
                grid.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the back color of the area around the wells.
        /// </summary>
        public Color EmptyBackColor
        {
            get { return view.Appearance.Empty.BackColor; }
            set
            {
                view.Appearance.Empty.BackColor = value;
                grid.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the wells stay square when they are sized to
        /// fill the control. When <c>false</c>, they fill the whole width and height.
        /// </summary>
        public bool SquareCellsOnlyWhenAutoSized
        {
            get { return squareCellsOnlyWhenAutoSized; }
            set
            {
                squareCellsOnlyWhenAutoSized = value;
                UpdateCellSizes();
            }
        }

        /// <summary>
        /// Gets or sets the smallest width of a well, in pixels.
        /// </summary>
        public int MinCellWidth
        {
            get { return minCellWidth; }
            set
            {
                minCellWidth = value;
                UpdateCellSizes();
            }
        }

        /// <summary>
        /// Gets or sets the smallest height of a well, in pixels.
        /// </summary>
        public int MinCellHeight
        {
            get { return minCellHeight; }
            set
            {
                minCellHeight = value;
                UpdateCellSizes();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the legend is shown below the plate.
        /// </summary>
        public bool LegendVisible
        {
            get { return legend.Visible; }
            set { legend.Visible = value; }
        }

        /// <summary>
        /// Gets or sets the plate size: the number of columns (width) and rows (height).
        /// </summary>
        public Size PlateSize
        {
            get { return plateSize; }
            set
            {
                if (value.Width < 0 || value.Height < 0)
                {
                    throw new ArgumentOutOfRangeException("value", "The plate size must not be negative.");
                }

                plateSize = value;
                // Wells outside the new size can no longer be selected.
                selectedPositions = selectedPositions.Where(IsOnPlate).ToList();
                BuildLayout();
            }
        }

        /// <summary>
        /// Gets the items shown on the plate (the list given to <see cref="SetDataSource"/>).
        /// </summary>
        public BindingList<T> Items
        {
            get { return items; }
        }

        /// <summary>
        /// Gets the selected wells.
        /// </summary>
        public IEnumerable<PlatePosition> SelectedPositions
        {
            get { return selectedPositions.ToArray(); }
        }

        /// <summary>
        /// Gets the items in the selected wells.
        /// </summary>
        public IEnumerable<T> SelectedItems
        {
            get { return GetItems(selectedPositions); }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Shows the specified items; each is drawn in the well at its row and column index.
        /// </summary>
        /// <param name="data">The items, or <c>null</c> for an empty plate.</param>
        public void SetDataSource(BindingList<T> data)
        {
            items.ListChanged -= ItemsListChanged;
            items = data ?? new BindingList<T>();
            items.ListChanged += ItemsListChanged;
            grid.Invalidate();
        }

        /// <summary>
        /// Gets the first item in the specified well.
        /// </summary>
        /// <param name="rowIndex">The row index of the well.</param>
        /// <param name="columnIndex">The column index of the well.</param>
        /// <returns>The item, or the default value if the well is empty.</returns>
        public T GetItem(int rowIndex, int columnIndex)
        {
            return items.FirstOrDefault(i => i.RowIndex == rowIndex && i.ColumnIndex == columnIndex);
        }

        /// <summary>
        /// Selects exactly the specified wells (those on the plate) and raises <see cref="SelectionChanged"/>.
        /// </summary>
        /// <param name="positions">The wells to select; <c>null</c> clears the selection.</param>
        public void SelectCells(IEnumerable<PlatePosition> positions)
        {
            selectedPositions = Distinct(positions ?? Enumerable.Empty<PlatePosition>()).Where(IsOnPlate).ToList();
            grid.Invalidate();
            OnSelectionChanged();
        }

        /// <summary>
        /// Shows the specified items in the legend.
        /// </summary>
        /// <param name="legendItems">Legend texts with their colors.</param>
        public void SetPlateLegendItems(Dictionary<string, Color> legendItems)
        {
            legend.SetLegendItems(legendItems);
        }

        /// <summary>
        /// Redraws the plate.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            grid.Refresh();
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Raises the <see cref="SelectionChanged"/> event.
        /// </summary>
        protected virtual void OnSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                PlatePosition[] positions = selectedPositions.ToArray();
                SelectionChanged(this, new PlateSelectionEventArgs<T>(GetItems(positions).ToArray(), positions));
            }
        }

        /// <summary>
        /// Releases the resources used by the plate.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                items.ListChanged -= ItemsListChanged;
                toolTipController.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Paints the plate. The wells are painted by the grid on top of the plate; they are
        /// painted here as well so that drawing the plate alone to a bitmap (as the reports do)
        /// shows them where the child controls are not drawn with it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (grid.Width > 0 && grid.Height > 0)
            {
                using (var image = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(image, new Rectangle(Point.Empty, grid.Size));
                    e.Graphics.DrawImage(image, grid.Location);
                }
            }
        }

        #endregion

        #region Layout

        /// <summary>
        /// Builds one column per plate column and one row per plate row.
        /// </summary>
        private void BuildLayout()
        {
            view.BeginUpdate();
            try
            {
                view.Columns.Clear();
                for (int columnIndex = 0; columnIndex < plateSize.Width; columnIndex++)
                {
                    var column = new GridColumn
                    {
                        Caption = (columnIndex + 1).ToString(System.Globalization.CultureInfo.InvariantCulture),
                        FieldName = "Column" + columnIndex.ToString(System.Globalization.CultureInfo.InvariantCulture),
                        Name = "column" + columnIndex.ToString(System.Globalization.CultureInfo.InvariantCulture),
                        Visible = true,
                        VisibleIndex = columnIndex
                    };
                    column.OptionsColumn.AllowEdit = false;
                    column.OptionsColumn.AllowFocus = false;
                    column.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                    view.Columns.Add(column);
                }
            }
            finally
            {
                view.EndUpdate();
            }

            grid.DataSource = Enumerable.Range(0, plateSize.Height).ToList();
            UpdateCellSizes();
        }

        /// <summary>
        /// Sizes the wells to fill the control, not below the minimum sizes.
        /// </summary>
        private void UpdateCellSizes()
        {
            if (plateSize.Width == 0 || plateSize.Height == 0)
            {
                return;
            }

            int headerHeight = Math.Max(minCellHeight, Font.Height + 6);
            int availableWidth = grid.ClientSize.Width - view.IndicatorWidth - 1;
            int availableHeight = grid.ClientSize.Height - headerHeight - 1;

            int cellWidth = Math.Max(minCellWidth, availableWidth / plateSize.Width);
            int cellHeight = Math.Max(minCellHeight, availableHeight / plateSize.Height);
            if (squareCellsOnlyWhenAutoSized)
            {
                int side = Math.Max(Math.Max(minCellWidth, minCellHeight), Math.Min(cellWidth, cellHeight));
                cellWidth = side;
                cellHeight = side;
            }

            view.BeginUpdate();
            try
            {
                view.ColumnPanelRowHeight = headerHeight;
                view.RowHeight = cellHeight;
                foreach (GridColumn column in view.Columns)
                {
                    column.Width = cellWidth;
                }
            }
            finally
            {
                view.EndUpdate();
            }
        }

        #endregion

        #region Drawing

        private void ViewCustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            var position = new PlatePosition(e.Column.AbsoluteIndex, e.RowHandle);
            bool isSelected = selectedPositions.Contains(position);
            Rectangle bounds = e.Bounds;

            using (var brush = new SolidBrush(RowBackColor.IsEmpty ? Color.White : RowBackColor))
            {
                e.Graphics.FillRectangle(brush, bounds);
            }

            foreach (T item in GetItems(new[] { position }))
            {
                if (CustomItemDraw != null)
                {
                    CustomItemDraw(this, new CustomItemDrawEventArgs<T>(item, e.Graphics, bounds, Font, isSelected));
                }
                else
                {
                    item.DrawItem(e.Graphics, bounds, Font, isSelected);
                }
            }

            using (var pen = new Pen(Color.FromArgb(214, 214, 214)))
            {
                e.Graphics.DrawRectangle(pen, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
            }

            if (isSelected)
            {
                using (var pen = new Pen(SelectionColor, 2))
                {
                    e.Graphics.DrawRectangle(pen, bounds.Left + 1, bounds.Top + 1, bounds.Width - 3, bounds.Height - 3);
                }
            }

            e.Handled = true;
        }

        private void ViewCustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            // Rows are named by letters; the corner above them and the focus arrow stay empty.
            e.Info.ImageIndex = -1;
            if (e.RowHandle >= 0)
            {
                e.Info.DisplayText = GetRowName(e.RowHandle);
            }
        }

        /// <summary>
        /// Gets the name of a plate row: A to Z, then AA, AB...
        /// </summary>
        private static string GetRowName(int rowIndex)
        {
            string name = string.Empty;
            for (int index = rowIndex + 1; index > 0; index = (index - 1) / 26)
            {
                name = (char)('A' + ((index - 1) % 26)) + name;
            }

            return name;
        }

        #endregion

        #region Selection

        private void GridMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            GridHitInfo hit = view.CalcHitInfo(e.Location);
            List<PlatePosition> gesture = GetGesturePositions(hit, hit);
            if (gesture == null)
            {
                return;
            }

            selecting = true;
            gestureStart = hit;
            Keys modifiers = ModifierKeys;
            if ((modifiers & Keys.Shift) != 0 && anchor != null && hit.InRowCell)
            {
                // Shift extends from the well clicked last.
                selectionBeforeGesture = new List<PlatePosition>();
                gestureStart = null;
                gesture = GetRectangle(anchor, new PlatePosition(hit.Column.AbsoluteIndex, hit.RowHandle));
            }
            else
            {
                selectionBeforeGesture = (modifiers & Keys.Control) != 0 ? new List<PlatePosition>(selectedPositions) : new List<PlatePosition>();
                if (hit.InRowCell)
                {
                    anchor = new PlatePosition(hit.Column.AbsoluteIndex, hit.RowHandle);
                }
            }

            removingGesture = (modifiers & Keys.Control) != 0 && gesture.All(selectedPositions.Contains);
            ApplyGesture(gesture);
        }

        private void GridMouseMove(object sender, MouseEventArgs e)
        {
            if (!selecting || gestureStart == null || (e.Button & MouseButtons.Left) == 0)
            {
                return;
            }

            GridHitInfo hit = view.CalcHitInfo(e.Location);
            List<PlatePosition> gesture = GetGesturePositions(gestureStart, hit);
            if (gesture != null)
            {
                ApplyGesture(gesture);
            }
        }

        private void GridMouseUp(object sender, MouseEventArgs e)
        {
            if (!selecting || e.Button != MouseButtons.Left)
            {
                return;
            }

            selecting = false;
            selectionBeforeGesture = null;
            gestureStart = null;
            OnSelectionChanged();
        }

        /// <summary>
        /// Gets the wells between two hit points: a rectangle of wells, whole columns from column
        /// headers, whole rows from row headers, the whole plate from the corner.
        /// </summary>
        /// <returns>The wells, or <c>null</c> if the start point is not on the plate.</returns>
        private List<PlatePosition> GetGesturePositions(GridHitInfo start, GridHitInfo current)
        {
            int lastRow = plateSize.Height - 1;
            int lastColumn = plateSize.Width - 1;

            if (start.InRowCell)
            {
                if (!current.InRowCell)
                {
                    return null;
                }

                return GetRectangle(new PlatePosition(start.Column.AbsoluteIndex, start.RowHandle),
                                    new PlatePosition(current.Column.AbsoluteIndex, current.RowHandle));
            }

            if (start.InColumn)
            {
                int column = current.Column != null ? current.Column.AbsoluteIndex : start.Column.AbsoluteIndex;
                return GetRectangle(new PlatePosition(start.Column.AbsoluteIndex, 0), new PlatePosition(column, lastRow));
            }

            if (start.HitTest == GridHitTest.RowIndicator)
            {
                int row = current.InRow ? current.RowHandle : start.RowHandle;
                return GetRectangle(new PlatePosition(0, start.RowHandle), new PlatePosition(lastColumn, row));
            }

            if (start.HitTest == GridHitTest.ColumnPanel && start.Column == null && start.HitPoint.X < view.IndicatorWidth
                && lastRow >= 0 && lastColumn >= 0)
            {
                return GetRectangle(new PlatePosition(0, 0), new PlatePosition(lastColumn, lastRow));
            }

            return null;
        }

        /// <summary>
        /// Shows the selection as it was before the gesture with the gesture wells added, or
        /// taken away when the gesture started with a Ctrl click on selected wells.
        /// </summary>
        private void ApplyGesture(List<PlatePosition> gesture)
        {
            IEnumerable<PlatePosition> selection = removingGesture
                ? selectionBeforeGesture.Where(p => !gesture.Contains(p))
                : selectionBeforeGesture.Concat(gesture);
            selectedPositions = Distinct(selection).ToList();
            grid.Invalidate();
        }

        private static List<PlatePosition> GetRectangle(PlatePosition corner1, PlatePosition corner2)
        {
            var positions = new List<PlatePosition>();
            for (int row = Math.Min(corner1.RowIndex, corner2.RowIndex); row <= Math.Max(corner1.RowIndex, corner2.RowIndex); row++)
            {
                for (int column = Math.Min(corner1.ColumnIndex, corner2.ColumnIndex); column <= Math.Max(corner1.ColumnIndex, corner2.ColumnIndex); column++)
                {
                    positions.Add(new PlatePosition(column, row));
                }
            }

            return positions;
        }

        private static IEnumerable<PlatePosition> Distinct(IEnumerable<PlatePosition> positions)
        {
            var seen = new HashSet<PlatePosition>();
            return positions.Where(p => p != null && seen.Add(new PlatePosition(p.ColumnIndex, p.RowIndex)));
        }

        private bool IsOnPlate(PlatePosition position)
        {
            return position.ColumnIndex >= 0 && position.ColumnIndex < plateSize.Width
                && position.RowIndex >= 0 && position.RowIndex < plateSize.Height;
        }

        /// <summary>
        /// Gets the items in the specified wells, in the order of the item list.
        /// </summary>
        private IEnumerable<T> GetItems(IEnumerable<PlatePosition> positions)
        {
            var wells = new HashSet<PlatePosition>(positions);
            return items.Where(i => wells.Contains(new PlatePosition(i.ColumnIndex, i.RowIndex))).ToArray();
        }

        #endregion

        #region Other event handlers

        private void ItemsListChanged(object sender, ListChangedEventArgs e)
        {
            grid.Invalidate();
        }

        private void ViewShowGridMenu(object sender, GridMenuEventArgs e)
        {
            if (ShowGridMenu != null)
            {
                ShowGridMenu(this, e);
            }
        }

        private void GridKeyDown(object sender, KeyEventArgs e)
        {
            if (KeyDownOnPlate != null)
            {
                KeyDownOnPlate(this, e);
            }
        }

        private void ToolTipControllerGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            GridHitInfo hit = view.CalcHitInfo(e.ControlMousePosition);
            if (GetToolTipObjectInfo == null || !hit.InRowCell)
            {
                return;
            }

            var position = new PlatePosition(hit.Column.AbsoluteIndex, hit.RowHandle);
            T[] wellItems = GetItems(new[] { position }).ToArray();
            if (wellItems.Length == 0)
            {
                return;
            }

            var args = new ToolTipInformationEventArgs<T>(wellItems);
            GetToolTipObjectInfo(this, args);
            if (args.Info != null)
            {
                // The tool tip is shown again only when the mouse enters another well.
                if (args.Info.Object == null)
                {
                    args.Info.Object = position;
                }

                e.Info = args.Info;
            }
        }

        #endregion
    }
}
