/*
 * Tests the raw data view by running the whole shell through ShellHarness. Each test saves the
 * recorded demo run to a file in its own temporary folder, opens the file, and then finds the
 * view's four panes through a private field and by searching the control tree. The helpers read
 * the panes, read the view id each pane shows from the user settings, and switch a pane's view
 * through its combo box as a user would. The tests check the default layout, that selecting wells
 * on the plate selects their curves in the charts, the hidden sample table columns, that the
 * layout is saved and restored with the experiment, and the HTML report page with its images.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telvimex.LC120.Infrastructure.Interface;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.Controls.Plate;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Reports.Interface;
using Xunit;

namespace Telvimex.LC120.RawData.Tests
{
    public class RawDataTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so the GUID gives each test its own folder and every
        /// test can write the same run.lc96p without a collision.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-rawdata-" + Guid.NewGuid().ToString("N"));

        public RawDataTests()
        {
            // The folder must exist before a test body saves the run file into it.
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes the report page and its raw_data_files image
            // folder.
            Directory.Delete(this.folder, true);
        }

        /// <summary>The four panes of the raw data view, upper left to lower right.</summary>
        private static Control[] Panes(RawDataView rawDataView)
        {
            // GetField returns null when the private field "views" is missing, so renaming that
            // field makes this line throw a NullReferenceException.
            return ShellHarness.Field<Array>(rawDataView.LayoutViewManager, "views").Cast<Control>().ToArray();
        }

        /// <summary>The ids of the views the four panes show.</summary>
        private static string[] Shown(RawDataView rawDataView)
        {
            UserConfigurationContainer layout = rawDataView.LayoutViewManager.GetUserSettings();
            // View1 to View4 line up with pane indexes 0 to 3, and the asserts below depend on
            // that order.
            return new[] { layout.View1UserSettingsContainer, layout.View2UserSettingsContainer, layout.View3UserSettingsContainer, layout.View4UserSettingsContainer }.Select(v => v.ShownViewId).ToArray();
        }

        /// <summary>Picks a view in the pane's list of views, as the user does.</summary>
        private static void Choose(Control pane, string title)
        {
            // Single throws unless the pane holds exactly one combo box, and the next line's
            // Single throws unless exactly one view has the title.
            ComboBoxEdit views = ShellHarness.Controls<ComboBoxEdit>(pane).Single();
            views.SelectedItem = views.Properties.Items.Cast<ViewInfo>().Single(v => v.Title == title);
            // Lets the pane swap in the new view's controls before the caller searches for them.
            Application.DoEvents();
        }

        [Fact]
        public void FourPanesOfferTheSixViewsAndPlateSelectionSelectsTheCurves()
        {
            ShellHarness.Run(app =>
            {
                string id = app.Open(app.RecordedRun(), Path.Combine(this.folder, "run.lc96p"));
                RawDataView rawDataView = app.RawDataView(id);

                Control[] panes = Panes(rawDataView);
                Assert.Equal(new[] { "FluorescenceTime", "IntegrationTimeId", "PlateViewId", "SampleTableId" }, Shown(rawDataView));
                Assert.Equal(
                    new[] { "Plate View", "Fluorescence Curves", "Melting Curves", "Amplification Curves", "Sample Table", "Integration Time" },
                    ShellHarness.Controls<ComboBoxEdit>(panes[0]).Single().Properties.Items.Cast<ViewInfo>().Select(v => v.Title));

                // The integration times of the run, by dye; the sample table holds every curve.
                GridView integrationTimes = (GridView)ShellHarness.Controls<GridControl>(panes[1]).Single().MainView;
                // Each grid row is joined into one string of program, dye and time, for example
                // "Amplification FAM 250".
                Assert.Equal(
                    new[] { "Amplification FAM 250", "Amplification VIC 350" },
                    Enumerable.Range(0, integrationTimes.RowCount).Select(r => string.Join(" ", new[] { "ProgramName", "DyeName", "IntegrationTime" }.Select(f => integrationTimes.GetRowCellDisplayText(r, f)))));
                Assert.Equal(192, ShellHarness.Controls<GridControl>(panes[3]).Single().MainView.RowCount);

                // After this switch, pane 0 shows fluorescence curves and pane 1 shows
                // amplification curves, which is why exactly two charts are expected.
                Choose(panes[1], "Amplification Curves");
                LcChart[] charts = ShellHarness.Controls<LcChart>(rawDataView).ToArray();
                Assert.Equal(2, charts.Length);
                // Each chart starts with an empty selection, so a chart that never raises
                // SelectionChanged fails the comparison below.
                var selected = charts.ToDictionary(c => c, c => new Guid[0]);
                foreach (LcChart chart in charts)
                {
                    // Each event overwrites the stored ids, so only the chart's latest selection
                    // counts.
                    chart.SelectionChanged += (s, e) => selected[(LcChart)s] = e.SelectedSeries.Select(d => d.Id).ToArray();
                }

                // The user picks wells A1 and B2 on the plate: both curves of each well are selected.
                Plate<RawDataSource> plate = ShellHarness.Controls<Plate<RawDataSource>>(panes[2]).Single();
                // Positions (0,0) and (1,1) are the wells whose model positions are named "1" and
                // "14". Counting row by row across 12 columns, B2 is number 14.
                plate.SelectCells(new[] { new PlatePosition(0, 0), new PlatePosition(1, 1) });
                Application.DoEvents();

                Guid[] wells = app.Experiment(id).GetDomainModelContainer().Experiment.DimRun.Single().FactGraph
                    .Where(g => g.DimReaction.DimPosition.Name == "1" || g.DimReaction.DimPosition.Name == "14").Select(g => g.ID).OrderBy(g => g).ToArray();
                // Two wells with two curves each gives 4 graph ids.
                Assert.Equal(4, wells.Length);
                foreach (LcChart chart in charts)
                {
                    // Both sides are sorted, so the order in which a chart lists its series does
                    // not matter.
                    Assert.Equal(wells, selected[chart].OrderBy(g => g));
                }
            });
        }

        [Fact]
        public void SampleTableOpensWithItsExtraColumnsHidden()
        {
            ShellHarness.Run(app =>
            {
                string id = app.Open(app.RecordedRun(), Path.Combine(this.folder, "run.lc96p"));
                GridView samples = (GridView)ShellHarness.Controls<GridControl>(Panes(app.RawDataView(id))[3]).Single().MainView;
                // The intersection is empty when none of these fields is a visible column, which
                // also holds for a field that has no column at all.
                Assert.Empty(samples.VisibleColumns.Select(c => c.FieldName).Intersect(new[] { "SampleType", "Concentration", "Dye", "Replicate", "Notes", "PreparationNote", "Number" }));
            });
        }

        [Fact]
        public void ChangedPaneAndSplitterAreSavedWithTheExperimentAndRestoredOnReopening()
        {
            // The path is kept outside the body so that the second Open reads the same file back.
            string path = Path.Combine(this.folder, "run.lc96p");
            ShellHarness.Run(app =>
            {
                string id = app.Open(app.RecordedRun(), path);
                Control[] panes = Panes(app.RawDataView(id));
                Choose(panes[0], "Melting Curves");
                Choose(panes[1], "Amplification Curves");
                SplitContainer topSplit = ShellHarness.Field<SplitContainer>(app.RawDataView(id).LayoutViewManager, "topSplit");
                // A quarter of the width should come back as a ratio near 0.25, inside the 0.2 to
                // 0.3 range asserted after reopening.
                topSplit.SplitterDistance = topSplit.Width / 4;

                app.Presenter.Save();
                // The module data stored under "RawData" is what carries the pane choices and
                // splitter ratio into the file.
                Assert.NotNull(app.Experiment(id).GetModuleData("RawData"));
                app.Presenter.CloseExperiment(false);

                // This overload only loads the file, so everything checked next comes from what
                // was saved.
                id = app.Open(path);
                Assert.Equal(new[] { "MeltingFluorescenceTime", "AmplificationFluorescenceCycle", "PlateViewId", "SampleTableId" }, Shown(app.RawDataView(id)));
                Assert.InRange(app.RawDataView(id).LayoutViewManager.GetUserSettings().SplitterPositions.TopSplitPositionRatio, 0.2f, 0.3f);
                // What was restored is what was saved (the sample table fitting its columns on load
                // is no change): closing finds nothing changed.
                app.Experiment(id).WorkItem.FireEventInDescendants("topic://ExperimentCommit", this, new Infrastructure.Interface.EventArgs<string>(id));
                // The commit event lets the modules write their state, and the experiment stays
                // clean only if the restored layout matches the saved one.
                Assert.False(app.Experiment(id).IsDirty);
            });
        }

        [Fact]
        public void RawDataPageHoldsTheRunsCurvesPlateIntegrationTimesAndSamples()
        {
            ShellHarness.Run(app =>
            {
                string id = app.Open(app.RecordedRun(), Path.Combine(this.folder, "run.lc96p"));
                // Single throws if no registered reportable module, or more than one, writes
                // raw_data.html.
                IReportableModule module = app.RootWorkItem.Services.Get<Infrastructure.Interface.Services.IModuleInformationProvider>()
                    .GetRegisteredModules().OfType<IReportableModule>().Single(m => m.ReportFileName == "raw_data.html");

                INavigationItem page = module.CreateReportHtml(id, this.folder, module.ReportFileName);

                Assert.Equal("RawData", page.Title);
                Assert.Equal((int)NavigationItemIndex.RawData, page.Index);
                // The page is written into the folder passed in, under the module's own report
                // file name.
                Assert.Equal(Path.Combine(this.folder, "raw_data.html"), page.Uri.LocalPath);
                string html = File.ReadAllText(page.Uri.LocalPath);
                foreach (string text in new[] { "Plate View", "Fluorescence Curves", "Amplification Curves", "Melting Curves - Melting", "Integration Time", "250", "350", "Std 1E+7", "Unknown 1", "NTC", "1.000E+7" })
                {
                    // Wrapping the text in > and < means it must be the whole content of an
                    // element, not part of a longer text.
                    Assert.Contains(">" + text + "<", html);
                }
                // The plate and the three charts as images beside the page.
                string[] images = Directory.GetFiles(Path.Combine(this.folder, "raw_data_files"), "*.png");
                // Four images are expected: the plate and three charts.
                Assert.Equal(4, images.Length);
                foreach (string image in images)
                {
                    using (Image bitmap = Image.FromFile(image))
                    {
                        // A width of 500 to 800 pixels is accepted for every image.
                        Assert.InRange(bitmap.Width, 500, 800);
                    }
                }
            });
        }
    }
}
