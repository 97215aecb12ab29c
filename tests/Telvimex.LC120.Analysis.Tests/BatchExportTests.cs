/*
 * Runs the batch export wizard from the Tools menu over two saved files and checks the
 * tab-separated file it writes. One file holds a probe analysis laid out in four sections; the
 * other is a genotyping demo with no analysis. The Ui chain answers the wizard's stages in order:
 * result type, folder, files, analyses, the export's message box, and then closing the wizard.
 * Each test's temporary folder is created in the constructor and deleted with its files in
 * Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using LogicNP.FileViewControl;
using Telvimex.LC120.Analysis.BatchExporter;
using Telvimex.LC120.Analysis.BatchExporter.DataModel;
using Telvimex.LC120.Analysis.ModuleTests;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Shell.Demo;
using Xunit;

namespace Telvimex.LC120.Analysis.Tests
{
    public class BatchExportTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-batch-" + Guid.NewGuid().ToString("N"));

        public BatchExportTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        /// <summary>
        /// Single throws unless exactly one visible wizard button reads "Next &gt;".
        /// </summary>
        private static void Next(Form wizard)
        {
            Ui.Controls<WizardButton>(wizard).Single(b => b.Visible && b.Text == "Next >").PerformClick();
        }

        [Fact]
        public void WizardExportsTheTickedAnalysesOfTheChosenResultType()
        {
            ShellHarness.Run(app =>
            {
                IDefaultModelFactoryService factory = app.RootWorkItem.Services.Get<IDefaultModelFactoryService>();
                string id = app.Open(DemoExperimentGenerator.CreateQuantification(factory), Path.Combine(this.folder, "with probe.lc96p"));
                AnalysisHostTests.AddAnalysis(app.AnalysisView(id), "Probe Analysis", "Run 1");
                // The four-section layout is saved as the number that Export later writes to the
                // Layout column.
                Ui.Field<ToolStripMenuItem>(app.AnalysisView(id), "fourSectionsToolStripMenuItem").PerformClick();
                app.Presenter.Save();
                app.Presenter.CloseExperiment(false);
                // This experiment has no analyses, so only the first file can contribute an
                // analysis to the export.
                app.Open(DemoExperimentGenerator.CreateGenotyping(factory), Path.Combine(this.folder, "without.lc96p"));
                app.Presenter.Save();
                app.Presenter.CloseExperiment(false);
                string output = Path.Combine(this.folder, "export.txt");

                // The batch export is expected to offer its link on the start page.
                Assert.True(app.StartPageLink("Batch export of analysis results").Visible);
                BatchExportWizard wizard = null;
                new Ui()
                    .On<BatchExportWizard>(form =>
                    {
                        wizard = form;
                        // Each item is a module's result type, described by
                        // ProbeAnalysisModule.Name, which is the analysis name plus " Results".
                        // The Absent module is listed even though it can never perform an
                        // analysis.
                        RadioGroup types = Ui.Field<RadioGroup>(wizard, "analysisTypesRadioGroup");
                        var items = types.Properties.Items.Cast<DevExpress.XtraEditors.Controls.RadioGroupItem>().ToArray();
                        Assert.Contains("Absent Analysis Results", items.Select(i => i.Description));
                        types.EditValue = items.Single(i => i.Description == "Probe Analysis Results").Value;
                        Next(wizard);
                    })
                    .When(() => Ui.Controls<FileBrowser>(wizard).Any(), () => Ui.Controls<FileBrowser>(wizard).Single().SelectedDirectory = this.folder)
                    .When(() => Ui.Controls<FileView>(wizard).Any(v => v.Name != "filesToExportView" && v.ItemCount == 2), () =>
                    {
                        // This stage runs once the browsing view, not the list of files to export,
                        // shows both saved files from the folder set at the previous stage.
                        FileView browser = Ui.Controls<FileView>(wizard).Single(v => v.Name != "filesToExportView");
                        foreach (ListItem item in browser.Items)
                        {
                            item.Selected = true;
                        }
                        // Selecting every item and clicking Add copies them into FilesToExport.
                        Ui.Field<SimpleButton>(wizard, "addFilesSimpleButton").PerformClick();
                        Assert.Equal(new[] { "with probe.lc96p", "without.lc96p" }, wizard.FilesToExport.Select(f => f.Name).OrderBy(n => n));
                        Next(wizard);
                    })
                    .When(() => Ui.Field<CheckedListBoxControl>(wizard, "analysisCheckedListBoxControl").Enabled, () =>
                    {
                        CheckedListBoxControl analyses = Ui.Field<CheckedListBoxControl>(wizard, "analysisCheckedListBoxControl");
                        // Only the file with the probe analysis contributes an item. Its
                        // description joins the analysis name and the file name, and the item is
                        // expected to be ticked by default.
                        Assert.Equal(new[] { "Run 1 (with probe.lc96p)" }, analyses.Items.Cast<AnalysisBatchInformation>().Select(a => a.Description));
                        Assert.True(analyses.GetItemChecked(0));
                        wizard.OutputFilePath = output;
                        // Export raises the "Batch Export" message box, which is answered OK. The
                        // always-true When handler then closes the wizard.
                        Ui.Field<WizardButton>(wizard, "exportButton").PerformClick();
                    })
                    .Answer("Batch Export", "OK")
                    .When(() => true, () => wizard.Close())
                    .Run(() => app.ToolsMenuItem("Batch Export...").PerformClick());

                string[] lines = File.ReadAllLines(output);
                // The first three columns come from the exporter. Layout is added by
                // ProbeAnalysisModule.UpdateResultTableDefinition.
                Assert.Equal("File Name\tAnalysis Name\tPlate ID\tLayout", lines[0]);
                Assert.Single(lines.Skip(1));
                // Export returns one row per analysis. The Plate ID column is not checked.
                Assert.StartsWith("with probe.lc96p\tRun 1\t", lines[1]);
                // The test expects FourViews to be written as 4.
                Assert.EndsWith("\t4", lines[1]);
            });
        }
    }
}
