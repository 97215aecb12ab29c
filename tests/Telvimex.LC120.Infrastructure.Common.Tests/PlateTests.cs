/*
 * Tests the Plate<T> control's selection and drawing. The tests cover mouse drags and column
 * header clicks on its inner grid, SelectCells with duplicate and off-plate positions, items
 * drawing themselves, and losing the selection when the plate shrinks. Each plate is 4 columns by
 * 3 rows. Points on the grid are found by scanning its hit test. Mouse events are raised by
 * calling Control's protected OnMouseDown, OnMouseMove and OnMouseUp through reflection, so no
 * real input or window focus is needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using Telvimex.LC120.Infrastructure.Common.Controls.Plate;
using Xunit;

namespace Telvimex.LC120.Infrastructure.Common.Tests
{
    public class PlateTests
    {
        /// <summary>
        /// The content of a well, as the sample editor and the analysis views put on the plate.
        /// </summary>
        public class Well : IPlateItem
        {
            /// <summary>
            /// Row and column are zero-based plate coordinates. Several Well objects may share one
            /// position with different dyes, and the tests use this to check that every item of a
            /// well is reported.
            /// </summary>
            public Well(int row, int column, string dye)
            {
                RowIndex = row;
                ColumnIndex = column;
                Dye = dye;
            }

            public event PropertyChangedEventHandler PropertyChanged;

            public int ColumnIndex { get; private set; }

            public int RowIndex { get; private set; }

            public string Dye { get; private set; }

            /// <summary>
            /// Counts DrawItem calls so a test can tell that the plate asked each item to draw
            /// itself.
            /// </summary>
            public int DrawCount { get; private set; }

            public void DrawItem(Graphics graphic, Rectangle drawingArea, Font font, bool isSelected)
            {
                DrawCount++;
            }

            public void PrintItem(IGraphics graphic, RectangleF drawingArea, Font font)
            {
            }
        }

        private static Plate<Well> CreatePlate(BindingList<Well> wells)
        {
            // Size(4, 3) gives 4 columns and 3 rows, so row 2, column 3 is the last well.
            // CreateControl forces creation of the control and its children, so the grid exists
            // and has a layout before any hit test.
            var plate = new Plate<Well> { Size = new Size(400, 300), PlateSize = new Size(4, 3) };
            plate.SetDataSource(wells);
            plate.CreateControl();
            return plate;
        }

        private static GridControl GridOf(Plate<Well> plate)
        {
            // Single throws unless exactly one direct child is a GridControl.
            return plate.Controls.OfType<GridControl>().Single();
        }

        /// <summary>Finds a point of the grid where the hit test gives what is asked for.</summary>
        private static Point Find(GridControl grid, Func<GridHitInfo, bool> match)
        {
            // Scans every third pixel, starting at 1, row of pixels by row, and returns the first
            // match. An area narrower than three pixels could be skipped, and no match at all
            // throws.
            var view = (GridView)grid.MainView;
            for (int y = 1; y < grid.Height; y += 3)
            {
                for (int x = 1; x < grid.Width; x += 3)
                {
                    if (match(view.CalcHitInfo(new Point(x, y))))
                    {
                        return new Point(x, y);
                    }
                }
            }

            throw new InvalidOperationException("No such point on the plate.");
        }

        /// <summary>
        /// row is compared with the grid's row handle and column with the absolute column index, so
        /// Cell(grid, 1, 1) is the centre-area point of well B2.
        /// </summary>
        internal static Point Cell(GridControl grid, int row, int column)
        {
            return Find(grid, h => h.InRowCell && h.RowHandle == row && h.Column.AbsoluteIndex == column);
        }

        private static void Mouse(GridControl grid, string method, Point point, MouseButtons buttons)
        {
            // The Instance and NonPublic flags find Control's protected OnMouse methods. Invoking
            // them on the grid still reaches the grid's overrides through virtual dispatch. The
            // event carries one click and no wheel delta.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new MouseEventArgs(buttons, 1, point.X, point.Y, 0) });
        }

        [Fact]
        public void DraggingOverWellsSelectsTheRectangleAndReportsAllItsItems()
        {
            // A1 holds two items (FAM and HEX), with one item each at A2 and B2, all inside the A1
            // to B2 drag. The item at row 2, column 3 lies outside the drag and inside the column
            // 3 header selection.
            var wells = new BindingList<Well>
            {
                new Well(0, 0, "FAM"), new Well(0, 0, "HEX"), new Well(0, 1, "FAM"),
                new Well(1, 1, "FAM"), new Well(2, 3, "FAM")
            };
            using (var plate = CreatePlate(wells))
            {
                GridControl grid = GridOf(plate);
                var raised = new List<PlateSelectionEventArgs<Well>>();
                plate.SelectionChanged += (sender, e) => raised.Add(e);

                Mouse(grid, "OnMouseDown", Cell(grid, 0, 0), MouseButtons.Left);
                Mouse(grid, "OnMouseMove", Cell(grid, 1, 1), MouseButtons.Left);
                Mouse(grid, "OnMouseUp", Cell(grid, 1, 1), MouseButtons.Left);

                // A1 to B2: both dyes of A1 with A2 and B2, reported once when the mouse is released.
                var e = Assert.Single(raised);
                // Four positions, (0,0), (0,1), (1,0) and (1,1). B1 has no item, so WellContent
                // lists four items from three wells, in list order.
                Assert.Equal(4, e.SelectedPositions.Count());
                Assert.Equal(new[] { wells[0], wells[1], wells[2], wells[3] }, e.WellContent);
                Assert.Equal(e.WellContent, plate.SelectedItems);

                // A column header selects the whole column.
                Point header = Find(grid, h => h.InColumn && h.Column.AbsoluteIndex == 3);
                Mouse(grid, "OnMouseDown", header, MouseButtons.Left);
                Mouse(grid, "OnMouseUp", header, MouseButtons.Left);
                // A header click on column 3 selects rows 0 to 2 of that column. wells[4] is the
                // only item there.
                Assert.Equal(new[] { 0, 1, 2 }, raised.Last().SelectedPositions.Select(p => p.RowIndex).OrderBy(r => r));
                Assert.True(raised.Last().SelectedPositions.All(p => p.ColumnIndex == 3));
                Assert.Equal(new[] { wells[4] }, raised.Last().WellContent);
            }
        }

        [Fact]
        public void SelectingCellsKeepsOnlyWellsOnThePlateAndDrawsTheirItems()
        {
            // Two items share one well, at row 1, column 2.
            var wells = new BindingList<Well> { new Well(1, 2, "FAM"), new Well(1, 2, "HEX") };
            using (var plate = CreatePlate(wells))
            {
                PlateSelectionEventArgs<Well> raised = null;
                plate.SelectionChanged += (sender, e) => raised = e;

                // The assertions treat PlatePosition(2, 1) as row 1, column 2, so its first
                // argument is the column, unlike GetItem(row, column). The duplicate position is
                // expected once in the event, and (9, 9) lies outside the 4 by 3 plate and is
                // dropped.
                plate.SelectCells(new[] { new PlatePosition(2, 1), new PlatePosition(2, 1), new PlatePosition(9, 9) });

                Assert.Equal(new[] { new PlatePosition(2, 1) }, raised.SelectedPositions);
                Assert.Equal(wells, raised.WellContent);
                // With two items in the well, GetItem is expected to return the first one in list
                // order.
                Assert.Same(wells[0], plate.GetItem(1, 2));

                // Without CustomItemDraw handlers, every item draws itself in its well, also when
                // the plate is drawn to a bitmap for a report.
                using (var bitmap = new Bitmap(plate.Width, plate.Height))
                {
                    // DrawToBitmap goes through the control's painting, the path a report image
                    // takes, and each item's DrawItem is expected to run there too.
                    plate.DrawToBitmap(bitmap, plate.ClientRectangle);
                }

                Assert.True(wells.All(w => w.DrawCount > 0));

                // Shrinking the plate drops the selection outside it.
                plate.PlateSize = new Size(2, 2);
                Assert.Empty(plate.SelectedPositions);
            }
        }
    }
}
