/*
 * Tests of the heat map's drawing. Each test fills an 8 by 12 plate with Well items, binds them,
 * picks the dye and value type, and renders the control into a bitmap. The pixels are then checked
 * against ColorResolvers' brushes or the legend scale's own colours. One further test checks how a
 * fixed-value legend breaks a label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraPrinting;
using Telvimex.LC120.Analysis.ModuleTests;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Library.Services;
using Xunit;

// The controls draw text while they are built, and drawing text from parallel tests can crash
// the test host under Mono.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telvimex.LC120.Infrastructure.Common.Tests
{
    public class HeatMapTests
    {
        /// <summary>A well with a Cq and an end point fluorescence, as the analysis modules put on the heat map.</summary>
        public class Well : IHeatMapItem, ICqProvider, IEPFProvider
        {
            public event PropertyChangedEventHandler PropertyChanged;

            public int ColumnIndex { get; set; }

            public int RowIndex { get; set; }

            public double? Cq { get; set; }

            public double? EPF { get; set; }

            public string Dye { get { return "FAM"; } }

            public string GeneName { get { return "Gene"; } }

            public Guid GraphId { get; } = Guid.NewGuid();

            public int NumberOfCycles { get { return 40; } }

            /// <summary>
            /// The row becomes a letter and the column is counted from one: RowIndex 2 with
            /// ColumnIndex 4 gives "C5".
            /// </summary>
            public string Position { get { return "ABCDEFGH"[RowIndex] + (ColumnIndex + 1).ToString(); } }

            public string SampleName { get { return "Sample"; } }

            public string ConditionName { get { return null; } }

            public bool Excluded { get { return false; } }

            public bool RemovedBySettings { get { return false; } }

            public void DrawItem(Graphics graphic, Rectangle drawingArea, Font font, bool isSelected)
            {
            }

            public void PrintItem(IGraphics graphic, RectangleF drawingArea, Font font)
            {
            }
        }

        [Fact]
        public void ReportPictureShowsTheChosenValuesOfTheWells()
        {
            var colorResolvers = new ColorResolvers();
            var wells = new BindingList<Well>();
            for (int row = 0; row < 8; row++)
            {
                for (int column = 0; column < 12; column++)
                {
                    // Cq runs from 20 to 27 by row; EPF is 5 for rows A to D and 10 for rows E to
                    // H, so the fluorescence scale spans 5..10.
                    wells.Add(new Well { RowIndex = row, ColumnIndex = column, Cq = 20 + row, EPF = row < 4 ? 5 : 10 });
                }
            }

            // built and switched under the names an analysis report gives its pictures
            using (var heatMap = new HeatMap<Well>(HeatMapType.AllFluorescenceValues | HeatMapType.AllCqValues, colorResolvers, null) { Size = new Size(600, 400) })
            using (var picture = new Bitmap(600, 400))
            {
                heatMap.PlateSize = new Size(12, 8);
                heatMap.SetPlateDataSource(wells);
                heatMap.DyeValueSelector.SelectedDye = "FAM";
                // Switching to Cq first and then to fluorescence means the picture must show the
                // last choice.
                heatMap.DyeValueSelector.SelectedHeatMapType = HeatMapType.AllCqValues;
                heatMap.DyeValueSelector.SelectedHeatMapType = HeatMapType.AllFluorescenceValues;

                // as the analysis reports take it: the control without its bottom strip
                heatMap.DrawToBitmap(picture, new Rectangle(0, 0, 600, 365));

                // the plate (the legend on the right shows the whole colour scale)
                var colours = new System.Collections.Generic.HashSet<Color>();
                // Only x below 400 is sampled, every second pixel, so the legend on the right
                // (which holds every scale colour) stays out of the set.
                for (int x = 0; x < 400; x += 2)
                {
                    for (int y = 0; y < picture.Height; y += 2)
                    {
                        colours.Add(picture.GetPixel(x, y));
                    }
                }

                foreach (double epf in new[] { 5.0, 10.0 })
                {
                    // Going through ToArgb gives a value-only colour, since Color equality also
                    // compares names and GetPixel returns unnamed colours.
                    using (var brush = (SolidBrush)colorResolvers.GetEpfColor(epf, 5, 10))
                    {
                        Assert.Contains(Color.FromArgb(brush.Color.ToArgb()), colours);
                    }
                }

                // Cq 23 lies inside 20..27, so its colour would appear if the Cq values had been
                // drawn; its absence shows the last selection won.
                using (var brush = (SolidBrush)colorResolvers.GetCqColor(23, 20, 27))
                {
                    Assert.DoesNotContain(Color.FromArgb(brush.Color.ToArgb()), colours);
                }
            }
        }

        [Fact]
        public void CqCellsTakeTheColourTheLegendShowsForTheirValue()
        {
            var wells = new BindingList<Well>();
            for (int row = 0; row < 8; row++)
            {
                for (int column = 0; column < 12; column++)
                {
                    // Cq rises by 3 per row, from 14 in row A to 35 in row H.
                    wells.Add(new Well { RowIndex = row, ColumnIndex = column, Cq = 14 + row * 3 });
                }
            }

            using (var heatMap = new HeatMap<Well>(HeatMapType.Cq, new ColorResolvers(), null) { Size = new Size(600, 400) })
            using (var picture = new Bitmap(600, 400))
            {
                heatMap.PlateSize = new Size(12, 8);
                heatMap.SetPlateDataSource(wells);
                heatMap.DyeValueSelector.SelectedDye = "FAM";
                heatMap.DyeValueSelector.SelectedHeatMapType = HeatMapType.Cq;
                heatMap.DrawToBitmap(picture, new Rectangle(0, 0, 600, 400));

                // the legend's scale beside its lowest label, and a well of the lowest Cq (row A)
                ColorScale scale = Ui.Controls<ColorScale>(heatMap).Single();
                Point scaleAt = OffsetIn(heatMap, scale);
                // The pixel is taken at the scale's horizontal centre, 2 pixels above its bottom
                // edge, beside its lowest label.
                Color lowestLabel = picture.GetPixel(scaleAt.X + scale.Width / 2, scaleAt.Y + scale.Height - 2);
                GridControl grid = Ui.Controls<GridControl>(heatMap).Single();
                Point cell = PlateTests.Cell(grid, 0, 0);
                Point gridAt = OffsetIn(heatMap, grid);
                Color lowestCq = picture.GetPixel(gridAt.X + cell.X + 4, gridAt.Y + cell.Y + 4);

                // The summed channel difference only has to stay under 40, not reach zero.
                Assert.True(Math.Abs(lowestCq.R - lowestLabel.R) + Math.Abs(lowestCq.G - lowestLabel.G) + Math.Abs(lowestCq.B - lowestLabel.B) < 40, lowestCq + " against the legend's " + lowestLabel);
            }
        }

        [Fact]
        public void LegendTextSplitAtItsSpaceKeepsEveryOtherCharacter()
        {
            // "Wildtype AB group" is broken at its last space into "Wildtype AB" and "group", with
            // no character dropped, and the tool tip carries the same text.
            using (var legend = new HeatMapLegendFixedValues())
            {
                legend.AddLegendItem(Color.Red, "Wildtype AB group");

                DevExpress.XtraEditors.LabelControl label = Ui.Controls<DevExpress.XtraEditors.LabelControl>(legend).Single();
                Assert.Equal("Wildtype AB" + Environment.NewLine + "group", label.Text);
                Assert.Equal(label.Text, label.ToolTip);
            }
        }

        private static Point OffsetIn(Control ancestor, Control control)
        {
            // Sums the locations from control up through its parents, so control must lie under
            // ancestor, or the walk reaches a null parent. A control at (10,20) in a panel at
            // (400,0) gives (410,20).
            return control == ancestor ? Point.Empty : Point.Add(OffsetIn(ancestor, control.Parent), new Size(control.Location));
        }
    }
}
