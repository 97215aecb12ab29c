/*
 * Tests of the LcChart control through TestChart, a private subclass that opens up its protected
 * export, zoom and inner tool bar, fed with Serie, a minimal ISerieData. Each test builds series
 * from points made by P and checks the exported file or the axes' ranges. Tests that depend on
 * layout (pixel conversions, the tool bar, the scaling dialog) host the chart docked in a shown
 * 700x500 form first. The scaling test answers the settings dialog from a timer that ticks while
 * the tool bar click is still running.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ChartFX.WinForms;
using DevExpress.XtraEditors;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.ControlKit.Charts;
using Telvimex.LC120.Core;
using Xunit;

namespace Telvimex.LC120.ControlKit.Tests
{
    public class LcChartTests
    {
        [Fact]
        public void ExportToTextWritesTheVisibleSeriesInBothOrientations()
        {
            using (var chart = new TestChart())
            {
                chart.AxisX.Title.Text = "Cycle";
                chart.AxisY.Title.Text = "Fluorescence";
                chart.AddSerie(new Serie("A1 FAM", "FAM", new[] { P(1, 10), P(2, 20), P(3, 30) }));
                chart.AddSerie(new Serie("B1 FAM", "FAM", new[] { P(2, 5), P(4, 7.5) }));
                chart.AddSerie(new Serie("C1 FAM", "FAM", new[] { P(1, 99) }) { Excluded = true });

                string file = Path.GetTempFileName();

                // The finally block deletes the temporary file even when an assertion fails.
                try
                {
                    chart.Export(file, true);
                    // The file is read back as UTF-16, so these lines also check the encoding the
                    // export writes.
                    Assert.Equal(
                        new[] { "Fluorescence\\Cycle\t1\t2\t3\t4", "A1 FAM\t10\t20\t30\t", "B1 FAM\t\t5\t\t7.5" },
                        File.ReadAllLines(file, Encoding.Unicode));

                    chart.Export(file, false);
                    Assert.Equal(
                        new[] { "Cycle\\Fluorescence\tA1 FAM\tB1 FAM", "1\t10\t", "2\t20\t5", "3\t30\t", "4\t\t7.5" },
                        File.ReadAllLines(file, Encoding.Unicode));
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void AxisScalingKeepsTheRangeTheUserSet()
        {
            using (var form = new Form { Size = new Size(700, 500) })
            using (var chart = new TestChart { Dock = DockStyle.Fill, EnableAxisScaling = true })
            {
                form.Controls.Add(chart);
                form.Show();
                chart.AddSerie(new Serie("A1 FAM", "FAM", new[] { P(1, 10), P(2, 80), P(3, 30) }));

                // The user opens the dialog from the toolbar, chooses manual scaling and types 20..500.
                var timer = new Timer { Interval = 50 };
                // The timer polls every 50 ms for the dialog and stops once it finds it, so the
                // dialog is answered exactly once.
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<AxisScalingSettingsForm>().FirstOrDefault();

                    if (dialog != null)
                    {
                        timer.Stop();
                        Find<RadioGroup>(dialog, "rdGrpScalingMode").EditValue = (int)ScalingMode.Manual;
                        SpinEdit max = Find<SpinEdit>(dialog, "spinEditMax"), min = Find<SpinEdit>(dialog, "spinEditMin");
                        // Setting the inner text box and then validating imitates typing and
                        // leaving the box, so the value goes through the editor's own parsing.
                        max.Controls.OfType<TextBox>().Single().Text = "500"; // typed, then the box left
                        max.DoValidate();
                        min.Controls.OfType<TextBox>().Single().Text = "20";
                        min.DoValidate();
                        Find<SimpleButton>(dialog, "btnOk").PerformClick();
                    }
                };
                timer.Start();
                chart.ToolBarButton("Y Axis Scaling").PerformClick();
                // Disposing here is safe: the click has returned, which means the dialog has been
                // closed.
                timer.Dispose();

                Assert.Equal(20, chart.AxisY.Min);
                Assert.Equal(500, chart.AxisY.Max);

                // A view adapts the scale after marking areas; a manual range stays as set.
                chart.MarkArea(new MarkArea(1, 2, 0, 200, 0), true);
                chart.AdaptChartScale();
                Assert.Equal(20, chart.AxisY.Min);
                Assert.Equal(500, chart.AxisY.Max);
            }
        }

        [Fact]
        public void RestoredMarkedAreaIsMovedNotAddedAgain()
        {
            using (var form = new Form { Size = new Size(700, 500) })
            using (var chart = new TestChart { Dock = DockStyle.Fill })
            {
                form.Controls.Add(chart);
                form.Show();
                chart.AddSerie(new Serie("A1 FAM", "FAM", new[] { P(1, 10), P(2, 80), P(3, 30) }));

                // A view restores its stored areas by clearing the chart's and marking them again.
                chart.MarkArea(new MarkArea(1, 2, 0, 50, 1), false);
                chart.ClearMarkedAreas();
                chart.MarkArea(new MarkArea(1, 2, 0, 50, 1), false);
                chart.MarkArea(new MarkArea(2, 3, 0, 60, 1), false);

                MarkArea area = Assert.Single(chart.MarkedAreas);
                Assert.Equal(new[] { 2.0, 3.0 }, new[] { area.XMin, area.XMax });
            }
        }

        [Fact]
        public void ZoomToALineKeepsTheHeightOfTheLine()
        {
            using (var form = new Form { Size = new Size(700, 500) })
            using (var chart = new TestChart { Dock = DockStyle.Fill })
            {
                form.Controls.Add(chart);
                form.Show();
                chart.AddSerie(new Serie("A1 FAM", "FAM", new[] { P(1, 10), P(2, 80), P(3, 30) }));
                // The values are read before zooming. Pixel 100 lies higher on screen than pixel
                // 300, so it gives the larger value, the expected maximum.
                double top = chart.AxisY.PixelToValue(100), bottom = chart.AxisY.PixelToValue(300);

                // The user drags the zoom box down a vertical line.
                chart.Zoom(Rectangle.FromLTRB(200, 100, 200, 300));

                double min, max;
                chart.AxisY.GetScrollView(out min, out max);
                Assert.Equal(new[] { bottom, top }, new[] { min, max });
            }
        }

        [Fact]
        public void ZoomToAClickPadsBothAxes()
        {
            using (var form = new Form { Size = new Size(700, 500) })
            using (var chart = new TestChart { Dock = DockStyle.Fill })
            {
                form.Controls.Add(chart);
                form.Show();
                chart.AddSerie(new Serie("A1 FAM", "FAM", new[] { P(1, 10), P(2, 80), P(3, 30) }));

                // The user just clicks in zoom mode: a zero-size box.
                chart.Zoom(Rectangle.FromLTRB(200, 200, 200, 200));

                double xMin, xMax, yMin, yMax;
                chart.AxisX.GetScrollView(out xMin, out xMax);
                chart.AxisY.GetScrollView(out yMin, out yMax);
                // Only a non-empty range on each axis is required, not particular bounds.
                Assert.True(xMax > xMin && yMax > yMin);
            }
        }

        private static DoublePoint P(double x, double y)
        {
            return new DoublePoint { X = x, Y = y };
        }

        /// <summary>
        /// The search goes through all descendants. Single throws unless exactly one control has
        /// the name.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        private sealed class TestChart : LcChart
        {
            public void Export(string file, bool seriesAsRows)
            {
                ExportToCsv(file, seriesAsRows ? CsvDataOrganization.Horizontal : CsvDataOrganization.Vertical);
            }

            public void Zoom(Rectangle box)
            {
                ZoomToWindow(box);
            }

            public ToolStripItem ToolBarButton(string text)
            {
                // chart here is the member of LcChart that holds the inner chart. The button is
                // found by its text, and there must be exactly one.
                return chart.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Text == text);
            }
        }

        /// <summary>A series as an analysis view hands it to the chart.</summary>
        private sealed class Serie : ISerieData
        {
            /// <summary>
            /// GetDataPoints and GetRawDataPoints both return this same array.
            /// </summary>
            private readonly DoublePoint[] points;

            public Serie(string description, string dye, DoublePoint[] points)
            {
                Description = description;
                DyeName = dye;
                this.points = points;
                Id = Guid.NewGuid();
                Color = Color.Blue;
                GalleryType = Gallery.Lines;
            }

            public Color Color { get; set; }

            public string Description { get; set; }

            public string DyeName { get; private set; }

            public bool Excluded { get; set; }

            public Gallery GalleryType { get; set; }

            public Guid Id { get; private set; }

            public MarkerShape MarkerShape { get; set; }

            public short MarkerSize { get; set; }

            public string Name { get; set; }

            public object Tag { get; set; }

            public string Tooltip { get; set; }

            public DoublePoint[] GetDataPoints() { return points; }

            public DoublePoint[] GetRawDataPoints() { return points; }
        }
    }
}
