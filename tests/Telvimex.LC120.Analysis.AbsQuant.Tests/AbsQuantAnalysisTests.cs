/*
 * Runs the whole program through AbsQuantHarness to check the Abs Quant analysis on the demo
 * quantification experiment. The tests cover creation with the melting-step picker, the standard
 * curve, concentrations and replicate statistics, a standard removed in the settings, save and
 * reopen, standards changed in the Sample Editor, closing with a maximized view, and the
 * result-table export, batch export and HTML report. Each test opens the demo into a file in its
 * own temporary folder, adds an analysis and waits in Created for its data model. Dialogs are
 * handled by first registering a Ui handler; Run then performs the action that opens the dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CABDevExpress.Workspaces;
using DevExpress.XtraEditors;
using Telvimex.LC120.Analysis.AbsQuant.DataModel;
using Telvimex.LC120.Analysis.AbsQuant.Dialogs;
using Telvimex.LC120.Analysis.BatchExporter.Interface;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.Interface.Services;
using Telvimex.LC120.Analysis.ModuleTests;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Dialogs;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library.Services;
using Telvimex.LC120.Infrastructure.Shell.Demo;
using Telvimex.LC120.Reports.Interface;
using Telvimex.LC120.SampleEditor;
using Xunit;

namespace Telvimex.LC120.Analysis.AbsQuant.Tests
{
    /// <summary>
    /// The Abs Quant analysis in the program: on the demo quantification experiment (gene A with
    /// a standard series 10^7..10^1 in triplicates at 100 % efficiency, unknowns, no-template
    /// controls; gene B at a constant quantity).
    /// </summary>
    public class AbsQuantAnalysisTests : IDisposable
    {
        /// <summary>
        /// Each test gets a fresh folder, because xUnit builds a new instance for every test. The
        /// constructor creates it, and Dispose deletes it along with all the saved experiments and
        /// report files inside.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-absq-" + Guid.NewGuid().ToString("N"));

        public AbsQuantAnalysisTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        /// <summary>The demo's quantity of an unknown (DemoExperimentGenerator.CreateQuantification).</summary>
        private static double DemoQuantity(string position)
        {
            // Row letter times 12, plus column, minus 1 gives a zero-based index; for example, C2
            // is 2 * 12 + 2 - 1 = 25. Then (25 * 37) % 72 = 61, which gives 10^(2 + 4.5 * 61 / 72)
            // = 10^5.8125, about 6.5E+5. The exponent always stays between 2 and 6.4375.
            int index = (position[0] - 'A') * 12 + int.Parse(position.Substring(1)) - 1;
            return Math.Pow(10, 2 + 4.5 * ((index * 37) % 72) / 72.0);
        }

        private static AbsQuantView Created(AbsQuantHarness app, string experimentId)
        {
            // Last takes the most recently added analysis view. Its data model is only filled
            // after the view appears, so this waits until the model exists and reports
            // IsInitialized.
            AbsQuantView analysis = app.AbsQuantViews(experimentId).Last();
            Ui.WaitUntil(() => analysis.Presenter.DataModel != null && analysis.Presenter.DataModel.IsInitialized);
            return analysis;
        }

        private string OpenDemo(AbsQuantHarness app, string name)
        {
            // Returns the experiment id the harness assigns to the opened demo; later calls use it
            // to find that experiment's analyses.
            return app.Open(DemoExperimentGenerator.CreateQuantification(app.RootWorkItem.Services.Get<IDefaultModelFactoryService>()), Path.Combine(this.folder, name));
        }

        [Fact]
        public void AnalysisIsCreatedOnAnExperimentWithAmplificationDataForTheMeltingStepPicked()
        {
            AbsQuantHarness.Run(app =>
            {
                DomainModelContainer experiment = DemoExperimentGenerator.CreateQuantification(app.RootWorkItem.Services.Get<IDefaultModelFactoryService>());
                DimCategory[] categories = experiment.AvailableCategories.ToArray();
                // A second melting program, with one continuous-acquisition step at 97, gives the
                // experiment two melting steps. Adding the analysis then has to ask which step to
                // use.
                DefaultModelFactoryService.AddProgram(experiment.Experiment.DimRun.First().ThermalProfile, categories, "Second Melting", 1, new[]
                {
                    DefaultModelFactoryService.NewStep(categories, 97, 1, 0.1, AcquisitionMode.Continuous)
                });
                string id = app.Open(experiment, Path.Combine(this.folder, "two meltings.lc96p"));
                int[] meltingSteps = app.Experiment(id).GetDomainModel().DimProject.Single().DimExperiment.Single().GetMeltingSteps().Select(s => s.Number.Value).ToArray();
                Assert.Equal(2, meltingSteps.Length);

                // Cancelling the picker must leave the experiment with no Abs Quant analysis.
                app.AddAnalysis(id, "Cancelled", new Ui().On<MeltingPickerForm>(picker => Ui.Field<SimpleButton>(picker, "cancelButton").PerformClick()));
                Assert.Empty(app.AbsQuantViews(id));

                app.AddAnalysis(id, "Quantification", new Ui().On<MeltingPickerForm>(picker =>
                {
                    // Index 1 selects the second melting step, which MeltingStepNumber is later
                    // compared against.
                    Ui.Field<RadioGroup>(picker, "meltingsRadioGroup").SelectedIndex = 1;
                    Ui.Field<SimpleButton>(picker, "btnOk").PerformClick();
                }));

                AbsQuantView analysis = Created(app, id);
                Assert.Equal(192, analysis.Presenter.DataModel.DataSource.Count);
                Assert.Equal(meltingSteps[1], analysis.Presenter.DataModel.MeltingStepNumber);
                Assert.Equal(
                    new[] { typeof(AmplificationFluorescenceCycleView), typeof(StandardCurves), typeof(HeatMapView), typeof(ResultTable) },
                    AbsQuantHarness.ShownViews(analysis).Select(v => v.GetType()));
            });
        }

        [Fact]
        public void StandardsGiveTheStandardCurveAndUnknownsTheirConcentration()
        {
            AbsQuantHarness.Run(app =>
            {
                string id = this.OpenDemo(app, "quantification.lc96p");
                app.AddAnalysis(id, "Quantification");
                AbsQuantView analysis = Created(app, id);
                AbsQuantDataModel model = analysis.Presenter.DataModel;

                // Cq = 38 - log2(quantity): slope -1/log10(2), amplification factor 2 (100 %).
                AbsQuantGeneSettings geneA = model.GeneSettings.Single(g => g.GeneName == "Gene A");
                Assert.InRange(geneA.Slope, -3.40, -3.25);
                Assert.InRange(geneA.Efficiency, 1.95, 2.05);
                // A standard error of estimate of at most 0.1 requires the standards to sit close
                // to the fitted line.
                Assert.InRange(geneA.StandardErrorOfEstimate, 0, 0.1);

                AbsQuantDataSource[] unknowns = model.DataSource.Where(d => d.GeneName == "Gene A" && d.SampleType == SampleType.Unknown.GetDescription() && d.Cq.HasValue).ToArray();
                Assert.InRange(unknowns.Length, 70, 72);
                // Each concentration read off the curve must be within 10 % of the quantity
                // DemoQuantity gives for that well.
                Assert.All(unknowns, u => Assert.InRange(u.Concentration.Value / DemoQuantity(u.Position), 0.9, 1.1));
                // Standards carry a known quantity, so no concentration is computed for them.
                Assert.All(model.DataSource.Where(d => d.SampleType == SampleType.Standard.GetDescription()), s => Assert.Null(s.Concentration));

                AbsQuantStatisticalRow standard = model.StatisticalDataSource.Single(r => r.SampleName == "Std 1E+4" && r.GeneName == "Gene A");
                double[] cqs = standard.DataSources.Select(d => d.Cq.Value).ToArray();
                double mean = cqs.Average();
                Assert.Equal(3, cqs.Length);
                Assert.Equal(mean, standard.CqMean.Value, 9);
                // CqError must be the sample standard deviation of the three replicates, dividing
                // the squared deviations by n - 1 = 2.
                Assert.Equal(Math.Sqrt(cqs.Sum(c => (c - mean) * (c - mean)) / 2), standard.CqError.Value, 9);
                // Each replicate in the group also carries the group's Cq mean.
                Assert.All(standard.DataSources, d => Assert.Equal(standard.CqMean, d.CqMean));

                CqBarView cqBars = AbsQuantHarness.ShowView<CqBarView>(analysis, "CqBars");
                // The bar chart is reached through private fields read by name, and it must have
                // one bar per statistical row.
                var bars = Ui.Field<Telvimex.LC120.ControlKit.Charts.GroupBarChart>(Ui.Field<object>(cqBars, "chartControl"), "groupBarChart").BarData;
                Assert.Equal(model.StatisticalDataSource.Count, bars.Count());
                // The melting peaks view can also be brought up in the analysis by its name.
                Assert.IsType<MeltingPeaksView>(AbsQuantHarness.ShowView<MeltingPeaksView>(analysis, "MeltingPeaksView"));
            });
        }

        [Fact]
        public void SettingsAreAppliedAndTheAnalysisIsSavedWithTheExperimentAndRestored()
        {
            AbsQuantHarness.Run(app =>
            {
                string id = this.OpenDemo(app, "saved.lc96p");
                app.AddAnalysis(id, "Quantification");
                AbsQuantView analysis = Created(app, id);

                // The handler is registered before Run executes the command that opens the
                // Settings dialog. It marks the 1E+7 standard as removed in the dialog's binding
                // source, then confirms with OK.
                new Ui().On<SettingsForm>(dialog =>
                {
                    var samples = (System.Windows.Forms.BindingSource)Ui.Field<object>(dialog, "absQuantSampleBindingSource");
                    samples.Cast<AbsQuantSampleSettings>().Single(s => s.SampleName == "Std 1E+7").Removed = true;
                    Ui.Field<SimpleButton>(dialog, "btnOk").PerformClick();
                }).Run(() => analysis.Presenter.WorkItem.Commands["OpenAnalysisSettings"].Execute());
                AbsQuantDataModel model = analysis.Presenter.DataModel;
                AbsQuantGeneSettings geneA = model.GeneSettings.Single(g => g.GeneName == "Gene A");
                Assert.All(model.DataSource.Where(d => d.SampleName == "Std 1E+7"), d => Assert.True(d.RemovedBySettings));
                // Standard points use log10 of the quantity as X, so the 1E+7 standard would sit
                // at X = 7.
                Assert.DoesNotContain(geneA.StandardPoints, p => p.Value.X == 7);
                // The two-section layout is chosen before saving and checked after reopening as
                // ViewsCount.TwoViews.
                analysis.OnShow2SectionsClick();
                double slope = geneA.Slope;
                // The slope and the concentrations, keyed by position plus dye, are kept so they
                // can be compared with the restored analysis.
                Dictionary<string, double?> concentrations = model.DataSource.ToDictionary(d => d.Position + d.Dye, d => d.Concentration);

                app.Presenter.Save();
                app.Presenter.CloseExperiment(false);
                // Reopens the file just saved; the analysis must be rebuilt from what the
                // experiment stored.
                id = app.Open(Path.Combine(this.folder, "saved.lc96p"));

                AbsQuantView restored = Created(app, id);
                model = restored.Presenter.DataModel;
                Assert.Equal("Quantification", app.AnalysisView(id).AnalysisWorkspace.SelectedTabPage.Text);
                Assert.Equal(ViewsCount.TwoViews, restored.ViewsCount);
                Assert.True(model.Settings.SampleSettings.Single(s => s.SampleName == "Std 1E+7").Removed);
                // The restored slope must match to 9 decimals, and each concentration exactly, so
                // the removed standard stays out after restore.
                Assert.Equal(slope, model.GeneSettings.Single(g => g.GeneName == "Gene A").Slope, 9);
                Assert.All(model.DataSource, d => Assert.Equal(concentrations[d.Position + d.Dye], d.Concentration));
            });
        }

        [Fact]
        public void StandardsChangedInTheSampleEditorAreFollowedByTheSavedAnalysis()
        {
            AbsQuantHarness.Run(app =>
            {
                string path = Path.Combine(this.folder, "restandardized.lc96p");
                string id = this.OpenDemo(app, "restandardized.lc96p");
                app.AddAnalysis(id, "Quantification");
                // Records the slope with the original standards, for comparison after the edit.
                Assert.InRange(Created(app, id).Presenter.DataModel.GeneSettings.Single(g => g.GeneName == "Gene A").Slope, -3.31, -3.30);

                // Saved and opened again; the Analysis tab is not shown before the edit (saving waits
                // until the experiment has loaded).
                app.Presenter.Save();
                app.Presenter.CloseExperiment(false);
                id = app.Open(path);
                Ui.WaitUntil(() => app.Experiment(id).Loaded);

                // The standards A1-A3 go from 1E+7 to 5E+6 in the Sample Editor; saved from there.
                XtraTabWorkspace workspace = (XtraTabWorkspace)app.Presenter.GetMainWorkspaceForExperiment(id);
                SampleView samples = workspace.SmartParts.OfType<SampleView>().Single();
                workspace.Activate(samples);
                // Row 0, columns 0 to 2, are the wells A1 to A3.
                samples.SelectSamples(samples.MyPresenter.Samples.Where(s => s.RowIndex == 0 && s.ColumnIndex < 3));
                // Sets the common FAM concentration of the selected wells to 5E+6; the experiment
                // is then saved from the Sample Editor.
                Ui.Controls<SamplePropertyEditor>(samples).Single().Samples.SetCommonGeneConcentration(samples.MyPresenter.DetectionFormat.Single(d => d.Name == "FAM"), 5E+6);
                app.Presenter.Save();
                app.Presenter.CloseExperiment(false);

                // Opening the file again rebuilds the saved analysis from the edited standards.
                AbsQuantDataModel model = Created(app, app.Open(path)).Presenter.DataModel;
                AbsQuantGeneSettings geneA = model.GeneSettings.Single(g => g.GeneName == "Gene A");
                // The top standard moves from X = 7 to log10(5E+6) ≈ 6.699 while its Cqs stay the
                // same, which makes the line steeper. The slope goes from about -3.30 to between
                // -3.42 and -3.40.
                Assert.InRange(geneA.Slope, -3.42, -3.40);
                Assert.InRange(geneA.YIntercept, 37.85, 37.9);
                // The new standard point is identified by an X within 1E-9 of log10(5E+6).
                Assert.Contains(geneA.StandardPoints, p => Math.Abs(p.Value.X - Math.Log10(5E+6)) < 1E-9);
            });
        }

        [Fact]
        public void AnAnalysisOrTheExperimentClosedWithAMaximizedViewClosesCleanly()
        {
            AbsQuantHarness.Run(app =>
            {
                string id = this.OpenDemo(app, "maximized.lc96p");
                app.AddAnalysis(id, "Closed");
                // Clicking cbToggle maximizes the analysis's view, the state in which closing is
                // being tested.
                Ui.Controls<CheckButton>(Created(app, id)).First(b => b.Name == "cbToggle").PerformClick();
                // Closing the analysis asks for confirmation, and the Ui answers the Close
                // Analysis prompt with Yes.
                new Ui().Answer("Close Analysis", "Yes").Run(() => app.AnalysisView(id).Presenter.WorkItem.Commands["CloseAnalysisCommand"].Execute());
                Assert.Empty(app.AbsQuantViews(id));

                app.AddAnalysis(id, "Left maximized");
                Ui.Controls<CheckButton>(Created(app, id)).First(b => b.Name == "cbToggle").PerformClick();
                // Closing the whole experiment while a view is maximized must succeed and remove
                // its work item from the root.
                Assert.True(app.Presenter.CloseExperiment(false));
                Assert.Null(app.RootWorkItem.WorkItems.Get(id));
            });
        }

        [Fact]
        public void ResultTableIsExportedAndTheAnalysisBatchExportedAndReported()
        {
            AbsQuantHarness.Run(app =>
            {
                string id = this.OpenDemo(app, "exported.lc96p");
                app.AddAnalysis(id, "Quantification");
                AbsQuantView analysis = Created(app, id);
                // The analysis module registration service is looked up in the root's child work
                // item under this fixed key. From it come the AbsQuant module and its one instance
                // for this experiment.
                IAnalysisModule module = app.RootWorkItem.WorkItems.Get("0B5D4600-F075-42C3-9E50-AE3DA3196744")
                    .Services.Get<IAnalysisModuleRegistration>().GetRegisteredAnalysisModules().Single(m => m.Id == "AbsQuant");
                IAnalysisInstance instance = module.GetAnalysisInstances(id).Single();

                // Result table: its context menu's Export, into the file the save dialog is given.
                string exported = Path.Combine(this.folder, "results.txt");
                ResultTable table = AbsQuantHarness.ShownViews(analysis).OfType<ResultTable>().Single();
                object grid = Ui.Field<object>(table, "grdResult");
                // CreatePopupMenu is non-public and is called by reflection so the grid's bar
                // manager holds the context-menu items, including the Export button.
                grid.GetType().GetMethod("CreatePopupMenu", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(grid, null);
                var export = Ui.Field<DevExpress.XtraBars.BarManager>(grid, "barManager").Items.Cast<DevExpress.XtraBars.BarItem>().Single(i => i.Name == "exportButtonItem");
                // When the save dialog appears, the harness answers it with the target path;
                // Export is then clicked.
                new Ui().When(app.SaveDialogShown, () => app.SaveAs(exported)).Run(() => export.PerformClick());
                string[] lines = File.ReadAllLines(exported);
                // Expects one header line plus one tab-separated line per data source.
                Assert.Equal(1 + 192, lines.Length);
                Assert.Contains("Concentration", lines[0].Split('\t'));

                // Batch export, both result types (per sample and statistical), of the saved analysis data.
                IBatchExportable exportable = (IBatchExportable)module;
                var rows = new Dictionary<string, DataTable>();
                foreach (IBatchResultType type in exportable.GetSupportedBatchResultTypes())
                {
                    var data = new DataTable();
                    // For each result type, the columns are first defined on an empty table.
                    // Export then fills it from the analysis's serialized data and returns the row
                    // count.
                    exportable.UpdateResultTableDefinition(type, data);
                    var errors = new List<string>();
                    int count = exportable.Export(app.Experiment(id).GetDomainModelContainer(), "Quantification", instance.GetSerializedData(), type, data, app.RootWorkItem.Services.Get<IGlobalConfigurationService>(), errors);
                    Assert.Empty(errors);
                    Assert.Equal(data.Rows.Count, count);
                    rows.Add(type.Name, data);
                }
                AbsQuantDataModel model = analysis.Presenter.DataModel;
                DataRow unknown = rows["Absolute Quantification (All Data)"].Rows.Cast<DataRow>().Single(r => (string)r["Position"] == "C2" && (string)r["Dye"] == "FAM");
                // The cells hold text, so the expected value is the model's concentration
                // converted with ToString in the current culture.
                Assert.Equal(model.DataSource.Single(d => d.Position == "C2" && d.Dye == "FAM").Concentration.Value.ToString(), unknown["Concentration"]);
                DataRow group = rows["Absolute Quantification (Statistics Data)"].Rows.Cast<DataRow>().Single(r => (string)r["SampleName"] == "Std 1E+4" && (string)r["Dye"] == "FAM");
                Assert.Equal(model.StatisticalDataSource.Single(r => r.SampleName == "Std 1E+4" && r.Dye == "FAM").CqMean.Value.ToString(), group["CqMean"]);
                // The statistics export must have one row per statistical row of the model.
                Assert.Equal(model.StatisticalDataSource.Count, rows["Absolute Quantification (Statistics Data)"].Rows.Count);

                // Report page: the results, the standard curves and the pictures of the views.
                INavigationItem page = ((IReportProvider)instance).ReportAsHtml(this.folder, "report.html");
                string html = File.ReadAllText(Path.Combine(this.folder, "report.html"));
                Assert.Contains("Absolute Quantification", html);
                // The report must show the Gene A slope formatted with three decimals (n3).
                Assert.Contains(model.GeneSettings.Single(g => g.GeneName == "Gene A").Slope.ToString("n3"), html);
                // The report must include at least four pictures of the views.
                Assert.True(Directory.GetFiles(Path.Combine(this.folder, "report_files"), "*.png").Length >= 4);
                Assert.Equal(new Uri(Path.Combine(this.folder, "report.html")), page.Uri);
            });
        }
    }
}
