/*
 * Tests the HRM analysis end to end inside the running program. Each test runs its body in
 * HrmHarness.Run and opens the HrmExperiment plate, saved under a name in this instance's
 * temporary folder. It adds an analysis by answering the gene picker and waits until the data
 * model is initialized. It then drives dialogs, charts and grids through the Ui helper and checks
 * the data model, exports, report and reopened file. Static helpers turn a well into its column
 * and expected Tm, read peaks and values off point curves, and find charts and message boxes. The
 * folder is the only shared state: the constructor creates it and Dispose deletes it, with its
 * contents.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Telvimex.LC120.Analysis.Hrm.Controls;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Dialogs;
using Telvimex.LC120.Analysis.BatchExporter.Interface;
using Telvimex.LC120.Analysis.Hrm.Interop;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.Interface.Services;
using Telvimex.LC120.Analysis.ModuleTests;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;
using Xunit;

namespace Telvimex.LC120.Analysis.Hrm.Tests
{
    /// <summary>
    /// The HRM analysis in the program, on the experiment of <see cref="HrmExperiment"/>: two
    /// genotypes melting at 80.0 °C (odd columns) and 81.5 °C (even columns), no-template controls
    /// in columns 11 and 12.
    /// </summary>
    public class HrmAnalysisTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test writes its experiment, exported
        /// text and report into its own folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-hrm-" + Guid.NewGuid().ToString("N"));

        public HrmAnalysisTests()
        {
            // Created before any test body runs, because the saved experiment, exports and report
            // are all written here.
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // Recursive, so the report_files folder with its pictures goes too.
            Directory.Delete(this.folder, true);
        }

        /// <summary>
        /// Reads the digits after a one-letter row as the column: "B12" gives 12, "A1" gives 1.
        /// </summary>
        private static int Column(HrmDataSource dataSource)
        {
            return int.Parse(dataSource.Position.Substring(1));
        }

        private static double Tm(HrmDataSource dataSource)
        {
            // Odd columns melt at Genotype1Tm and even ones at Genotype2Tm: "C3" gives column 3,
            // so genotype 1. Columns 11 and 12 get a Tm as well, so callers filter the no-template
            // controls out themselves.
            return Column(dataSource) % 2 == 1 ? HrmExperiment.Genotype1Tm : HrmExperiment.Genotype2Tm;
        }

        private static double Peak(IEnumerable<DoublePoint> curve)
        {
            // The X of the highest point, i.e. the temperature of the melting peak when given a
            // first-derivative curve. OrderByDescending is stable, so of equal maxima the earliest
            // point wins. An empty curve makes First throw.
            return curve.OrderByDescending(p => p.Y).First().X;
        }

        private static double Y(IEnumerable<DoublePoint> curve, double x)
        {
            // The Y of the point whose X lies nearest to x, since a region boundary need not fall
            // on a reading. On a tie the earlier point wins.
            return curve.OrderBy(p => Math.Abs(p.X - x)).First().Y;
        }

        private static double LargestDifference(HrmDataSource dataSource)
        {
            // Largest absolute deviation of the well's difference curve from the reference. The
            // callers expect at most 0.02 for reference wells and 0.2 to 1 for the other genotype.
            return dataSource.DifferenceMeltingPoints.Max(p => Math.Abs(p.Y));
        }

        /// <summary>Picks the manual temperature shift in the view's shift type box.</summary>
        private static void ManualShift(NormalizedMeltingFluorescence view)
        {
            // Picked by the text the editor shows for ManualShift, so the change runs through the
            // editor's own handling rather than being set on the settings.
            LookUpEdit edit = Ui.Field<LookUpEdit>(view, "shiftTypeLookUpEdit");
            Ui.Pick(edit, edit.Properties.GetDisplayText(TemperatureShiftType.ManualShift));
        }

        /// <summary>
        /// Drags the view's threshold line from one value of its chart to another with the mouse, as
        /// the user does (a vertical line marks a temperature, a horizontal one a signal level).
        /// </summary>
        private static void Drag(Control view, bool vertical, double from, double to)
        {
            ChartFX.WinForms.Chart chart = Chart(view);
            // A vertical line is grabbed at its X, halfway up the Y axis, and a horizontal one at
            // its Y, halfway along the X axis. With a Y axis from 0 to 1, a vertical line at 80 °C
            // is grabbed at (80, 0.5).
            Func<double, Point> pixel = v => vertical
                ? new Point(chart.AxisX.ValueToPixel(v), chart.AxisY.ValueToPixel((chart.AxisY.Min + chart.AxisY.Max) / 2))
                : new Point(chart.AxisX.ValueToPixel((chart.AxisX.Min + chart.AxisX.Max) / 2), chart.AxisY.ValueToPixel(v));
            // Pressed at the line's current value and released at the target, both turned into
            // pixels by the chart's own axes.
            Ui.Drag(chart, pixel(from), pixel(to));
        }

        /// <summary>The chart the view draws its curves in.</summary>
        private static ChartFX.WinForms.Chart Chart(Control view)
        {
            // Two private fields deep: the view's chartControl, then the ChartFX chart inside its
            // Chart.
            return Ui.Field<ChartFX.WinForms.Chart>(Ui.Field<BasicAnalysisChartControl<HrmDataSource, ThresholdChart>>(view, "chartControl").Chart, "chart");
        }

        /// <summary>The shown message box of the group name dialog (the same caption as the dialog).</summary>
        private static Form ErrorBox()
        {
            // The message box and the name dialog share the caption "Group Name", so the dialog is
            // left out by its type. LastOrDefault takes the most recently opened visible match and
            // gives null when none is shown.
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Text == "Group Name" && !(f is GroupNameSelectorForm));
        }

        private string OpenExperiment(HrmHarness app, string name)
        {
            // A fresh copy of the experiment from the default model factory, opened under the
            // given file name; returns the experiment id.
            return app.Open(HrmExperiment.Create(app.RootWorkItem.Services.Get<IDefaultModelFactoryService>()), Path.Combine(this.folder, name));
        }

        /// <summary>Adds an HRM analysis on the gene (the gene picker answered), returns it once calculated.</summary>
        private static HrmView AddAnalysis(HrmHarness app, string experimentId, string name)
        {
            // The picker is answered with HrmExperiment.Gene before OK, so the analysis is made
            // for that gene.
            app.AddAnalysis(experimentId, name, new Ui().On<GenePickerForm>(picker =>
            {
                Ui.Field<RadioGroup>(picker, "genesRadioGroup").EditValue = HrmExperiment.Gene;
                Ui.Field<SimpleButton>(picker, "btnOk").PerformClick();
            }));
            // A newly added analysis is the last tab.
            HrmView analysis = app.HrmViews(experimentId).Last();
            // Reads of the model before it is set and initialized would see an unfinished
            // calculation.
            Ui.WaitUntil(() => analysis.Presenter.DataModel != null && analysis.Presenter.DataModel.IsInitialized);
            return analysis;
        }

        [Fact]
        public void AnalysisIsCreatedForTheGenePicked()
        {
            HrmHarness.Run(app =>
            {
                string id = this.OpenExperiment(app, "hrm.lc96p");
                // Cancelling the gene picker must leave no HRM analysis behind.
                app.AddAnalysis(id, "Cancelled", new Ui().On<GenePickerForm>(picker => Ui.Field<SimpleButton>(picker, "cancelButton").PerformClick()));
                Assert.Empty(app.HrmViews(id));

                HrmView analysis = AddAnalysis(app, id, "HRM");
                HrmDataModel model = analysis.Presenter.DataModel;
                Assert.Equal(96, model.DataSource.Count);
                Assert.Equal(HrmExperiment.Gene, model.GeneName);
                // The experiment's single melting step; Single throws if the demo had more than
                // one.
                int meltingStep = app.Experiment(id).GetDomainModel().DimProject.Single().DimExperiment.Single().GetMeltingSteps().Single().Number.Value;
                Assert.Equal(meltingStep, model.MeltingStepNumber);
                // The four views the analysis shows on its own, in this order.
                Assert.Equal(
                    new[] { typeof(MeltingFluorescence), typeof(NormalizedMeltingFluorescence), typeof(ShiftedDerivatives), typeof(ResultTable) },
                    HrmHarness.ShownViews(analysis).Select(v => v.GetType()));
            });
        }

        [Fact]
        public void MeltingPeaksAreDrawnOverTheTemperature()
        {
            // As the report draws them (the view is offered only with the calibrator).
            using (var peaks = new MeltingPeaks())
            {
                // Built on its own, outside the application, and disposed by the using block; only
                // the X axis title is checked.
                Assert.Equal("Temperature (°C)", Ui.Field<BasicAnalysisChartControl<HrmDataSource, Telvimex.LC120.ControlKit.LcChart>>(peaks, "chartControl").Chart.AxisX.Title.Text);
            }
        }

        [Fact]
        public void AnalysisIsRefusedForAPlateBeyondTheLibrarysLimits()
        {
            HrmHarness.Run(app =>
            {
                // One column more than the library's parameter list allows (NumberOfColumnsMax).
                DomainModelContainer experiment = HrmExperiment.Create(app.RootWorkItem.Services.Get<IDefaultModelFactoryService>());
                // The library's own column limit, read from the calculator service, so the test
                // follows whatever the library allows.
                int columns = (int)app.RootWorkItem.Services.Get<Services.IHrmCalculator>().CalculationParameters[CalculationParameterEnum.NumberOfColumnsMax];
                // Set before opening, with 16 rows, so the opened plate is one column over the
                // limit.
                experiment.Experiment.DimRun.First().PlateColumnsCount = columns + 1;
                experiment.Experiment.DimRun.First().PlateRowsCount = 16;
                string id = app.Open(experiment, Path.Combine(this.folder, "large.lc96p"));
                // Starts true, so the test also fails if the choice dialog never shows and the
                // handler never runs.
                bool offered = true;
                new Ui().On<ChooseAnalysis>(dialog =>
                {
                    // The HRM choice is found by its caption and only its Enabled state is kept;
                    // Cancel then closes the dialog without adding anything.
                    offered = Ui.Controls<RadioButton>(dialog).Single(r => r.Text == "HRM").Enabled;
                    Ui.Field<SimpleButton>(dialog, "btnCancel").PerformClick();
                }).Run(() => app.AnalysisView(id).Presenter.WorkItem.Commands["OpenNewAnalysisCommand"].Execute());
                Assert.False(offered);
            });
        }

        [Fact]
        public void CurvesAreNormalizedShiftedAndComparedWithTheReferenceSamples()
        {
            HrmHarness.Run(app =>
            {
                string id = this.OpenExperiment(app, "hrm.lc96p");
                HrmView analysis = AddAnalysis(app, id, "HRM");
                HrmDataModel model = analysis.Presenter.DataModel;
                HrmSettings settings = model.Settings;
                // Columns 1 to 10 only: the no-template controls in 11 and 12 have no melting to
                // normalize.
                HrmDataSource[] samples = model.DataSource.Where(d => Column(d) <= 10).ToArray();

                // Normalized between the pre- and post-melt regions: 1 before, 0 after the melting.
                Assert.All(samples, d => Assert.InRange(Y(d.NormalizedMeltingSeriesPoints, settings.PreMeltingRegionStart), 0.97, 1.03));
                // After the melting the normalized signal lies within 0.03 of 0.
                Assert.All(samples, d => Assert.InRange(Y(d.NormalizedMeltingSeriesPoints, settings.PostMeltingRegionEnd), -0.03, 0.03));
                // Not shifted (the default): the melting peaks stand at each genotype's Tm.
                Assert.Equal(TemperatureShiftType.NoShift, settings.TemperatureShiftType);
                // A quarter degree either side of the genotype's Tm, e.g. 79.75 to 80.25 for
                // genotype 1.
                Assert.All(samples, d => Assert.InRange(Peak(d.ShiftedMeltingFirstDerivativePoints), Tm(d) - 0.25, Tm(d) + 0.25));

                // The difference plot's references are the largest group at first (a tie: the first genotype).
                Assert.Equal(samples.Where(d => Tm(d) == HrmExperiment.Genotype1Tm).Select(d => d.Position).OrderBy(p => p), settings.ReferenceSamplePositions.OrderBy(p => p));
                // Reference wells differ by at most 0.02 from the reference; wells of the other
                // genotype by 0.2 to 1.
                Assert.All(samples, d => Assert.InRange(LargestDifference(d), Tm(d) == HrmExperiment.Genotype1Tm ? 0 : 0.2, Tm(d) == HrmExperiment.Genotype1Tm ? 0.02 : 1));

                // The user takes the second genotype's group as references instead.
                DifferencePlot plot = HrmHarness.ShowView<DifferencePlot>(analysis, "DifferencePlot");
                // The selector dialog opened by the plot's button is answered by this handler:
                // Group1 unchecked, Group2 checked, OK.
                new Ui().On<ReferenceSamplesSelectorForm>(dialog =>
                {
                    GroupCheckBox[] groups = Ui.Controls<GroupCheckBox>(dialog).ToArray();
                    groups.Single(g => g.GroupName == "Group1").Checked = false;
                    groups.Single(g => g.GroupName == "Group2").Checked = true;
                    Ui.Field<SimpleButton>(dialog, "btnOk").PerformClick();
                }).Run(() => Ui.Field<SimpleButton>(plot, "referenceSamplesButton").PerformClick());
                // The references are now exactly the even-column wells.
                Assert.Equal(samples.Where(d => Tm(d) == HrmExperiment.Genotype2Tm).Select(d => d.Position).OrderBy(p => p), settings.ReferenceSamplePositions.OrderBy(p => p));
                // The bounds swap with the roles: genotype 2 now lies near zero and genotype 1
                // stands out.
                Assert.All(samples, d => Assert.InRange(LargestDifference(d), Tm(d) == HrmExperiment.Genotype2Tm ? 0 : 0.2, Tm(d) == HrmExperiment.Genotype2Tm ? 0.02 : 1));

                // A manual temperature shift moves every curve to cross the shift level (5 %) at one temperature.
                NormalizedMeltingFluorescence normalized = HrmHarness.ShowView<NormalizedMeltingFluorescence>(analysis, "NormalizedMeltingCurves");
                ManualShift(normalized);
                Assert.Equal(TemperatureShiftType.ManualShift, settings.TemperatureShiftType);
                // For each well, the first temperature at which its shifted curve drops below the
                // shift level. After a manual shift these lie within half a degree of each other.
                double[] crossings = samples.Select(d => d.ShiftedMeltingPoints.First(p => p.Y < settings.ManualShift).X).ToArray();
                // Written to the test output to show the spread of crossings and the first four
                // shifts.
                Console.WriteLine("crossings {0}..{1} shifts {2}", crossings.Min(), crossings.Max(), string.Join(",", samples.Take(4).Select(d => d.DeltaTemperature)));
                Assert.InRange(crossings.Max() - crossings.Min(), 0, 0.5);
                // Each peak moves by its well's shift: Tm 80.0 and DeltaTemperature -0.3 expect
                // the peak between 79.45 and 79.95.
                Assert.All(samples, d => Assert.InRange(Peak(d.ShiftedMeltingFirstDerivativePoints), Tm(d) + d.DeltaTemperature - 0.25, Tm(d) + d.DeltaTemperature + 0.25));
            });
        }

        [Fact]
        public void GroupsSeparateTheGenotypesLeaveTheNegativesOutAndAreAssignedAndRenamedByHand()
        {
            HrmHarness.Run(app =>
            {
                string id = this.OpenExperiment(app, "hrm.lc96p");
                HrmView analysis = AddAnalysis(app, id, "HRM");
                HrmDataModel model = analysis.Presenter.DataModel;
                Func<string, HrmDataSource> at = position => model.DataSource.Single(d => d.Position == position);

                // One group per genotype; the no-template controls are negative: out of the groups.
                HrmDataSource[] negatives = model.DataSource.Where(d => Column(d) > 10).ToArray();
                // Every other well is a sample of one of the two genotypes.
                HrmDataSource[] samples = model.DataSource.Except(negatives).ToArray();
                // The no-template controls are marked invalid and kept in the Unknown group type.
                Assert.All(negatives, d => Assert.True(d.IsInvalid));
                Assert.All(negatives, d => Assert.Equal(GroupingEnum.Unknown, d.Group.GroupType));
                Assert.All(samples, d => Assert.False(d.IsInvalid));
                Assert.Equal(2, samples.Select(d => d.Group).Distinct().Count());
                // 2 - column % 2 names the group's model well: column 3 gives 2 - 1, so "A1";
                // column 4 gives 2 - 0, so "A2".
                Assert.All(samples, d => Assert.Same(at("A" + (2 - Column(d) % 2)).Group, d.Group));
                // Listed in order, with Unknown last for the negatives.
                Assert.Equal(new[] { "Group1", "Group2", "Unknown" }, model.GroupsUsed.Select(g => g.GroupName));

                // Two wells of the first genotype picked (on the plate) and put into the second's group.
                HrmWorkItemController controller = ((Telvimex.LC120.Infrastructure.Interface.ControlledWorkItem<HrmWorkItemController>)analysis.Presenter.WorkItem).Controller;
                // Selection changed through the controller, as a pick on the plate does, with the
                // graph ids of A1 and B1.
                controller.ChangeSelection(this, new[] { at("A1").GraphId, at("B1").GraphId });
                NormalizedMeltingFluorescence normalized = HrmHarness.ShownViews(analysis).OfType<NormalizedMeltingFluorescence>().Single();
                // AssignGroup opens the assignment dialog for the selected wells; the handler
                // chooses Group2 and confirms.
                new Ui().On<GroupAssignmentForm>(dialog =>
                {
                    LookUpEdit groups = Ui.Field<LookUpEdit>(dialog, "groupLookUpEdit");
                    groups.EditValue = model.GroupsAvailable.Single(g => g.GroupName == "Group2");
                    Ui.Field<SimpleButton>(dialog, "btnOk").PerformClick();
                }).Run(() => normalized.Presenter.AssignGroup());
                Assert.Equal("Group2", at("A1").GroupName);
                Assert.Equal("Group2", at("B1").GroupName);
                // C1 was not selected, so it stays in Group1.
                Assert.Equal("Group1", at("C1").GroupName);
                // A well takes its group's colour along with its name.
                Assert.Equal(HrmDataModel.GetGroupColor(GroupingEnum.Group2), at("A1").Color);

                // The first genotype's group renamed in the settings.
                new Ui().On<SettingsForm>(dialog =>
                {
                    Ui.Field<DevExpress.XtraTab.XtraTabControl>(dialog, "tabControl").SelectedTabPageIndex = 2;
                    DevExpress.XtraGrid.Views.Grid.GridView groups = Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(dialog, "gridViewGroups");
                    // The Group1 row, found by the name of its SettingsGroup; Single throws if
                    // there is none or more than one.
                    groups.FocusedRowHandle = Enumerable.Range(0, groups.RowCount).Single(r => ((SettingsGroup)groups.GetRow(r)).Name == "Group1");
                    // Selection cleared first so the rename acts on the Group1 row alone.
                    groups.ClearSelection();
                    groups.SelectRow(groups.FocusedRowHandle);
                    // Clicked once this step is over: the name dialog it opens is the next step's.
                    dialog.BeginInvoke((Action)(() => Ui.Field<SimpleButton>(dialog, "renameGroupButton").PerformClick()));
                }).On<GroupNameSelectorForm>(dialog =>
                {
                    // The new name, confirmed by OK; the settings dialog is then confirmed once
                    // the name dialog has closed.
                    Ui.Field<TextEdit>(dialog, "groupNameTextEdit").EditValue = "Wild type";
                    Ui.Field<SimpleButton>(dialog, "btnOk").PerformClick();
                }).When(() => Ui.Find<GroupNameSelectorForm>() == null, () => Ui.Field<SimpleButton>(Ui.Find<SettingsForm>(), "btnOk").PerformClick())
                .Run(() => analysis.Presenter.WorkItem.Commands["OpenAnalysisSettings"].Execute());
                // C1 still in the first genotype's group, which now carries the new name; A1,
                // moved earlier, keeps Group2.
                Assert.Equal("Wild type", at("C1").GroupName);
                Assert.Equal("Group2", at("A1").GroupName);
                Assert.Equal(new[] { "Wild type", "Group2", "Unknown" }, model.GroupsUsed.Select(g => g.GroupName));
            });
        }

        [Fact]
        public void GroupIsNotRenamedToTheNameOfAnotherGroup()
        {
            HrmHarness.Run(app =>
            {
                string id = this.OpenExperiment(app, "hrm.lc96p");
                HrmView analysis = AddAnalysis(app, id, "HRM");
                // Stays null unless the name dialog is still open after the message box has been
                // answered.
                string error = null;
                new Ui().On<SettingsForm>(dialog =>
                {
                    Ui.Field<DevExpress.XtraTab.XtraTabControl>(dialog, "tabControl").SelectedTabPageIndex = 2;
                    DevExpress.XtraGrid.Views.Grid.GridView groups = Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(dialog, "gridViewGroups");
                    groups.FocusedRowHandle = Enumerable.Range(0, groups.RowCount).Single(r => ((SettingsGroup)groups.GetRow(r)).Name == "Group1");
                    groups.ClearSelection();
                    groups.SelectRow(groups.FocusedRowHandle);
                    // Clicked after this handler returns, so the name dialog it opens is handled
                    // by the next step.
                    dialog.BeginInvoke((Action)(() => Ui.Field<SimpleButton>(dialog, "renameGroupButton").PerformClick()));
                }).On<GroupNameSelectorForm>(dialog =>
                {
                    // The name of the other existing group, which the dialog has to refuse.
                    Ui.Field<TextEdit>(dialog, "groupNameTextEdit").EditValue = "Group2";
                    // Posted as well, so the refusal's message box opens after this handler
                    // returns and can be answered by the next step.
                    dialog.BeginInvoke((Action)(() => Ui.Field<SimpleButton>(dialog, "btnOk").PerformClick()));
                }).When(() => ErrorBox() != null, () => Ui.Controls<Button>(ErrorBox()).Single(b => b.Text.Replace("&", "") == "OK").PerformClick())
                .When(() => ErrorBox() == null, () =>
                {
                    // With the message box gone the name dialog is still open: its field's error
                    // text is kept and the dialog cancelled.
                    GroupNameSelectorForm dialog = Ui.Find<GroupNameSelectorForm>();
                    error = Ui.Field<TextEdit>(dialog, "groupNameTextEdit").ErrorText;
                    Ui.Field<SimpleButton>(dialog, "btnCancel").PerformClick();
                })
                .When(() => Ui.Find<GroupNameSelectorForm>() == null, () => Ui.Field<SimpleButton>(Ui.Find<SettingsForm>(), "btnOk").PerformClick())
                .Run(() => analysis.Presenter.WorkItem.Commands["OpenAnalysisSettings"].Execute());
                // The refusal is shown on the name field itself.
                Assert.Equal("The group name is already used or reserved.", error);
                // Both groups keep their names.
                Assert.Equal(new[] { "Group1", "Group2", "Unknown" }, analysis.Presenter.DataModel.GroupsUsed.Select(g => g.GroupName));
            });
        }

        [Fact]
        public void ResultsAreShownExportedReportedAndSavedWithTheExperiment()
        {
            HrmHarness.Run(app =>
            {
                // Melted in steps of 0.5 °C, as a run with few acquisitions per degree.
                string id = app.Open(HrmExperiment.Create(app.RootWorkItem.Services.Get<IDefaultModelFactoryService>(), step: 0.5), Path.Combine(this.folder, "saved.lc96p"));
                // This experiment melts in steps of 0.5 °C, so the regions hold few readings.
                HrmView analysis = AddAnalysis(app, id, "HRM");
                HrmDataModel model = analysis.Presenter.DataModel;
                // Snapshot of each well's group, compared after export, the drags and the
                // reopening.
                Dictionary<string, string> groups = model.DataSource.ToDictionary(d => d.Position, d => d.GroupName);

                // Heat map: the wells in the colours of their groups.
                var colors = new HashSet<int>();
                // Every second pixel in both directions, a quarter of the bitmap, is enough to
                // find the group colours.
                using (Bitmap map = HrmHarness.ShowView<HeatMap>(analysis, "HeatMap").CreateHeatMapBitmap())
                {
                    for (int x = 0; x < map.Width; x += 2)
                    {
                        for (int y = 0; y < map.Height; y += 2)
                        {
                            colors.Add(map.GetPixel(x, y).ToArgb());
                        }
                    }
                }
                Assert.Contains(HrmDataModel.GetGroupColor(GroupingEnum.Group1).ToArgb(), colors);
                Assert.Contains(HrmDataModel.GetGroupColor(GroupingEnum.Group2).ToArgb(), colors);

                // Result table: its context menu's Export, into the file the save dialog is given.
                string exported = Path.Combine(this.folder, "results.txt");
                ResultTable table = HrmHarness.ShownViews(analysis).OfType<ResultTable>().Single();
                object grid = Ui.Field<object>(table, "resultGridControl");
                // The menu is built by a non-public method, called here through reflection so its
                // bar items exist before one is clicked.
                typeof(Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridControl).GetMethod("CreatePopupMenu", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(grid, null);
                var export = Ui.Field<DevExpress.XtraBars.BarManager>(grid, "barManager").Items.Cast<DevExpress.XtraBars.BarItem>().Single(i => i.Name == "exportButtonItem");
                // The save dialog the export opens is answered with the file path.
                new Ui().When(app.SaveDialogShown, () => app.SaveAs(exported)).Run(() => export.PerformClick());
                // Tab-separated text: one header line and one line per well, 96 in all.
                string[][] lines = File.ReadAllLines(exported).Select(l => l.Split('\t')).ToArray();
                Assert.Equal(1 + 96, lines.Length);
                // The group column found by its header, so the test does not depend on the column
                // order.
                int group = Array.IndexOf(lines[0], "Group");
                // Contains on the split line matches a whole cell equal to "A2", an even column,
                // hence Group2.
                Assert.Equal("Group2", lines.Single(l => l.Contains("A2"))[group]);

                // Batch export of the saved analysis data.
                IAnalysisModule module = app.RootWorkItem.WorkItems.Get("0B5D4600-F075-42C3-9E50-AE3DA3196744")
                    .Services.Get<IAnalysisModuleRegistration>().GetRegisteredAnalysisModules().Single(m => m.Id == "HRM");
                // The saved analysis is the only instance of the module in this experiment.
                IAnalysisInstance instance = module.GetAnalysisInstances(id).Single();
                IBatchExportable exportable = (IBatchExportable)module;
                IBatchResultType type = exportable.GetSupportedBatchResultTypes().Single();
                var data = new DataTable();
                exportable.UpdateResultTableDefinition(type, data);
                var errors = new List<string>();
                // Exported from the serialized analysis data, as a batch run does; one row per
                // well.
                Assert.Equal(96, exportable.Export(app.Experiment(id).GetDomainModelContainer(), "HRM", instance.GetSerializedData(), type, data, app.RootWorkItem.Services.Get<IGlobalConfigurationService>(), errors));
                Assert.Empty(errors);
                // Each exported row's group equals the group the analysis shows for that position.
                Assert.All(data.Rows.Cast<DataRow>(), r => Assert.Equal(groups[(string)r["PositionColumn"]], r["GroupColumn"]));

                // Report page: the results, the groups and the pictures of the views.
                INavigationItem page = ((IReportProvider)instance).ReportAsHtml(this.folder, "report.html");
                string html = File.ReadAllText(Path.Combine(this.folder, "report.html"));
                Assert.Contains(HrmExperiment.Gene, html);
                Assert.Contains("Group2", html);
                Assert.True(Directory.GetFiles(Path.Combine(this.folder, "report_files"), "*.png").Length >= 5);
                Assert.Equal(new Uri(Path.Combine(this.folder, "report.html")), page.Uri);

                // The post-melt region's start dragged as far as the program lets it (three readings
                // left in the region), the manual shift line (drawn on the curves at 5 %) up to the
                // library's maximum: both calculate without the failure message.
                HrmSettings settings = model.Settings;
                // Runs a move and fails if the calculation error form shows during it. The handler
                // fires when that form appears or once the move has finished (done), and asserts
                // no error form was seen.
                Action<Action> calculated = move =>
                {
                    bool done = false;
                    Func<Form> failure = () => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Text == "HRM Calculation Error");
                    new Ui().When(() => failure() != null || done, () => Assert.True(failure() == null, "The HRM calculation failed.")).Run(() =>
                    {
                        move();
                        done = true;
                    });
                };
                // The line at the active region's end is dragged onto the post-melt end; the
                // program stops it short, leaving three readings in the region.
                calculated(() => Drag(HrmHarness.ShowView<MeltingFluorescence>(analysis, "MeltingCurves"), true, settings.ActiveMeltingRegionEnd, settings.PostMeltingRegionEnd));
                NormalizedMeltingFluorescence normalized = HrmHarness.ShowView<NormalizedMeltingFluorescence>(analysis, "NormalizedMeltingCurves");
                // The negatives (left out of the groups) are not drawn on the normalized curves, whose axis spans 0..1.
                ChartFX.WinForms.Chart curves = Chart(normalized);
                // Graph ids of the no-template controls, columns 11 and 12.
                HashSet<Guid> negatives = new HashSet<Guid>(model.DataSource.Where(d => Column(d) > 10).Select(d => d.GraphId));
                // No visible series may carry the id of a negative well in its tag.
                Assert.Empty(Enumerable.Range(0, curves.Series.Count).Where(i => curves.Series[i].Visible).Select(i => (Telvimex.LC120.ControlKit.ISerieData)curves.Series[i].Tag)
                    .Where(d => negatives.Contains(d.Id)).Select(d => d.Description));
                // The Y axis spans at least 0 to 1, with at most one unit of margin at each end.
                Assert.InRange(curves.AxisY.Min, -1, 0);
                Assert.InRange(curves.AxisY.Max, 1, 2);
                calculated(() => ManualShift(normalized));
                // The shift level is 5 % of each valid well's span: a span of 0.98 gives a level
                // of about 0.049.
                Assert.All(model.DataSource.Where(d => !d.IsInvalid), d => Assert.InRange(
                    settings.ManualShift / (Y(d.NormalizedMeltingSeriesPoints, settings.PreMeltingRegionStart) - Y(d.NormalizedMeltingSeriesPoints, settings.PostMeltingRegionEnd)), 0.045, 0.055));
                // Dragged far above any allowed value; the program holds the level at the
                // library's maximum.
                calculated(() => Drag(normalized, false, settings.ManualShift, 1000));
                // The readings strictly between the active region's end and the post-melt end:
                // exactly three.
                Assert.Equal(3, model.DataSource.First().SmoothMeltingSeriesPoints.Count(p => p.X > settings.ActiveMeltingRegionEnd && p.X < settings.PostMeltingRegionEnd));
                // Percent, against the library's maximum as a fraction, to six decimals.
                Assert.Equal(100 * app.RootWorkItem.Services.Get<Services.IHrmCalculator>().CalculationParameters[CalculationParameterEnum.HrmManualShiftMaximum], settings.ManualShiftPercentage, 6);
                // None of these changes moved a well to another group.
                Assert.Equal(groups, model.DataSource.ToDictionary(d => d.Position, d => d.GroupName));

                // Saved with the experiment and restored from it.
                double[] kept = { settings.ActiveMeltingRegionEnd, settings.ManualShiftPercentage };
                app.Presenter.Save();
                app.Presenter.CloseExperiment(false);
                // The melting regions (the library's, one moved to the program's limit) are valid for
                // the data: reopened without the question whether to correct them.
                HrmView restored = null;
                // The question whether to correct the normalization parameters, found by its
                // caption.
                Func<Form> question = () => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Text == "Normalization Parameters");
                // The handler fires when the question shows or the view is restored, and fails if
                // the question was shown.
                new Ui().When(() => question() != null || restored != null, () => Assert.Null(question())).Run(() =>
                {
                    id = app.Open(Path.Combine(this.folder, "saved.lc96p"));
                    // Single: the saved analysis comes back as the only HRM view.
                    HrmView view = app.HrmViews(id).Single();
                    Ui.WaitUntil(() => view.Presenter.DataModel != null && view.Presenter.DataModel.IsInitialized);
                    restored = view;
                });
                // The manual shift type, the moved region end, the shift percentage and the groups
                // all come back from the saved file.
                Assert.Equal(TemperatureShiftType.ManualShift, restored.Presenter.DataModel.Settings.TemperatureShiftType);
                Assert.Equal(kept, new[] { restored.Presenter.DataModel.Settings.ActiveMeltingRegionEnd, restored.Presenter.DataModel.Settings.ManualShiftPercentage });
                Assert.Equal(groups, restored.Presenter.DataModel.DataSource.ToDictionary(d => d.Position, d => d.GroupName));
                // Only reopened: the shift type the view's binding shows is no user's change, so nothing is changed on commit.
                app.Experiment(id).WorkItem.FireEventInDescendants("topic://ExperimentCommit", this, new EventArgs<string>(id));
                // Committing right after reopening must leave the experiment unchanged.
                Assert.False(app.Experiment(id).IsDirty);
            });
        }
    }
}
