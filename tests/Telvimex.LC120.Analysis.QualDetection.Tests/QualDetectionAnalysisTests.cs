using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Telvimex.LC120.Analysis.BatchExporter.Interface;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.Interface.Services;
using Telvimex.LC120.Analysis.ModuleTests;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Analysis.QualDetection.Dialogs;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Shell.Demo;
using Telvimex.LC120.Reports.Interface;
using Xunit;

namespace Telvimex.LC120.Analysis.QualDetection.Tests
{
    /// <summary>
    /// The Qual Detection analysis in the program, on the demo experiments (FAM and VIC in every
    /// well). Genotyping demo: allele 1 (FAM) is absent from every third sample, allele 2 (VIC)
    /// from another third, both are present in the rest; no-template controls in H9-H12 (one
    /// replicate group). Quantification demo: gene A (FAM) standards, unknowns and no-template
    /// controls, gene B (VIC) in every well but the controls.
    /// </summary>
    public class QualDetectionAnalysisTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-qd-" + Guid.NewGuid().ToString("N"));

        public QualDetectionAnalysisTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        /// <summary>Answers the internal control dye picker: the dye given, or no dye (the internal controls are set per gene).</summary>
        private static Ui PickInternalControlDye(string dye)
        {
            return new Ui().On<QualDetectionDyePicker>(picker =>
            {
                Ui.Field<CheckEdit>(picker, "useDefaultAssignmentCheckEdit").Checked = dye != null;
                if (dye != null)
                {
                    RadioGroup dyes = Ui.Field<RadioGroup>(picker, "dyesRadioGroup");
                    dyes.SelectedIndex = dyes.Properties.Items.Cast<DevExpress.XtraEditors.Controls.RadioGroupItem>().ToList().FindIndex(i => (string)i.Value == dye);
                }
                Ui.Field<SimpleButton>(picker, "btnOk").PerformClick();
            });
        }

        private static QualDetectionView Created(QualDetectionHarness app, string experimentId)
        {
            QualDetectionView analysis = app.QualDetectionViews(experimentId).Last();
            Ui.WaitUntil(() => analysis.Presenter.DataModel != null && analysis.Presenter.DataModel.IsInitialized);
            return analysis;
        }

        private string OpenGenotyping(QualDetectionHarness app, string name)
        {
            // Each allele probe as a target of its own: "Allele 1" (FAM) and "Allele 2" (VIC).
            DomainModelContainer experiment = DemoExperimentGenerator.CreateGenotyping(app.RootWorkItem.Services.Get<IDefaultModelFactoryService>());
            foreach (DimGene gene in experiment.Experiment.DimProject.DimGene)
            {
                gene.TargetId = gene.DimCategory.Name == "FAM" ? "Allele 1" : "Allele 2";
            }

            return app.Open(experiment, Path.Combine(this.folder, name));
        }

        private static QualDetectionDataSource Well(QualDetectionDataModel model, string position, string dye)
        {
            return model.DataSource.Single(d => d.Position == position && d.Dye == dye);
        }

        /// <summary>
        /// Changes the gene settings in the analysis settings dialog, opened from the analysis tab's
        /// menu of the analysis host, and presses OK.
        /// </summary>
        private static void ChangeSettings(QualDetectionHarness app, string experimentId, Action<List<QualDetectionGeneSettings>> change)
        {
            AnalysisView host = app.AnalysisView(experimentId);
            new Ui().On<SettingsForm>(dialog =>
            {
                var genes = (BindingSource)Ui.Field<object>(dialog, "qualDetectionGeneSettingsBindingSource");
                change(genes.Cast<QualDetectionGeneSettings>().ToList());
                Ui.Field<SimpleButton>(dialog, "btnOk").PerformClick();
            }).Run(() => host.GetType().GetMethod("AnalysisSettingsClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(host, new object[] { null, EventArgs.Empty }));
        }

        [Fact]
        public void AnalysisIsCreatedWithTheInternalControlDyePicked()
        {
            QualDetectionHarness.Run(app =>
            {
                string id = app.Open(DemoExperimentGenerator.CreateQuantification(app.RootWorkItem.Services.Get<IDefaultModelFactoryService>()), Path.Combine(this.folder, "quantification.lc96p"));

                app.AddAnalysis(id, "Cancelled", new Ui().On<QualDetectionDyePicker>(picker => Ui.Field<SimpleButton>(picker, "btnCancel").PerformClick()));
                Assert.Empty(app.QualDetectionViews(id));

                app.AddAnalysis(id, "Detection", PickInternalControlDye("VIC"));
                QualDetectionView analysis = Created(app, id);
                QualDetectionDataModel model = analysis.Presenter.DataModel;
                Assert.Equal("VIC", model.InternalControlDye);
                Assert.Equal(192, model.DataSource.Count);
                Assert.All(model.DataSource, d => Assert.Equal(d.Dye == "VIC" ? GeneType.InternalControl : GeneType.Target, d.GeneType));
                Assert.Equal(
                    new[] { typeof(AmplificationFluorescenceCycle), typeof(HeatMapView), typeof(CombinedCallHeatMapView), typeof(ResultTableView) },
                    QualDetectionHarness.ShownViews(analysis).Select(v => v.GetType()));

                // Standards and unknowns of gene A are positive with the positive gene B of their well.
                QualDetectionDataSource unknown = model.DataSource.First(d => d.Dye == "FAM" && d.SampleType == SampleType.Unknown.GetDescription());
                Assert.Equal(CallValues.Positive, unknown.Call);
                Assert.Equal(CombinedResult.Positive, unknown.CombinedResult);
            });
        }

        [Fact]
        public void CallsFollowTheThresholdsAndCombineWithTheInternalControl()
        {
            QualDetectionHarness.Run(app =>
            {
                string id = this.OpenGenotyping(app, "genotyping.lc96p");
                app.AddAnalysis(id, "Detection", PickInternalControlDye("VIC"));
                QualDetectionView analysis = Created(app, id);
                QualDetectionDataModel model = analysis.Presenter.DataModel;

                // A1: allele 1 only, A3: allele 2 only, A2: both.
                Assert.Equal(CombinedResult.Positive, Well(model, "A1", "FAM").CombinedResult);
                Assert.Equal(CombinedResult.Negative, Well(model, "A3", "FAM").CombinedResult);
                Assert.Equal(CombinedResult.Positive, Well(model, "A2", "FAM").CombinedResult);
                Assert.All(model.DataSource.Where(d => d.SampleName == "NTC"), d => Assert.Null(d.CombinedResult));
                Assert.All(model.DataSource, d => Assert.Equal(FailureTypes.None, d.FailureType));

                // A maximum Cq between the Cq of A2 and A1: allele 1 of A1 turns negative, and with its
                // internal control negative too the well's result is invalid.
                double cqA1 = Well(model, "A1", "FAM").Cq.Value;
                double cqA2 = Well(model, "A2", "FAM").Cq.Value;
                Assert.True(cqA2 < cqA1);
                ChangeSettings(app, id, genes => genes.Single(g => g.GeneName == "Allele 1").CqMax = (cqA1 + cqA2) / 2);
                Assert.Equal(CallValues.Negative, Well(model, "A1", "FAM").Call);
                Assert.Null(Well(model, "A1", "FAM").Cq);
                Assert.Equal(CombinedResult.Invalid, Well(model, "A1", "FAM").CombinedResult);
                Assert.Equal(CallValues.Positive, Well(model, "A2", "FAM").Call);
                Assert.Equal(CombinedResult.Positive, Well(model, "A2", "FAM").CombinedResult);

                // The sample of A3 becomes a positive control in the experiment (as the sample editor
                // changes it): its negative allele 1 is a failure, and controls get no combined result.
                DimExperiment experiment = app.Experiment(id).GetDomainModel().DimProject.Single().DimExperiment.Single();
                DimReaction reaction = experiment.DimReaction.Single(r => r.DimPosition.Name == "3");
                reaction.DimCategory = app.Experiment(id).GetAvailableCategories().First(c => c.QualifierKey == (int)CategoryQualifier.SampleType && c.BusinessKey == (int)SampleType.PositiveControl);
                app.Experiment(id).DomainModelChanged(null, ScopeOfChanges.Any);
                System.Windows.Forms.Application.DoEvents();

                Assert.Equal("VIC", model.InternalControlDye);
                Assert.Equal(FailureTypes.PosIsNegative, Well(model, "A3", "FAM").FailureType);
                Assert.Null(Well(model, "A3", "FAM").CombinedResult);
                Assert.Equal(FailureTypes.None, Well(model, "A3", "VIC").FailureType);
                Assert.Equal(CombinedResult.Invalid, Well(model, "A1", "FAM").CombinedResult);
                Assert.Equal(CombinedResult.Negative, Well(model, "A6", "FAM").CombinedResult);
            });
        }

        [Fact]
        public void ResultsAreShownExportedReportedAndSavedWithTheExperiment()
        {
            QualDetectionHarness.Run(app =>
            {
                string id = this.OpenGenotyping(app, "saved.lc96p");
                app.AddAnalysis(id, "Detection", PickInternalControlDye("VIC"));
                QualDetectionView analysis = Created(app, id);
                QualDetectionDataModel model = analysis.Presenter.DataModel;
                IAnalysisModule module = app.RootWorkItem.WorkItems.Get("0B5D4600-F075-42C3-9E50-AE3DA3196744")
                    .Services.Get<IAnalysisModuleRegistration>().GetRegisteredAnalysisModules().Single(m => m.Id == "QualDetection");
                IAnalysisInstance instance = module.GetAnalysisInstances(id).Single();

                // The two heat maps: the calls (and Cq, EPF, failures) per dye, and the combined results.
                UserControl[] views = QualDetectionHarness.ShownViews(analysis);
                HeatMapType calls = views.OfType<HeatMapView>().Single().HeatMap.DyeValueSelector.HeatMapType;
                Assert.Equal(HeatMapType.Cq | HeatMapType.Call | HeatMapType.Epf | HeatMapType.Failure, calls);
                Assert.Equal(HeatMapType.CombinedCall, views.OfType<CombinedCallHeatMapView>().Single().HeatMap.DyeValueSelector.SelectedHeatMapType);

                // Result table: its context menu's Export, into the file the save dialog is given.
                string exported = Path.Combine(this.folder, "results.txt");
                object grid = Ui.Field<object>(views.OfType<ResultTableView>().Single(), "grdResult");
                grid.GetType().GetMethod("CreatePopupMenu", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(grid, null);
                var export = Ui.Field<DevExpress.XtraBars.BarManager>(grid, "barManager").Items.Cast<DevExpress.XtraBars.BarItem>().Single(i => i.Name == "exportButtonItem");
                new Ui().When(app.SaveDialogShown, () => app.SaveAs(exported)).Run(() => export.PerformClick());
                string[] lines = File.ReadAllLines(exported);
                Assert.Equal(1 + 192, lines.Length);
                int combined = Array.IndexOf(lines[0].Split('\t'), "Combined Result");
                Assert.Equal(new[] { "N/A", "Negative", "Positive" }, lines.Skip(1).Select(l => l.Split('\t')[combined]).Distinct().OrderBy(t => t));

                // Batch export of the saved analysis data.
                IBatchExportable exportable = (IBatchExportable)module;
                IBatchResultType type = exportable.GetSupportedBatchResultTypes().Single();
                var table = new DataTable();
                exportable.UpdateResultTableDefinition(type, table);
                var errors = new List<string>();
                int count = exportable.Export(app.Experiment(id).GetDomainModelContainer(), "Detection", instance.GetSerializedData(), type, table, app.RootWorkItem.Services.Get<IGlobalConfigurationService>(), errors);
                Assert.Empty(errors);
                Assert.Equal(192, count);
                DataRow a3 = table.Rows.Cast<DataRow>().Single(r => (string)r["Position"] == "A3" && (string)r["Dye"] == "FAM");
                Assert.Equal("Negative", a3["Call"]);
                Assert.Equal("Negative", a3["CombinedResult"]);
                Assert.Equal("Target", a3["GeneType"]);
                Assert.Equal("N/A", table.Rows.Cast<DataRow>().First(r => (string)r["SampleName"] == "NTC")["CombinedResult"]);

                // Report page.
                INavigationItem page = ((IReportProvider)instance).ReportAsHtml(this.folder, "report.html");
                string html = File.ReadAllText(Path.Combine(this.folder, "report.html"));
                Assert.Contains("Qual Detection", html);
                Assert.Contains("Internal control dye: VIC", html);
                Assert.Contains("Combined Result", html);
                // The amplification curves and five heat maps of each dye (the four of the heat map view and the combined results).
                Assert.Equal(1 + 2 * 5, Directory.GetFiles(Path.Combine(this.folder, "report_files"), "*.png").Length);
                Assert.Equal(new Uri(Path.Combine(this.folder, "report.html")), page.Uri);

                // Saved with the experiment, with a threshold and the failures heat map, and read back as it was.
                ChangeSettings(app, id, genes => genes.Single(g => g.GeneName == "Allele 1").CqMax = 23);
                Ui.Controls<RadioButton>(views.OfType<HeatMapView>().Single()).Single(r => r.Text == "Failure").PerformClick();
                Dictionary<string, CombinedResult?> results = model.DataSource.ToDictionary(d => d.Position + d.Dye, d => d.CombinedResult);
                app.Presenter.Save();
                app.Presenter.CloseExperiment(false);
                id = app.Open(Path.Combine(this.folder, "saved.lc96p"));

                model = Created(app, id).Presenter.DataModel;
                Assert.Equal("VIC", model.InternalControlDye);
                Assert.Equal(23, model.GeneSettings.Single(g => g.GeneName == "Allele 1").CqMax);
                Assert.All(model.DataSource, d => Assert.Equal(results[d.Position + d.Dye], d.CombinedResult));
                Assert.Equal(GeneType.InternalControl, Well(model, "A1", "VIC").GeneType);
                // The analysis was restored while the Analysis tab was hidden: the heat map keeps its
                // saved choice, and closing finds nothing changed.
                Assert.Equal(HeatMapType.Failure, QualDetectionHarness.ShownViews(Created(app, id)).OfType<HeatMapView>().Single().HeatMap.DyeValueSelector.SelectedHeatMapType);
                app.Experiment(id).WorkItem.FireEventInDescendants("topic://ExperimentCommit", this, new EventArgs<string>(id));
                Assert.False(app.Experiment(id).IsDirty);
            });
        }

        [Fact]
        public void WithoutADyeTheInternalControlsAreTheGenesSetInTheSettings()
        {
            QualDetectionHarness.Run(app =>
            {
                string id = this.OpenGenotyping(app, "genes.lc96p");
                app.AddAnalysis(id, "Detection", PickInternalControlDye(null));
                QualDetectionView analysis = Created(app, id);
                QualDetectionDataModel model = analysis.Presenter.DataModel;
                Assert.Null(model.InternalControlDye);
                Assert.All(model.DataSource, d => Assert.Null(d.GeneType));
                Assert.All(model.DataSource, d => Assert.Null(d.CombinedResult));

                ChangeSettings(app, id, genes => genes.Single(g => g.GeneName == "Allele 1").InternalControl = "Allele 2");
                Assert.All(model.DataSource, d => Assert.Equal(d.GeneName == "Allele 2" ? GeneType.InternalControl : GeneType.Target, d.GeneType));
                Assert.Equal(CombinedResult.Positive, Well(model, "A1", "FAM").CombinedResult);
                Assert.Equal(CombinedResult.Negative, Well(model, "A3", "FAM").CombinedResult);

                // A gene named as its own internal control keeps none.
                ChangeSettings(app, id, genes => genes.Single(g => g.GeneName == "Allele 2").InternalControl = "Allele 2");
                Assert.Null(model.GeneSettings.Single(g => g.GeneName == "Allele 2").InternalControl);
            });
        }
    }
}
