/*
 * Drives the analysis host of an open experiment through its real user interface inside the shell
 * harness, with the probe analysis modules as the analyses. Each test gets a fresh temporary
 * folder for its experiment files: the constructor creates it, and Dispose deletes it. AddAnalysis
 * answers the ChooseAnalysis dialog that the OpenNewAnalysisCommand raises. Record reads the one
 * analysis record of the experiment's one project. The three tests cover the life of an analysis
 * in one session, opening saved analysis data that holds a broken entry, and a save, close and
 * reopen round trip.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.Dialogs;
using Telvimex.LC120.Analysis.ModuleTests;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Shell.Demo;
using DevExpress.XtraTab;
using Xunit;

namespace Telvimex.LC120.Analysis.Tests
{
    public class AnalysisHostTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" form makes each test's folder name unique, so tests never share
        /// experiment files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-analysis-" + Guid.NewGuid().ToString("N"));

        public AnalysisHostTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // The delete is recursive, so the .lc96p files the test saved go with the folder.
            Directory.Delete(this.folder, true);
        }

        /// <summary>Adds an analysis of the module through the Add command and ChooseAnalysis.</summary>
        internal static void AddAnalysis(AnalysisView view, string moduleName, string tabName)
        {
            // The Ui registers a handler for the dialog and then runs the command that opens it.
            // Single throws if no radio button, or more than one, has the module's text, or if the
            // dialog has more than one text box.
            new Ui()
                .On<ChooseAnalysis>(dialog =>
                {
                    Ui.Controls<RadioButton>(dialog).Single(r => r.Text == moduleName).Checked = true;
                    Ui.Controls<TextBox>(dialog).Single().Text = tabName;
                    Ui.Field<Button>(dialog, "btnOk").PerformClick();
                })
                .Run(() => view.Presenter.WorkItem.Commands["OpenNewAnalysisCommand"].Execute());
        }

        /// <summary>
        /// The Single calls throw unless the experiment has exactly one project with exactly one
        /// analysis.
        /// </summary>
        internal static DimAnalysis Record(ShellHarness app, string experimentId)
        {
            return app.Experiment(experimentId).GetDomainModel().DimProject.Single().DimAnalysis.Single();
        }

        [Fact]
        public void AnalysisIsAddedRenamedLaidOutSetUpAndClosed()
        {
            ShellHarness.Run(app =>
            {
                string id = app.Open(DemoExperimentGenerator.CreateQuantification(app.RootWorkItem.Services.Get<IDefaultModelFactoryService>()), Path.Combine(this.folder, "run.lc96p"));
                AnalysisView view = app.AnalysisView(id);
                // Finds the "Probe" instance among the modules registered with the analysis host's
                // work item, so the test can reach the views it opens.
                ProbeAnalysisModule probe = app.RootWorkItem.WorkItems.Get("0B5D4600-F075-42C3-9E50-AE3DA3196744")
                    .Services.Get<Interface.Services.IAnalysisModuleRegistration>().GetRegisteredAnalysisModules().OfType<ProbeAnalysisModule>().Single(m => m.Id == "Probe");

                new Ui()
                    .On<ChooseAnalysis>(dialog =>
                    {
                        // The program's own analysis modules are offered beside the probes.
                        var choices = Ui.Controls<RadioButton>(dialog).ToDictionary(r => r.Text, r => r.Enabled);
                        // The Absent module's predicate always returns false, so its choice is
                        // offered but disabled. The Probe choice is expected to be enabled for the
                        // quantification demo experiment.
                        Assert.False(choices["Absent Analysis"]);
                        Assert.True(choices["Probe Analysis"]);
                        // Before any choice, the proposed tab name is expected to be the
                        // alphabetically first enabled choice. Checking Probe then changes it to
                        // that choice's text.
                        Assert.Equal(choices.Where(c => c.Value).Select(c => c.Key).OrderBy(k => k).First(), dialog.TabName);
                        Ui.Controls<RadioButton>(dialog).Single(r => r.Text == "Probe Analysis").Checked = true;
                        Assert.Equal("Probe Analysis", dialog.TabName);
                        Ui.Controls<TextBox>(dialog).Single().Text = "Run 1";
                        Ui.Field<Button>(dialog, "btnOk").PerformClick();
                    })
                    .Run(() => view.Presenter.WorkItem.Commands["OpenNewAnalysisCommand"].Execute());

                // After one add, the probe module holds exactly one view.
                ProbeView analysis = probe.Views.Single();
                Assert.Equal("Run 1", view.AnalysisWorkspace.SelectedTabPage.Text);
                Assert.Same(analysis, view.AnalysisWorkspace.ActiveSmartPart);
                Assert.Equal("Probe", Record(app, id).Type);
                // The new analysis is expected to mark its module dirty in the experiment
                // controller, keyed by the analysis id.
                Assert.True(app.Experiment(id).IsModuleDirty(analysis.AnalysisId));
                // ProbeView.ManageContextSensitiveToolBar adds the "Probe" button, which must sit
                // between Add Analysis and Delete Analysis at the end of the tool bar.
                Assert.Equal(new[] { "Add Analysis", "Probe", "Delete Analysis" }, app.ToolBar().Skip(app.ToolBar().Length - 3));

                new Ui()
                    .On<RenameDialog>(dialog =>
                    {
                        dialog.NewName = "Renamed";
                        Ui.Field<Button>(dialog, "btnOk").PerformClick();
                    })
                    .Run(() => Ui.Field<ToolStripMenuItem>(view, "renameToolStripMenuItem").PerformClick());
                Assert.Equal("Renamed", view.AnalysisWorkspace.SelectedTabPage.Text);
                Assert.Equal("Renamed", Record(app, id).Name);

                // The layout menu items are expected to reach the active view's section handlers.
                // ViewsCount shows which handler ran.
                Ui.Field<ToolStripMenuItem>(view, "fourSectionsToolStripMenuItem").PerformClick();
                Assert.Equal(ViewsCount.FourViews, analysis.ViewsCount);
                Ui.Field<ToolStripMenuItem>(view, "oneSectionToolStripMenuItem").PerformClick();
                Assert.Equal(ViewsCount.OneView, analysis.ViewsCount);

                Ui.Field<ToolStripMenuItem>(view, "analysisSettings").PerformClick();
                // SettingsShown counts ShowSettingsDialog calls, so exactly one call must have
                // reached the view.
                Assert.Equal(1, analysis.SettingsShown);

                // A right-click on the header of a tab that is not the selected one: its menu closes that tab.
                AddAnalysis(view, "Probe Analysis", "Run 2");
                XtraTabControl tabs = view.AnalysisWorkspace;
                // After AddAnalysis, Run 2 is the selected tab. This scans pixel columns at y = 5
                // with CalcHitInfo until it hits the header of tab 0, which is Run 1.
                Point header = Enumerable.Range(0, tabs.Width).Select(x => new Point(x, 5)).First(p => tabs.CalcHitInfo(p).Page == tabs.TabPages[0]);
                foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
                {
                    // OnMouseDown and OnMouseUp are protected, so they are called by reflection.
                    // Together they make a right click at that header point.
                    typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tabs, new object[] { new MouseEventArgs(MouseButtons.Right, 1, header.X, header.Y, 0) });
                }
                // The confirmation titled "Close Analysis" is answered Yes. The right-clicked tab
                // (Run 1, the first view) must close, not the selected one, so Run 2 stays
                // selected.
                new Ui()
                    .Answer("Close Analysis", "Yes")
                    .Run(() => Ui.Field<ToolStripMenuItem>(view, "closeActiveAnalysisToolStripMenuItem").PerformClick());
                Assert.True(analysis.IsDisposed);
                Assert.Equal("Run 2", view.AnalysisWorkspace.SelectedTabPage.Text);

                // The command closes Run 2, the remaining analysis. Afterwards there must be no
                // views, no tab pages and no analysis records.
                new Ui()
                    .Answer("Close Analysis", "Yes")
                    .Run(() => view.Presenter.WorkItem.Commands["CloseAnalysisCommand"].Execute());
                Assert.Empty(probe.Views);
                Assert.True(analysis.IsDisposed);
                Assert.Empty(view.AnalysisWorkspace.TabPages);
                Assert.Empty(app.Experiment(id).GetDomainModel().DimProject.Single().DimAnalysis);
            });
        }

        [Fact]
        public void SavedAnalysisWithoutValidIdIsReportedAndTheOthersOpen()
        {
            ShellHarness.Run(app =>
            {
                // Writes the host's saved data directly, with two instances. The first instance's
                // id is not a Guid.
                DomainModelContainer experiment = DemoExperimentGenerator.CreateQuantification(app.RootWorkItem.Services.Get<IDefaultModelFactoryService>());
                XmlDocument document = new XmlDocument();
                document.LoadXml("<analysisData>"
                    + "<analysisInstance id='not a guid' name='Broken' type='Probe'><instanceData><probe layout='1' /></instanceData></analysisInstance>"
                    + "<analysisInstance id='" + Guid.NewGuid() + "' name='Kept' type='Probe'><instanceData><probe layout='2' /></instanceData></analysisInstance>"
                    + "</analysisData>");
                // The whole analysisData element goes in as general data under the "Analysis"
                // module name for the experiment.
                experiment.WriteModuleData(experiment.Experiment.ExperimentId, "Analysis", new ModuleData { GeneralData = new[] { document.DocumentElement } });

                AnalysisView view = null;
                // Opening must report the broken instance in an "Error" box, which the handler
                // dismisses. The view is captured inside the lambda because Run is what executes
                // it.
                new Ui()
                    .Answer("Error", "OK")
                    .Run(() => view = app.AnalysisView(app.Open(experiment, Path.Combine(this.folder, "damaged.lc96p"))));

                Assert.Equal("Kept", view.AnalysisWorkspace.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().Single().Text);
                // ProbeAnalysisModule.AddAnalysis casts Kept's layout attribute 2 to ViewsCount,
                // and the test expects that to be TwoViews.
                Assert.Equal(ViewsCount.TwoViews, ((ProbeView)view.AnalysisWorkspace.ActiveSmartPart).ViewsCount);
            });
        }

        [Fact]
        public void AnalysesAreSavedWithTheExperimentAndRestoredOnReopening()
        {
            ShellHarness.Run(app =>
            {
                string path = Path.Combine(this.folder, "run.lc96p");
                string id = app.Open(DemoExperimentGenerator.CreateQuantification(app.RootWorkItem.Services.Get<IDefaultModelFactoryService>()), path);
                AnalysisView view = app.AnalysisView(id);
                AddAnalysis(view, "Probe Analysis", "Run 1");
                // This acts on Run 1, the only analysis so far. Run 2 keeps ProbeView's default of
                // OneView.
                Ui.Field<ToolStripMenuItem>(view, "fourSectionsToolStripMenuItem").PerformClick();
                AddAnalysis(view, "Probe Analysis", "Run 2");
                // The ids are taken in record order. After reopening they are compared with the
                // records sorted by name, so this expects Run 1 to come first.
                Guid[] ids = app.Experiment(id).GetDomainModel().DimProject.Single().DimAnalysis.Select(a => a.ID).ToArray();

                // Save stores what GetInstanceData returns: the layout and the fixed result "42".
                // The file is then closed without prompting and loaded again. The experiment id is
                // read again from the presenter.
                app.Presenter.Save();
                app.Presenter.CloseExperiment(false);
                app.Presenter.LoadFile(path);
                id = app.Presenter.ActiveExperimentId;
                view = app.AnalysisView(id);

                Assert.Equal(new[] { "Run 1", "Run 2" }, view.AnalysisWorkspace.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().Select(p => p.Text));
                ProbeView[] analyses = view.AnalysisWorkspace.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().Select(p => p.Controls.OfType<ProbeView>().Single()).ToArray();
                Assert.Equal(ViewsCount.FourViews, analyses[0].ViewsCount);
                Assert.Equal(ViewsCount.OneView, analyses[1].ViewsCount);
                // RestoredResult comes back from the calculated data that GetInstanceData wrote.
                Assert.All(analyses, a => Assert.Equal("42", a.RestoredResult));
                DimAnalysis[] records = app.Experiment(id).GetDomainModel().DimProject.Single().DimAnalysis.OrderBy(a => a.Name).ToArray();
                Assert.Equal(ids, records.Select(a => a.ID));
                Assert.All(records, a => Assert.Equal("Probe", a.Type));
                // Restoring saved analyses must not mark the reopened experiment as changed.
                Assert.False(app.Experiment(id).IsDirty);
            });
        }
    }
}
