/*
 * Drives the Tm Calling analysis through the running program on the demo quantification
 * experiment. Each test saves the demo to its own temporary folder and adds a "Melting" analysis.
 * It then waits for the analysis model to initialize and acts as a user would: marking areas on
 * the charts, editing the settings dialog, clicking menu items. Private controls are reached by
 * field name through Ui.Field. The tests check the model's Tm values, how the analysis is saved
 * and restored with the experiment, recalculation on reopening, the result table export, batch
 * export and the HTML report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DevExpress.XtraEditors;
using Telvimex.LC120.Analysis.BatchExporter.Interface;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.Interface.Services;
using Telvimex.LC120.Analysis.ModuleTests;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Analysis.TmCalling.Dialogs;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Shell.Demo;
using Telvimex.LC120.Reports.Interface;
using Xunit;

namespace Telvimex.LC120.Analysis.TmCalling.Tests
{
    /// <summary>
    /// The Tm Calling analysis in the program, on the demo experiment with melting data: gene A
    /// (FAM) melts at 84.5 °C, gene B (VIC) at 80 °C, melting points every 0.5 °C from 65 to 95 °C;
    /// the no-template controls have no product (a flat melting curve).
    /// </summary>
    public class TmCallingAnalysisTests : IDisposable
    {
        /// <summary>
        /// The folder name carries a new GUID in "N" format, so every test instance writes its
        /// experiments, exports and report into a separate directory.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-tm-" + Guid.NewGuid().ToString("N"));

        public TmCallingAnalysisTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // The delete is recursive because the folder holds saved experiments, the exported
            // text file and the report with its report_files subfolder.
            Directory.Delete(this.folder, true);
        }

        /// <summary>
        /// Takes the last Tm Calling view of the experiment, which is the tab just added, and waits
        /// until its presenter has a model that is initialized. The null check comes first so
        /// IsInitialized is never read on a missing model.
        /// </summary>
        private static TmCallingView Created(TmCallingHarness app, string experimentId)
        {
            TmCallingView analysis = app.TmCallingViews(experimentId).Last();
            Ui.WaitUntil(() => analysis.Presenter.DataModel != null && analysis.Presenter.DataModel.IsInitialized);
            return analysis;
        }

        private string OpenDemo(TmCallingHarness app, string name)
        {
            // Builds the demo quantification experiment from the default model factory and opens
            // it under the given file name in the test folder. The returned experiment id is what
            // every other harness call takes.
            return app.Open(DemoExperimentGenerator.CreateQuantification(app.RootWorkItem.Services.Get<IDefaultModelFactoryService>()), Path.Combine(this.folder, name));
        }

        /// <summary>The chart of a peaks view, where the user marks the areas.</summary>
        private static LcChart Chart(System.Windows.Forms.UserControl view)
        {
            // Reads the view's private "chartControl" field. The generic type given here must
            // match that field's declared type exactly.
            return Ui.Field<BasicAnalysisChartControl<TmCallingDataSource, LcChart>>(view, "chartControl").Chart;
        }

        private static bool HasProduct(TmCallingDataSource well)
        {
            // Wells with the sample name "NTC" are the no-template controls, whose melting curve
            // is flat.
            return well.SampleName != "NTC";
        }

        [Fact]
        public void AnalysisIsCreatedOnAnExperimentWithMeltingData()
        {
            TmCallingHarness.Run(app =>
            {
                string id = this.OpenDemo(app, "created.lc96p");
                app.AddAnalysis(id, "Melting");

                TmCallingView analysis = Created(app, id);
                TmCallingDataModel model = analysis.Presenter.DataModel;
                // The model has 192 rows, the same count as the exported result table's 1 + 192
                // lines and the batch export's row count.
                Assert.Equal(192, model.DataSource.Count);
                // Single() requires exactly one project, one experiment and one melting step. The
                // analysis must pick that step's number.
                Assert.Equal(app.Experiment(id).GetDomainModel().DimProject.Single().DimExperiment.Single().GetMeltingSteps().Single().Number, model.MeltingStepNumber);
                // 61 derivative points come from 65 to 95 °C in 0.5 °C steps: (95 − 65) / 0.5 + 1
                // = 61.
                Assert.All(model.DataSource, d => Assert.Equal(61, d.MeltingFirstDerivativesSeriesPointsData.Count()));
                // The default layout shows these four views in this order.
                Assert.Equal(
                    new[] { typeof(MeltingFluorescenceTimeView), typeof(MeltingPeaksView), typeof(PlateView), typeof(ResultTable) },
                    TmCallingHarness.ShownViews(analysis).Select(v => v.GetType()));
            });
        }

        /// <summary>The temperature of the highest point of a melting derivative curve.</summary>
        private static double PeakTemperature(IEnumerable<DoublePoint> curve)
        {
            // The point with the largest Y wins. OrderByDescending is stable, so on a tie the
            // earliest point of the curve gives the temperature. An empty curve throws.
            return curve.OrderByDescending(p => p.Y).First().X;
        }

        [Fact]
        public void PeakAreasGiveTheTmOfEachWellAndMovingAnAreaChangesIt()
        {
            TmCallingHarness.Run(app =>
            {
                string id = this.OpenDemo(app, "peaks.lc96p");
                app.AddAnalysis(id, "Melting");
                TmCallingView analysis = Created(app, id);
                TmCallingDataModel model = analysis.Presenter.DataModel;
                TmCallingDataSource[] fam = model.DataSource.Where(d => d.Dye == "FAM" && HasProduct(d)).ToArray();
                TmCallingDataSource[] vic = model.DataSource.Where(d => d.Dye == "VIC" && HasProduct(d)).ToArray();
                TmCallingDataSource[] ntc = model.DataSource.Where(d => !HasProduct(d)).ToArray();

                // The user marks two areas on the melting peaks (the one view shown): gene A's peak and gene B's.
                analysis.OnShow1SectionClick();
                // The string is the view's name in the analysis workspace. The same name-and-type
                // pairing is used for every ShowView call below.
                LcChart peaks = Chart(TmCallingHarness.ShowView<MeltingPeaksView>(analysis, "MeltingPeaksView"));
                // The arguments are the temperature range, the derivative range and the area
                // index, as the XMin, XMax, YMin and YMax checks after restoring show. Index 0
                // fills Tm1: here 82–87 °C around gene A's 84.5 °C peak, with derivative 200 to
                // 10000.
                peaks.MarkArea(new MarkArea(82, 87, 200, 10000, 0), true);
                peaks.MarkArea(new MarkArea(77.5, 82.5, 200, 10000, 1), true);
                Assert.Equal(new[] { 0, 1 }, model.PeakAreas.Select(a => a.Index));
                // Exact equality with the curve's highest point means the Tm is the grid
                // temperature of the maximum, with no interpolation. On the 0.5 °C grid that is
                // 84.5 for gene A, inside the 84–85 range below.
                Assert.All(fam, d => Assert.Equal(PeakTemperature(d.MeltingFirstDerivativesSeriesPointsData), d.Tm1));
                Assert.All(fam, d => Assert.InRange(d.Tm1.Value, 84, 85));
                Assert.All(vic, d => Assert.Equal(PeakTemperature(d.MeltingFirstDerivativesSeriesPointsData), d.Tm2));
                Assert.All(vic, d => Assert.InRange(d.Tm2.Value, 79.5, 80.5));
                // A well gets a Tm only from an area that contains its peak. FAM wells get none
                // from the 77.5–82.5 area, and VIC wells and the flat controls get none from the
                // first.
                Assert.All(fam, d => Assert.Null(d.Tm2));
                Assert.All(vic.Concat(ntc), d => Assert.Null(d.Tm1));
                // TmCount counts the filled Tm slots. With these two areas no well has both, so
                // the expected value is 1 when either Tm is set and 0 otherwise.
                Assert.All(model.DataSource, d => Assert.Equal(d.Tm1.HasValue ? 1 : d.Tm2.HasValue ? 1 : 0, d.TmCount));

                // Moving the first area onto gene B's peak moves Tm1 there.
                peaks.MarkArea(new MarkArea(78, 82, 200, 10000, 0), true);
                // Marking again with index 0 replaces the first area instead of adding one. Both
                // areas now cover gene B's peak, so a VIC well's Tm1 equals its Tm2.
                Assert.All(vic, d => Assert.Equal(d.Tm2, d.Tm1));
                Assert.All(fam, d => Assert.Null(d.Tm1));

                // An excluded well loses its Tm values and gets them back when included again.
                TmCallingDataSource well = vic.First();
                // Excluding a well clears its Tm values at once. Including it again recalculates
                // Tm1 from the curve.
                well.Excluded = true;
                Assert.Null(well.Tm1);
                well.Excluded = false;
                Assert.Equal(PeakTemperature(well.MeltingFirstDerivativesSeriesPointsData), well.Tm1);

                // The calibrator peak: the maximum of the sign-turned derivative in its area.
                CalibratorPeaksView calibrator = TmCallingHarness.ShowView<CalibratorPeaksView>(analysis, "MeltingPeaksCalibratorView");
                // A wide area from 66 to 94 °C with a low derivative bound, so each calibrator
                // curve's peak should fall inside it.
                Chart(calibrator).MarkArea(new MarkArea(66, 94, 0.01, 1000, 0), true);
                // The model holds the very object the chart shows as its single marked area, not a
                // copy.
                Assert.Same(model.CalibratorPeakArea, Chart(calibrator).MarkedAreas.Single());
                var calculator = new Services.MeltingPeakCalculator();
                // Each well's CTm is recomputed independently from its calibrator derivative data
                // and the area, and the two must be equal, including when both are null.
                Assert.All(model.DataSource, d => Assert.Equal(calculator.CalculateMeltingPeak(d.MeltingFirstDerivativesCalibratorData.ToArray(), model.CalibratorPeakArea), d.CTm));
                Assert.Contains(model.DataSource, d => d.CTm.HasValue);
                // Any calibrator peak found lies within the area's temperature bounds.
                Assert.All(model.DataSource.Where(d => d.CTm.HasValue), d => Assert.InRange(d.CTm.Value, 66, 94));

                // The views of the analysis.
                Assert.IsType<AmplificationFluorescenceCycleView>(TmCallingHarness.ShowView<AmplificationFluorescenceCycleView>(analysis, "AmplificationCurves"));
                Assert.IsType<PlateView>(TmCallingHarness.ShowView<PlateView>(analysis, "PlateViewView"));
                Assert.IsType<ResultTable>(TmCallingHarness.ShowView<ResultTable>(analysis, "ResultTableView"));
            });
        }

        [Fact]
        public void SettingsAreAppliedAndTheAnalysisIsSavedWithTheExperimentAndRestored()
        {
            TmCallingHarness.Run(app =>
            {
                string id = this.OpenDemo(app, "saved.lc96p");
                app.AddAnalysis(id, "Melting");
                TmCallingView analysis = Created(app, id);
                TmCallingDataModel model = analysis.Presenter.DataModel;
                // The tallest derivative point over all wells becomes the third area's upper
                // bound. It is checked again after the experiment is reopened.
                double highest = model.DataSource.SelectMany(d => d.MeltingFirstDerivativesSeriesPointsData).Max(p => p.Y);

                // The settings dialog: the third area around gene A's peak, the no-template controls removed.
                new Ui().On<TmCallingSettingsDialog>(dialog =>
                {
                    // Each row of the settings grid is one peak area. Row handle 2 is the third
                    // area, which fills Tm3.
                    var areas = Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(dialog, "settingsGridView");
                    int third = areas.GetRowHandle(2);
                    areas.SetRowCellValue(third, Ui.Field<DevExpress.XtraGrid.Columns.GridColumn>(dialog, "minTempCol"), 82.0);
                    areas.SetRowCellValue(third, Ui.Field<DevExpress.XtraGrid.Columns.GridColumn>(dialog, "maxTempCol"), 87.0);
                    areas.SetRowCellValue(third, Ui.Field<DevExpress.XtraGrid.Columns.GridColumn>(dialog, "minDtCol"), 200.0);
                    areas.SetRowCellValue(third, Ui.Field<DevExpress.XtraGrid.Columns.GridColumn>(dialog, "maxDtCol"), highest);
                    var samples = (System.Windows.Forms.BindingSource)Ui.Field<object>(dialog, "sampleBindingSource");
                    // Removing the NTC sample in the settings marks its wells RemovedBySettings.
                    samples.Cast<Infrastructure.Common.AnalysisModel.SampleSettings>().Single(s => s.SampleName == "NTC").Removed = true;
                    // Clicking OK closes the dialog and applies the settings. The dialog is
                    // handled as it appears while the OpenAnalysisSettings command runs.
                    Ui.Field<SimpleButton>(dialog, "btnOk").PerformClick();
                }).Run(() => analysis.Presenter.WorkItem.Commands["OpenAnalysisSettings"].Execute());
                // Only the third area is defined, so the model has a single peak area with index
                // 2.
                Assert.Equal(2, model.PeakAreas.Single().Index);
                Assert.All(model.DataSource.Where(d => d.Dye == "FAM" && HasProduct(d)), d => Assert.InRange(d.Tm3.Value, 84, 85));
                Assert.All(model.DataSource.Where(d => !HasProduct(d)), d => Assert.True(d.RemovedBySettings));
                analysis.OnShow2SectionsClick();
                // The Tm3 values are recorded by graph id to compare them after saving and
                // reopening.
                Dictionary<Guid, double?> tms = model.DataSource.ToDictionary(d => d.GraphId, d => d.Tm3);

                app.Presenter.Save();
                app.Presenter.CloseExperiment(false);
                // Reopening the saved file gives a new experiment id, and the analysis comes back
                // with it.
                id = app.Open(Path.Combine(this.folder, "saved.lc96p"));

                TmCallingView restored = Created(app, id);
                model = restored.Presenter.DataModel;
                Assert.Equal("Melting", app.AnalysisView(id).AnalysisWorkspace.SelectedTabPage.Text);
                Assert.Equal(ViewsCount.TwoViews, restored.ViewsCount);
                // The area bounds set in the dialog, including the derived upper bound, survive
                // the save exactly.
                Assert.Equal(new[] { 82.0, 87.0, 200.0, highest }, new[] { model.PeakAreas.Single().XMin, model.PeakAreas.Single().XMax, model.PeakAreas.Single().YMin, model.PeakAreas.Single().YMax });
                Assert.True(model.Settings.SampleSettings.Single(s => s.SampleName == "NTC").Removed);
                Assert.All(model.DataSource, d => Assert.Equal(tms[d.GraphId], d.Tm3));

                // The experiment recalculated on opening (one well's melting curve 1 °C higher, no
                // calculated values in the file): the saved Tm values follow.
                string path = Path.Combine(this.folder, "saved.lc96p");
                // One FAM well with product is chosen to have its melting curve shifted.
                Guid shifted = model.DataSource.First(d => d.Dye == "FAM" && HasProduct(d)).GraphId;
                app.Presenter.CloseExperiment(false);
                IFileHandlerService files = app.RootWorkItem.Services.Get<IFileHandlerService>();
                // The file is loaded as a raw domain model container, outside the open experiment,
                // so its readings can be edited directly.
                DomainModelContainer file = files.LoadFile(path, null, false);
                // Adding 1 °C to every melting reading of that graph moves its whole curve. A peak
                // at 84.5 °C, for example, moves to 85.5 °C and stays inside the 82–87 area.
                foreach (FactMeltingValue value in file.Experiment.DimReaction.SelectMany(r => r.FactGraph).Single(g => g.ID == shifted).FactMeltingValue)
                {
                    value.Temperature += 1;
                }
                // With CalculationPerformed cleared, the file carries no calculated values and
                // opening recalculates the derivatives, so the Tm comes from the edited readings.
                file.CalculationPerformed = false;
                files.SaveFile(path, file);
                id = app.Open(path);

                model = Created(app, id).Presenter.DataModel;
                // Only the shifted well's Tm3 moves, by exactly the 1 °C added. Every other well
                // keeps its saved value.
                Assert.Equal(tms[shifted] + 1, model.DataSource.Single(d => d.GraphId == shifted).Tm3);
                Assert.All(model.DataSource.Where(d => d.GraphId != shifted), d => Assert.Equal(tms[d.GraphId], d.Tm3));
            });
        }

        [Fact]
        public void ResultTableIsExportedAndTheAnalysisBatchExportedAndReported()
        {
            TmCallingHarness.Run(app =>
            {
                string id = this.OpenDemo(app, "exported.lc96p");
                app.AddAnalysis(id, "Melting");
                TmCallingView analysis = Created(app, id);
                TmCallingDataModel model = analysis.Presenter.DataModel;
                // Marking a first area gives the wells the Tm1 values checked in the exports
                // below.
                Chart(TmCallingHarness.ShowView<MeltingPeaksView>(analysis, "MeltingPeaksView")).MarkArea(new MarkArea(82, 87, 200, 10000, 0), true);
                // The Tm Calling module is found through the analysis module registration service
                // of the work item stored under this key, by the module id "TmCalling".
                IAnalysisModule module = app.RootWorkItem.WorkItems.Get("0B5D4600-F075-42C3-9E50-AE3DA3196744")
                    .Services.Get<IAnalysisModuleRegistration>().GetRegisteredAnalysisModules().Single(m => m.Id == "TmCalling");
                // The experiment has exactly one Tm Calling analysis, whose serialized data feeds
                // the batch export.
                IAnalysisInstance instance = module.GetAnalysisInstances(id).Single();

                // Result table: its context menu's Export, into the file the save dialog is given.
                string exported = Path.Combine(this.folder, "results.txt");
                ResultTable table = TmCallingHarness.ShownViews(analysis).OfType<ResultTable>().Single();
                object grid = Ui.Field<object>(table, "grdResult");
                // The grid's private CreatePopupMenu is invoked by reflection so its bar manager
                // holds the context menu items, among them the Export item.
                grid.GetType().GetMethod("CreatePopupMenu", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(grid, null);
                var export = Ui.Field<DevExpress.XtraBars.BarManager>(grid, "barManager").Items.Cast<DevExpress.XtraBars.BarItem>().Single(i => i.Name == "exportButtonItem");
                // When the save dialog appears, it is answered with the target path, and the
                // Export click runs meanwhile.
                new Ui().When(app.SaveDialogShown, () => app.SaveAs(exported)).Run(() => export.PerformClick());
                string[] lines = File.ReadAllLines(exported);
                // The file has one tab-separated header line plus one line for each of the 192
                // rows.
                Assert.Equal(1 + 192, lines.Length);
                Assert.Contains("TM1 (°C)", lines[0].Split('\t'));

                // Batch export of the saved analysis data.
                IBatchExportable exportable = (IBatchExportable)module;
                // The module offers exactly one batch result type, which defines the table's
                // columns before Export fills it.
                IBatchResultType type = exportable.GetSupportedBatchResultTypes().Single();
                Assert.Equal("TmCalling", type.ModuleId);
                var data = new DataTable();
                exportable.UpdateResultTableDefinition(type, data);
                var errors = new List<string>();
                // Export reads the saved analysis named "Melting" from the experiment container
                // and appends rows to the table. It returns the row count and collects problems in
                // errors.
                int count = exportable.Export(app.Experiment(id).GetDomainModelContainer(), "Melting", instance.GetSerializedData(), type, data, app.RootWorkItem.Services.Get<IGlobalConfigurationService>(), errors);
                Assert.Empty(errors);
                Assert.Equal(192, count);
                TmCallingDataSource well = model.DataSource.First(d => d.Dye == "FAM" && HasProduct(d));
                // Columns are keyed by their caption resource keys. The row is matched by the
                // well's position, found in the type column here, and by the dye.
                DataRow row = data.Rows.Cast<DataRow>().Single(r => (string)r["analysis.tmresult.type-colum.caption"] == well.Position && (string)r["analysis.tmresult.dye-colum.caption"] == "FAM");
                // Tm1 is written with the default ToString formatting. Tm2 is DBNull because no
                // second area was marked.
                Assert.Equal(well.Tm1.Value.ToString(), row["analysis.tmresult.tm1-colum.caption"]);
                Assert.Equal(DBNull.Value, row["analysis.tmresult.tm2-colum.caption"]);

                // Report page: the results and the pictures of the views.
                INavigationItem page = ((IReportProvider)instance).ReportAsHtml(this.folder, "report.html");
                string html = File.ReadAllText(Path.Combine(this.folder, "report.html"));
                Assert.Contains("Tm Calling", html);
                // The report shows Tm values with two decimals, the "#.00" format.
                Assert.Contains(well.Tm1.Value.ToString("#.00"), html);
                // At least five PNG images are expected, the pictures of the analysis views.
                Assert.True(Directory.GetFiles(Path.Combine(this.folder, "report_files"), "*.png").Length >= 5);
                Assert.Equal(new Uri(Path.Combine(this.folder, "report.html")), page.Uri);
            });
        }
    }
}
