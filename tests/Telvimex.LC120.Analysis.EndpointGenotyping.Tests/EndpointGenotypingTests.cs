using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telvimex.LC120.Analysis.BatchExporter.Interface;
using Telvimex.LC120.Analysis.EndpointGenotyping.Controls;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.Interface.Services;
using Telvimex.LC120.Analysis.ModuleTests;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Shell.Demo;
using Telvimex.LC120.Reports.Interface;
using Xunit;

namespace Telvimex.LC120.Analysis.EndpointGenotyping.Tests
{
    /// <summary>
    /// The Endpoint Genotyping analysis in the program, on the demo genotyping experiment: wells of
    /// one SNP assay with the allele 1 probe on FAM and the allele 2 probe on VIC; homozygous 1,
    /// heterozygous and homozygous 2 samples ((index * 7) % 3 = 0, 1, 2), no-template controls in
    /// the last four wells.
    /// </summary>
    public class EndpointGenotypingTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-epg-" + Guid.NewGuid().ToString("N"));

        public EndpointGenotypingTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        /// <summary>The demo genotyping experiment, both allele probes on one target (one SNP assay).</summary>
        private static DomainModelContainer Demo(EpgHarness app)
        {
            return DemoExperimentGenerator.CreateGenotyping(app.RootWorkItem.Services.Get<IDefaultModelFactoryService>());
        }

        private static EndpointGenotypingView Created(EpgHarness app, string experimentId)
        {
            EndpointGenotypingView analysis = app.EpgViews(experimentId).Last();
            Ui.WaitUntil(() => analysis.Presenter.DataModel != null && analysis.Presenter.DataModel.IsInitialized);
            return analysis;
        }

        /// <summary>The demo's genotype of a well: 0 allele 1 (FAM) only, 1 both, 2 allele 2 (VIC) only; -1 no template.</summary>
        private static int DemoGenotype(string position)
        {
            int index = (position[0] - 'A') * 12 + int.Parse(position.Substring(1)) - 1;
            return index >= 92 ? -1 : (index * 7) % 3;
        }

        /// <summary>Presses the left button at a point of the scatter plot (in data units), moves to another and lets go.</summary>
        private static void Drag(ScatterPlot scatterPlot, PointF from, PointF to)
        {
            ScatterPlotChart plot = Ui.Field<ScatterPlotChart>(scatterPlot, "chart");
            ChartFX.WinForms.Chart chart = Ui.Field<ChartFX.WinForms.Chart>(plot, "chart");
            Func<PointF, Point> pixel = p => new Point(chart.AxisX.ValueToPixel(p.X), chart.AxisY.ValueToPixel(p.Y));
            Ui.Drag(chart, pixel(from), pixel(to));
        }

        private static PointF AtAngle(double degrees, double distance)
        {
            return new PointF((float)(distance * Math.Cos(degrees * Math.PI / 180)), (float)(distance * Math.Sin(degrees * Math.PI / 180)));
        }

        [Fact]
        public void AnalysisIsCreatedForTwoDyes()
        {
            EpgHarness.Run(app =>
            {
                string id = app.Open(Demo(app), Path.Combine(this.folder, "genotyping.lc96p"));
                app.AddAnalysis(id, "Genotyping");
                EndpointGenotypingView analysis = Created(app, id);
                EndpointGenotypingDataModel model = analysis.Presenter.DataModel;
                Assert.Equal(new[] { "FAM", "VIC" }, model.DyesUsedInAnalysis);
                Assert.Equal(192, model.DataSource.Count);
                Assert.Equal(96, model.EndpointGenotypingSamples.Count);
                Assert.Equal(
                    new[] { typeof(AmplificationFluorescenceCycleView), typeof(EndpointFluorescenceView), typeof(HeatMapView), typeof(ResultTableView) },
                    EpgHarness.ShownViews(analysis).Select(v => v.GetType()));
            });
        }

        [Fact]
        public void WellsAreGenotypedOnTheScatterPlotByAngleAndDistanceAndGenotypesRenamed()
        {
            EpgHarness.Run(app =>
            {
                string id = app.Open(Demo(app), Path.Combine(this.folder, "genotyping.lc96p"));
                app.AddAnalysis(id, "Genotyping");
                EndpointGenotypingView analysis = Created(app, id);
                EndpointGenotypingDataModel model = analysis.Presenter.DataModel;
                string[] names = { "Homozygote FAM", "Heterozygote", "Homozygote VIC" };
                Func<EndpointGenotypingDataSource, string> expected = d => DemoGenotype(d.Position) < 0 ? "Negative" : names[DemoGenotype(d.Position)];
                Assert.All(model.DataSource, d => Assert.Equal(expected(d), d.Genotype));

                // Each point of the scatter plot: the endpoint fluorescence of FAM (x) and VIC (y) of a well.
                EndpointGenotypingSample a1 = model.EndpointGenotypingSamples.Single(s => s.Tooltip == "A1");
                Assert.Equal(model.DataSource.Single(d => d.Position == "A1" && d.Dye == "FAM").EPFCalculated, a1.EPF1);
                Assert.Equal(model.DataSource.Single(d => d.Position == "A1" && d.Dye == "VIC").EPFCalculated, a1.EPF2);

                // The threshold circle dragged beyond the heterozygous wells (distance about 15700 from the
                // origin), the first unknown area's lower edge below the FAM wells (about 3 degrees).
                ScatterPlot scatterPlot = Ui.Field<ScatterPlot>(EpgHarness.ShownViews(analysis).OfType<EndpointFluorescenceView>().Single(), "chart");
                EndpointGenotypingGene gene = model.EndpointGenotypingGenes.Single();
                Drag(scatterPlot, AtAngle(45, gene.ThresholdValue), AtAngle(45, 18000));
                Assert.InRange(gene.ThresholdValue, 17000, 19000);
                Drag(scatterPlot, AtAngle(26, 21000), AtAngle(2, 21000));
                Assert.InRange(gene.MarkArea1Angle1, 1, 2.5);
                names = new[] { "Unknown", "Negative", "Homozygote VIC" };
                Assert.All(model.DataSource, d => Assert.Equal(expected(d), d.Genotype));

                // That edge set back to 25 degrees in the Settings dialog: the FAM wells are homozygous again.
                // The threshold typed there as 16000 stays beyond the heterozygous wells.
                new Ui().On<SettingsForm>(dialog =>
                {
                    Ui.Field<DevExpress.XtraEditors.SpinEdit>(dialog, "spinEditValidDye1").Value = 25;
                    var threshold = Ui.Field<DevExpress.XtraEditors.SpinEdit>(dialog, "spinEditThreshold");
                    Ui.Controls<TextBox>(threshold).Single().Text = "16000";
                    threshold.DoValidate();
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(dialog, "btnOk").PerformClick();
                }).Run(() => analysis.Presenter.WorkItem.Commands["OpenAnalysisSettings"].Execute());
                names[0] = "Homozygote FAM";
                Assert.All(model.DataSource, d => Assert.Equal(expected(d), d.Genotype));

                // The genotype renamed in the result table: all wells of its group take the name.
                ResultTableView table = EpgHarness.ShownViews(analysis).OfType<ResultTableView>().Single();
                var grid = Ui.Field<Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridView>(table, "resultGridView");
                grid.FocusedRowHandle = grid.GetRowHandle(model.DataSource.IndexOf(model.DataSource.First(d => d.Genotype == "Homozygote VIC")));
                grid.FocusedColumn = grid.Columns["Genotype"];
                grid.ShowEditor();
                new Ui().On<GenotypeEditor>(editor =>
                {
                    Ui.Controls<DevExpress.XtraEditors.TextEdit>(editor).Single().Text = "T/T";
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(editor, "btnOk").PerformClick();
                }).Run(() => Ui.Pick((DevExpress.XtraEditors.PopupBaseEdit)grid.ActiveEditor, (string)Ui.Field<DevExpress.XtraEditors.Repository.RepositoryItemComboBox>(table, "repItemComboBoxGenotype").Items[0]));
                grid.CloseEditor();
                Assert.Equal("T/T", model.HomozygoteBDisplayName);
                names[2] = "T/T";
                Assert.All(model.DataSource, d => Assert.Equal(expected(d), d.Genotype));
            });
        }

        [Fact]
        public void ResultsAreSavedWithTheExperimentAndShownInHeatMapBatchExportAndReport()
        {
            EpgHarness.Run(app =>
            {
                string path = Path.Combine(this.folder, "saved.lc96p");
                string id = app.Open(Demo(app), path);
                app.AddAnalysis(id, "Genotyping");
                EndpointGenotypingView analysis = Created(app, id);
                EndpointGenotypingDataModel model = analysis.Presenter.DataModel;

                // The threshold circle dragged beyond the heterozygous wells: they become negative.
                ScatterPlot scatterPlot = Ui.Field<ScatterPlot>(EpgHarness.ShownViews(analysis).OfType<EndpointFluorescenceView>().Single(), "chart");
                Drag(scatterPlot, AtAngle(45, model.EndpointGenotypingGenes.Single().ThresholdValue), AtAngle(45, 18000));
                Assert.All(model.DataSource.Where(d => DemoGenotype(d.Position) == 1), d => Assert.Equal("Negative", d.Genotype));
                double threshold = model.EndpointGenotypingGenes.Single().ThresholdValue;
                Dictionary<string, string> genotypes = model.DataSource.ToDictionary(d => d.Position + d.Dye, d => d.Genotype);
                HeatMapView heatMap = EpgHarness.ShownViews(analysis).OfType<HeatMapView>().Single();
                Ui.Controls<RadioButton>(heatMap).Single(r => r.Text == "EPF").PerformClick();
                Ui.Controls<RadioButton>(heatMap).Single(r => r.Text == "VIC").PerformClick();

                app.Presenter.Save();
                app.Presenter.CloseExperiment(false);
                id = app.Open(path);
                EndpointGenotypingView restored = Created(app, id);
                model = restored.Presenter.DataModel;
                Assert.Equal("Genotyping", app.AnalysisView(id).AnalysisWorkspace.SelectedTabPage.Text);
                Assert.Equal(threshold, model.EndpointGenotypingGenes.Single().ThresholdValue, 6);
                Assert.All(model.DataSource, d => Assert.Equal(genotypes[d.Position + d.Dye], d.Genotype));
                // The saved heat map (EPF of VIC) is shown again, and closing finds nothing changed.
                DyeValueSelector selector = EpgHarness.ShownViews(restored).OfType<HeatMapView>().Single().HeatMap.DyeValueSelector;
                Assert.Equal(HeatMapType.Epf + " VIC", selector.SelectedHeatMapType + " " + selector.SelectedDye);
                app.Experiment(id).WorkItem.FireEventInDescendants("topic://ExperimentCommit", this, new EventArgs<string>(id));
                Assert.False(app.Experiment(id).IsDirty);

                // Batch export of the saved analysis data: the genotype of each well and dye.
                IAnalysisModule module = app.RootWorkItem.WorkItems.Get("0B5D4600-F075-42C3-9E50-AE3DA3196744")
                    .Services.Get<IAnalysisModuleRegistration>().GetRegisteredAnalysisModules().Single(m => m.Id == "EndpointGenotyping");
                IAnalysisInstance instance = module.GetAnalysisInstances(id).Single();
                IBatchExportable exportable = (IBatchExportable)module;
                IBatchResultType type = exportable.GetSupportedBatchResultTypes().Single();
                var data = new DataTable();
                exportable.UpdateResultTableDefinition(type, data);
                var errors = new List<string>();
                int count = exportable.Export(app.Experiment(id).GetDomainModelContainer(), "Genotyping", instance.GetSerializedData(), type, data, app.RootWorkItem.Services.Get<IGlobalConfigurationService>(), errors);
                Assert.Empty(errors);
                Assert.Equal(192, count);
                Assert.All(data.Rows.Cast<DataRow>(), r => Assert.Equal(genotypes[(string)r["Position"] + (string)r["Dye"]] ?? string.Empty, r["Genotype"].ToString()));

                // Report page: the result table and the pictures of the views (scatter plot, curves, heat maps).
                INavigationItem page = ((IReportProvider)instance).ReportAsHtml(this.folder, "report.html");
                string html = File.ReadAllText(Path.Combine(this.folder, "report.html"));
                Assert.Contains("Endpoint Genotyping", html);
                Assert.Contains("Homozygote VIC", html);
                Assert.True(Directory.GetFiles(Path.Combine(this.folder, "report_files"), "*.png").Length >= 3);
                Assert.Equal(new Uri(Path.Combine(this.folder, "report.html")), page.Uri);
            });
        }

        [Fact]
        public void AnEarlierCycleRegroupsTheScatterPlotOnlyAndAWellExcludedOnOneDyeIsExcludedOnBoth()
        {
            EpgHarness.Run(app =>
            {
                string id = app.Open(Demo(app), Path.Combine(this.folder, "rules.lc96p"));
                app.AddAnalysis(id, "Genotyping");
                EndpointGenotypingView analysis = Created(app, id);
                EndpointGenotypingDataModel model = analysis.Presenter.DataModel;
                Dictionary<string, string> genotypes = model.DataSource.ToDictionary(d => d.Position + d.Dye, d => d.Genotype);

                // Cycle 15, before any well amplifies: the points at that cycle lie within the
                // threshold circle; the wells keep their endpoint genotypes.
                ScatterPlot scatterPlot = Ui.Field<ScatterPlot>(EpgHarness.ShownViews(analysis).OfType<EndpointFluorescenceView>().Single(), "chart");
                CycleSelector cycleSelector = Ui.Field<CycleSelector>(scatterPlot, "cycleSelector");
                Ui.Field<DevExpress.XtraEditors.TrackBarControl>(cycleSelector, "trackBarControl").Value = 15;
                EndpointGenotypingGene gene = model.EndpointGenotypingGenes.Single();
                Ui.WaitUntil(() => gene.SelectedCycle == 15);
                Assert.All(model.EndpointGenotypingSamples, s => Assert.Equal(GroupType.NegativeControl, s.GroupType));
                Assert.All(model.EndpointGenotypingSamples.Where(s => DemoGenotype(s.Tooltip) >= 0), s => Assert.True(s.EPF1 < s.EPF1Calculated || s.EPF2 < s.EPF2Calculated));
                Assert.All(model.DataSource, d => Assert.Equal(genotypes[d.Position + d.Dye], d.Genotype));

                // The FAM graph of A1 excluded (as the result table's check box does): both graphs of
                // the well and its point are excluded and show no genotype.
                model.DataSource.Single(d => d.Position == "A1" && d.Dye == "FAM").Excluded = true;
                Application.DoEvents();
                Assert.All(model.DataSource.Where(d => d.Position == "A1"), d => { Assert.True(d.Excluded); Assert.Null(d.Genotype); Assert.Null(d.EPF); });
                Assert.True(model.EndpointGenotypingSamples.Single(s => s.Tooltip == "A1").Excluded);
                Assert.All(model.DataSource.Where(d => d.Position != "A1"), d => Assert.Equal(genotypes[d.Position + d.Dye], d.Genotype));

                // The cycle slider dragged to its right end: the last of the 45 cycles.
                TrackBar slider = Ui.Controls<TrackBar>(cycleSelector).Single();
                slider.Value = slider.Maximum;
                Assert.Equal("45", Ui.Field<DevExpress.XtraEditors.LabelControl>(cycleSelector, "lblCycleNr").Text);

                // The cycle slider dragged to its left end: cycle 1, before any well amplifies.
                slider.Value = slider.Minimum;
                Ui.WaitUntil(() => gene.SelectedCycle == 1);
                Assert.Equal("1", Ui.Field<DevExpress.XtraEditors.LabelControl>(cycleSelector, "lblCycleNr").Text);
                Assert.All(model.EndpointGenotypingSamples, s => Assert.Equal(GroupType.NegativeControl, s.GroupType));
            });
        }
    }
}
