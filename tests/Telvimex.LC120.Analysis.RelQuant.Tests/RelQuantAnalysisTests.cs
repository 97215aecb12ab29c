/*
 * Drives the program's Rel Quant analysis end to end through its real forms. Each test starts the
 * application through the harness, opens a generated demo experiment saved under its own temporary
 * folder, and adds the analysis by answering the analysis's settings dialog. Experiment turns the
 * unknown wells into five sample and condition groups and clears gene B's quantities, and Create
 * marks the reference gene, run calibrator and study calibrator, then waits for the data model.
 * The tests recompute the ratios from the Cq values, read back what the views, grids and chart
 * show, and then export, batch export, report, save and reopen.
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
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Analysis.RelQuant.Dialogs;
using Telvimex.LC120.Analysis.RelQuant.Views;
using Telvimex.LC120.Analysis.RelQuant.Views.RatioBarsView.DataModel;
using Telvimex.LC120.Analysis.RelQuant.Views.RatioBarsView.Dialogs;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Shell.Demo;
using Telvimex.LC120.Reports.Interface;
using Xunit;

namespace Telvimex.LC120.Analysis.RelQuant.Tests
{
    /// <summary>
    /// The Rel Quant analysis in the program, on the demo quantification experiment (gene A, FAM,
    /// with a standard series 10^7..10^1 in triplicates and unknowns; gene B, VIC, at a constant
    /// quantity) whose unknowns in positions 22 to 36 are made replicate groups of three wells:
    /// the calibrator and two samples, each in a control and a treated condition; gene B, the
    /// reference, has no standards.
    /// </summary>
    public class RelQuantAnalysisTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder and its
        /// experiment, export and report files cannot collide with another test's.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-relq-" + Guid.NewGuid().ToString("N"));

        public RelQuantAnalysisTests()
        {
            // The folder must exist before Open saves the experiment file into it.
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // Recursive, so the saved experiment, the exported text files and the report go with
            // the folder.
            Directory.Delete(this.folder, true);
        }

        private static DomainModelContainer Experiment(IDefaultModelFactoryService factory)
        {
            DomainModelContainer container = DemoExperimentGenerator.CreateQuantification(factory);
            // Keys the wells by their position name read as a number; int.Parse throws on a
            // non-numeric name and ToDictionary throws if two wells share a position.
            Dictionary<int, DimReaction> reactions = container.Experiment.DimReaction.ToDictionary(r => int.Parse(r.DimPosition.Name));
            // Each entry is a sample description and a condition name; the entry's index picks its
            // block of three wells.
            string[][] groups = { new[] { "Calibrator", "Control" }, new[] { "Liver", "Control" }, new[] { "Liver", "Treated" }, new[] { "Heart", "Control" }, new[] { "Heart", "Treated" } };
            for (int group = 0; group < groups.Length; group++)
            {
                // Group g takes positions 22+3g to 24+3g: for example, group 2 (Liver, Treated)
                // gets wells 28, 29 and 30, and the five groups together cover 22 to 36.
                for (int position = 22 + 3 * group; position < 25 + 3 * group; position++)
                {
                    reactions[position].SampleDescription = groups[group][0];
                    reactions[position].DimCondition.Name = groups[group][1];
                }
            }
            // Gene B is at one quantity in every well: no standard series (the default efficiency, 2).
            foreach (FactGraph graph in container.Experiment.DimReaction.SelectMany(r => r.FactGraph).Where(g => g.DimGene.TargetId == "Gene B"))
            {
                graph.GeneConcentration = null;
            }
            return container;
        }

        private string Open(RelQuantHarness app, string name)
        {
            // Builds a new container from the running application's default model factory service,
            // so every call starts from a freshly generated experiment. Saves it under the test
            // folder with the given name and returns the experiment id that the other harness
            // calls take.
            return app.Open(Experiment(app.RootWorkItem.Services.Get<IDefaultModelFactoryService>()), Path.Combine(this.folder, name));
        }

        /// <summary>Adds the analysis; its settings dialog (shown for a new analysis) gets gene B as the reference, the calibrator and the control condition.</summary>
        private static RelQuantView Create(RelQuantHarness app, string experimentId)
        {
            // The step runs when the SettingsForm opens during AddAnalysis. It sets the flags on
            // the items of the dialog's binding sources, which are read from private fields,
            // before OK commits them. Single throws if a name is missing or doubled, which fails
            // the test during setup.
            app.AddAnalysis(experimentId, "Expression", new Ui().On<SettingsForm>(dialog =>
            {
                Ui.Field<System.Windows.Forms.BindingSource>(dialog, "relQuantGeneBindingSource").Cast<RelQuantGeneSettings>().Single(g => g.GeneName == "Gene B").IsReference = true;
                Ui.Field<System.Windows.Forms.BindingSource>(dialog, "relQuantSampleBindingSource").Cast<RelQuantSampleSettings>().Single(s => s.SampleName == "Calibrator").IsRunCalibrator = true;
                Ui.Field<System.Windows.Forms.BindingSource>(dialog, "relQuantConditionBindingSource").Cast<RelQuantConditionSettings>().Single(c => c.ConditionName == "Control").IsStudyCalibrator = true;
                Ui.Field<SimpleButton>(dialog, "btnOk").PerformClick();
            }));
            // The analysis just added is the last one the harness lists for the experiment.
            RelQuantView analysis = app.RelQuantViews(experimentId).Last();
            // Reading the model earlier could find it null or not yet filled.
            Ui.WaitUntil(() => analysis.Presenter.DataModel != null && analysis.Presenter.DataModel.IsInitialized);
            return analysis;
        }

        [Fact]
        public void AnalysisIsCreatedWithReferenceGeneCalibratorAndStudyCalibrator()
        {
            RelQuantHarness.Run(app =>
            {
                string id = this.Open(app, "created.lc96p");
                RelQuantView analysis = Create(app, id);
                RelQuantDataModel model = analysis.Presenter.DataModel;
                Assert.Equal(192, model.DataSource.Count);
                Assert.True(model.GeneSettings.Single(g => g.GeneName == "Gene B").IsReference);
                Assert.False(model.GeneSettings.Single(g => g.GeneName == "Gene A").IsReference);
                Assert.True(model.Settings.SampleSettings.Single(s => s.SampleName == "Calibrator").IsRunCalibrator);
                // Only the two condition names set in Experiment appear. They are sorted so that
                // the model's order does not matter.
                Assert.Equal(new[] { "Control", "Treated" }, model.Settings.ConditionSettings.Select(c => c.ConditionName).OrderBy(c => c));
                Assert.True(model.Settings.ConditionSettings.Single(c => c.ConditionName == "Control").IsStudyCalibrator);
            });
        }

        [Fact]
        public void WithoutAReferenceGeneTheTargetsFailAndGetNoRatio()
        {
            RelQuantHarness.Run(app =>
            {
                string id = this.Open(app, "noreference.lc96p");
                // Only OK is clicked, so no gene is marked as the reference.
                app.AddAnalysis(id, "Expression", new Ui().On<SettingsForm>(dialog => Ui.Field<SimpleButton>(dialog, "btnOk").PerformClick()));
                RelQuantView analysis = app.RelQuantViews(id).Last();
                Ui.WaitUntil(() => analysis.Presenter.DataModel != null && analysis.Presenter.DataModel.IsInitialized);
                RelQuantDataSource[] unknowns = Wells(analysis.Presenter.DataModel, "Gene A", "Liver", "Treated");
                Assert.NotEmpty(unknowns);
                // FailureType.Value throws when no failure is set, so each well must carry one;
                // HasFlag still allows other flags beside NoReference.
                Assert.All(unknowns, d => Assert.True(d.FailureType.Value.HasFlag(FailureType.NoReference)));
                Assert.All(unknowns, d => Assert.Null(d.RelativeRatio));
            });
        }

        /// <summary>The wells of a gene in a sample and condition.</summary>
        private static RelQuantDataSource[] Wells(RelQuantDataModel model, string gene, string sample, string condition)
        {
            // Exact match on gene, sample and condition. With no match the array is empty, and
            // Average in the ratio helpers below would throw.
            return model.DataSource.Where(d => d.GeneName == gene && d.SampleName == sample && d.ConditionName == condition).ToArray();
        }

        /// <summary>The bars the ratio bars chart draws (the values of its points).</summary>
        private static double[] Bars(RatioBarsView view)
        {
            // The view must hold exactly one such chart; the drawing chart is read from its
            // private field.
            ThreeDimChart threeDimChart = Ui.Controls<ThreeDimChart>(view).Single();
            ChartFX.WinForms.Chart chart = Ui.Field<ChartFX.WinForms.Chart>(threeDimChart, "chart");
            var bars = new List<double>();
            for (int series = 0; series < chart.Data.Series; series++)
            {
                for (int point = 0; point < chart.Data.Points; point++)
                {
                    // The data form a series-by-point grid in which cells without a bar hold NaN,
                    // so only drawn bars are kept.
                    if (!double.IsNaN(chart.Data[series, point]))
                    {
                        bars.Add(chart.Data[series, point]);
                    }
                }
            }
            // Sorted, so the comparison with the model's values ignores series and point order.
            return bars.OrderBy(b => b).ToArray();
        }

        [Fact]
        public void RatiosFollowFromTheCqValuesAndTheViewsShowThem()
        {
            RelQuantHarness.Run(app =>
            {
                string id = this.Open(app, "ratios.lc96p");
                RelQuantView analysis = Create(app, id);
                RelQuantDataModel model = analysis.Presenter.DataModel;

                // Ratio = E_ref^Cq_ref / E_target^Cq_target: gene A's efficiency from its standard curve,
                // gene B's the default, 2; the reference Cq is the mean of the sample's reference wells.
                double targetE = model.GeneSettings.Single(g => g.GeneName == "Gene A").Efficiency;
                // A range rather than an exact value, because the efficiency comes from a fit of
                // the standard curve.
                Assert.InRange(targetE, 1.95, 2.05);
                Assert.Equal(2, model.GeneSettings.Single(g => g.GeneName == "Gene B").Efficiency);
                // The reference Cq of a group is the mean gene B Cq over that group's three wells.
                Func<string, string, double> referenceCq = (sample, condition) => Wells(model, "Gene B", sample, condition).Average(d => d.Cq.Value);
                Func<string, string, double> groupRatio = (sample, condition) =>
                    Math.Pow(2, referenceCq(sample, condition)) / Math.Pow(targetE, Wells(model, "Gene A", sample, condition).Average(d => d.Cq.Value));
                Func<RelQuantStatisticalRow> treated = () => model.StatisticalDataSource.Single(r => r.GeneName == "Gene A" && r.SampleName == "Liver" && r.Condition == "Treated");

                RelQuantStatisticalRow row = treated();
                double[] targetCqs = row.DataSources.Select(d => d.Cq.Value).ToArray();
                double[] referenceCqs = Wells(model, "Gene B", "Liver", "Treated").Select(d => d.Cq.Value).ToArray();
                // Sample variance with an n-1 divisor, so for three wells the squared deviations
                // are divided by 2.
                Func<double[], double> variance = values => values.Sum(v => Math.Pow(v - values.Average(), 2)) / (values.Length - 1);
                Assert.Equal(groupRatio("Liver", "Treated"), row.RelativeRatio.Value, 9);
                // The error is the ratio times the root of ln(E_target)² · var(target Cq) plus
                // ln(2)² · var(reference Cq), with gene B's efficiency taken as 2.
                Assert.Equal(row.RelativeRatio.Value * Math.Sqrt(Math.Pow(Math.Log(targetE), 2) * variance(targetCqs) + Math.Pow(Math.Log(2), 2) * variance(referenceCqs)), row.RelativeRatioError.Value, 9);
                // Each well's ratio uses the group's mean reference Cq but the well's own target
                // Cq.
                Assert.All(row.DataSources, d => Assert.Equal(Math.Pow(2, referenceCq("Liver", "Treated")) / Math.Pow(targetE, d.Cq.Value), d.RelativeRatio.Value, 9));
                // Normalized to the run calibrator, scaled to the same sample in the study calibrator condition.
                Assert.Equal(groupRatio("Liver", "Treated") / groupRatio("Calibrator", "Control"), row.NormalizedRatio.Value, 9);
                // The scaled ratio divides the mean of the treated wells' ratios by the mean of
                // the Liver control wells' ratios, not one group ratio by another.
                Assert.Equal(row.DataSources.Average(d => d.RelativeRatio.Value) / Wells(model, "Gene A", "Liver", "Control").Average(d => d.RelativeRatio.Value), row.ScaledRatio.Value, 9);
                // The reference gene's own rows get no ratio.
                Assert.All(model.StatisticalDataSource.Where(r => r.GeneName == "Gene B"), r => Assert.Null(r.RelativeRatio));

                // These are the views the analysis shows by default, in this order.
                Assert.Equal(
                    new[] { typeof(AmplificationFluorescenceCycleView), typeof(RatioBarsView), typeof(HeatMapView), typeof(ResultTable) },
                    RelQuantHarness.ShownViews(analysis).Select(v => v.GetType()));

                // Ratio bars: normalized ratios through the visualization dialog, samples reordered through its data order dialog.
                RatioBarsView ratioBars = RelQuantHarness.ShownViews(analysis).OfType<RatioBarsView>().Single();
                // Before any change, the bars are the relative ratios of every row that has one;
                // gene B's rows have none and drop out.
                Assert.Equal(model.StatisticalDataSource.Where(r => r.RelativeRatio.HasValue).Select(r => r.RelativeRatio.Value).OrderBy(v => v), Bars(ratioBars));
                DataVisualizationSettings settings = ratioBars.Presenter.DataVisualizationSettings;
                // Liver's place before the reorder, checked later to be one place higher.
                int liver = settings.SampleOrder.IndexOf("Liver");
                // The steps run in order as each dialog appears: the visualization dialog, the
                // data order dialog opened from it, then the visualization dialog again once the
                // data order dialog closes. Run starts the chain by clicking the toolbar item
                // found by its text.
                new Ui()
                    .On<DataVisualizationForm>(dialog =>
                    {
                        Ui.Field<RadioGroup>(dialog, "rgDisplayRatio").EditValue = DataVisualizationSettings.DisplayRatioType.Normalized;
                        // As the focus leaving the radio group does: its binding writes the choice.
                        dialog.ValidateChildren();
                        // Opened after this step, from the dialog's own message loop (a step runs in a timer tick).
                        dialog.BeginInvoke(new Action(Ui.Field<SimpleButton>(dialog, "dataOrderButton").PerformClick));
                    })
                    .On<DataOrderForm>(dialog =>
                    {
                        // Selects Liver at its current index so that Move Up lifts it by one
                        // place.
                        Ui.Field<ListBoxControl>(dialog, "lbSamples").SelectedIndex = liver;
                        Ui.Field<SimpleButton>(dialog, "btnMoveSampleUp").PerformClick();
                        Ui.Field<SimpleButton>(dialog, "btnOk").PerformClick();
                    })
                    .On<DataVisualizationForm>(dialog => Ui.Field<SimpleButton>(dialog, "btnOk").PerformClick())
                    .Run(() => Ui.Controls<System.Windows.Forms.ToolStrip>(ratioBars).SelectMany(t => t.Items.OfType<System.Windows.Forms.ToolStripItem>()).Single(i => i.Text == "Data Visualization...").PerformClick());
                Assert.Equal(DataVisualizationSettings.DisplayRatioType.Normalized, settings.DisplayRatio);
                Assert.Equal(liver - 1, settings.SampleOrder.IndexOf("Liver"));
                // With normalized display, the bars are the normalized ratios of the rows that are
                // not calibrators.
                Assert.Equal(model.StatisticalDataSource.Where(r => r.NormalizedRatio.HasValue && !r.IsCalibrator).Select(r => r.NormalizedRatio.Value).OrderBy(v => v), Bars(ratioBars));

                // The other views of the analysis.
                CqBarView cqBars = RelQuantHarness.ShowView<CqBarView>(analysis, "CqBars");
                // The bar data sit two private fields deep inside the view's chart control. There
                // is one bar group for each statistical row.
                var groups = Ui.Field<Telvimex.LC120.ControlKit.Charts.GroupBarChart>(Ui.Field<object>(cqBars, "chartControl"), "groupBarChart").BarData;
                Assert.Equal(model.StatisticalDataSource.Count, groups.Count());
                // Each view is shown by its name and must come back as the expected type.
                Assert.IsType<StandardCurves>(RelQuantHarness.ShowView<StandardCurves>(analysis, "StandardCurvesView"));
                Assert.IsType<MeltingPeaksView>(RelQuantHarness.ShowView<MeltingPeaksView>(analysis, "MeltingPeaksView"));
            });
        }

        /// <summary>Exports the grid through its context menu's Export into the file; returns the lines written.</summary>
        private static string[] Export(RelQuantHarness app, object grid, string path)
        {
            // The grid's private CreatePopupMenu builds the context menu, so its bar items exist
            // before the Export item is looked up.
            grid.GetType().GetMethod("CreatePopupMenu", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(grid, null);
            var export = Ui.Field<DevExpress.XtraBars.BarManager>(grid, "barManager").Items.Cast<DevExpress.XtraBars.BarItem>().Single(i => i.Name == "exportButtonItem");
            // When the save dialog shows, the harness answers it with the path, so the export
            // writes there and the file can be read back.
            new Ui().When(app.SaveDialogShown, () => app.SaveAs(path)).Run(() => export.PerformClick());
            // The callers expect one header line followed by one line per grid row.
            return File.ReadAllLines(path);
        }

        [Fact]
        public void ResultsAreSavedWithTheExperimentExportedBatchExportedAndReported()
        {
            RelQuantHarness.Run(app =>
            {
                string id = this.Open(app, "saved.lc96p");
                RelQuantView analysis = Create(app, id);
                RelQuantDataModel model = analysis.Presenter.DataModel;
                // Takes a snapshot of the normalized ratios before saving, to compare after
                // reopening. The key joins gene, sample and condition without a separator, and
                // ToDictionary throws on a duplicate key.
                Dictionary<string, double?> ratios = model.StatisticalDataSource.ToDictionary(r => r.GeneName + r.SampleName + r.Condition, r => r.NormalizedRatio);

                // Result table: the sample rows and the statistical rows, each through its grid's Export.
                ResultTable table = RelQuantHarness.ShownViews(analysis).OfType<ResultTable>().Single();
                Assert.Equal(1 + model.DataSource.Count, Export(app, Ui.Field<object>(table, "grdResult"), Path.Combine(this.folder, "samples.txt")).Length);
                Assert.Equal(1 + model.StatisticalDataSource.Count, Export(app, Ui.Field<object>(table, "grdStatistical"), Path.Combine(this.folder, "statistics.txt")).Length);

                // Batch export of the saved analysis data, per sample and statistical.
                IAnalysisModule module = app.RootWorkItem.WorkItems.Get("0B5D4600-F075-42C3-9E50-AE3DA3196744")
                    .Services.Get<IAnalysisModuleRegistration>().GetRegisteredAnalysisModules().Single(m => m.Id == "RelQuant");
                IAnalysisInstance instance = module.GetAnalysisInstances(id).Single();
                IBatchExportable exportable = (IBatchExportable)module;
                var rows = new Dictionary<string, DataTable>();
                // For each supported result type, the module defines the table's columns and then
                // fills the table from the experiment and the instance's serialized data. It must
                // report no errors and return the number of rows it added.
                foreach (IBatchResultType type in exportable.GetSupportedBatchResultTypes())
                {
                    var data = new DataTable();
                    exportable.UpdateResultTableDefinition(type, data);
                    var errors = new List<string>();
                    int count = exportable.Export(app.Experiment(id).GetDomainModelContainer(), "Expression", instance.GetSerializedData(), type, data, app.RootWorkItem.Services.Get<IGlobalConfigurationService>(), errors);
                    Assert.Empty(errors);
                    Assert.Equal(data.Rows.Count, count);
                    rows.Add(type.Name, data);
                }
                // The All Data table has one row per data-source row of the model.
                Assert.Equal(model.DataSource.Count, rows["Relative Quantification (All Data)"].Rows.Count);
                RelQuantStatisticalRow treated = model.StatisticalDataSource.Single(r => r.GeneName == "Gene A" && r.SampleName == "Liver" && r.Condition == "Treated");
                DataRow group = rows["Relative Quantification (Statistics Data)"].Rows.Cast<DataRow>().Single(r => (string)r["GeneName"] == "Gene A" && (string)r["SampleName"] == "Liver" && (string)r["ConditionName"] == "Treated");
                // The table holds the ratio as text, so it is compared with the default ToString
                // of the value, which follows the current culture.
                Assert.Equal(treated.NormalizedRatio.Value.ToString(), group["NormalizedRatio"]);

                // Report page.
                INavigationItem page = ((IReportProvider)instance).ReportAsHtml(this.folder, "report.html");
                Assert.Equal(new Uri(Path.Combine(this.folder, "report.html")), page.Uri);
                Assert.Contains("Liver", File.ReadAllText(Path.Combine(this.folder, "report.html")));

                // Saved with the experiment and restored on opening it again.
                app.Presenter.Save();
                app.Presenter.CloseExperiment(false);
                id = app.Open(Path.Combine(this.folder, "saved.lc96p"));
                // Exactly one analysis must come back with the reopened experiment.
                RelQuantView restored = app.RelQuantViews(id).Single();
                Ui.WaitUntil(() => restored.Presenter.DataModel != null && restored.Presenter.DataModel.IsInitialized);
                model = restored.Presenter.DataModel;
                Assert.True(model.GeneSettings.Single(g => g.GeneName == "Gene B").IsReference);
                Assert.True(model.Settings.SampleSettings.Single(s => s.SampleName == "Calibrator").IsRunCalibrator);
                Assert.True(model.Settings.ConditionSettings.Single(c => c.ConditionName == "Control").IsStudyCalibrator);
                // Every restored group must have the normalized ratio it had before saving; a
                // ratio that was null must still be null.
                Assert.All(model.StatisticalDataSource, r => Assert.Equal(ratios[r.GeneName + r.SampleName + r.Condition], r.NormalizedRatio));
            });
        }
    }
}
