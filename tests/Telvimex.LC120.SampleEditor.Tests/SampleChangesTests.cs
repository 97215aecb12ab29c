/*
 * Checks two ways the sample data changes in an open experiment. In the first test, wells are
 * cleared through the toolbar and then restored by one Undo command. In the second test, a dye is
 * added straight into the experiment's domain model, and the test checks that the presenter, every
 * sample, the saved reactions and the samples table all follow.
 */
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.SampleEditor.Model;
using Xunit;
using SampleType = Telvimex.LC120.SampleEditor.Constants.SampleType;

namespace Telvimex.LC120.SampleEditor.Tests
{
    public class SampleChangesTests
    {
        [Fact]
        public void ClearedWellsAreEmptyUntilUndone()
        {
            TestShell.Run(shell =>
            {
                SampleView view = shell.NewExperiment();
                SampleViewPresenter presenter = view.MyPresenter;
                // Row index 2, columns 0 to 3: four wells whose default names are 2 × 12 + 1 = 25
                // to 28.
                ISample[] wells = presenter.Samples.Where(s => s.RowIndex == 2 && s.ColumnIndex < 4).ToArray();
                view.SelectSamples(wells);

                Ui.Click(view, "btnClearWells");

                Assert.All(wells, s => Assert.True(s.IsEmpty()));
                Assert.All(wells, s => Assert.Equal((int)SampleType.EMPTY, s.Type));
                // A cleared well is no sample of the report.
                Assert.Equal(92, new ReportContext(presenter.Samples.Where(s => s.Type != 5), presenter.DetectionFormat).SampleRows.Count);

                // A single Undo reverses the whole clear, restoring names and reactions.
                presenter.WorkItem.Commands["Undo"].Execute();

                Assert.All(wells, s => Assert.False(s.IsEmpty()));
                Assert.Equal(new[] { "Sample 25", "Sample 26", "Sample 27", "Sample 28" }, wells.Select(s => s.Name).ToArray());
                Assert.All(wells, s => Assert.Equal("Target", s.GetAllReactions().Single().GeneName));
            });
        }

        [Fact]
        public void DyeAddedToTheDetectionFormatGetsDefaultReactionsSavedAsGraphs()
        {
            TestShell.Run(shell =>
            {
                SampleView view = shell.NewExperiment();
                SampleViewPresenter presenter = view.MyPresenter;
                var table = (GridView)Ui.Find<GridControl>(view, "samplesTableControl").MainView;
                int filtered = 0;
                // Counts every filter call made on the table while the dye is added.
                table.CustomRowFilter += (sender, e) => filtered++;
                // The same container the shell put into the experiment work item's state, so edits
                // here reach the sample editor.
                DomainModelContainer model = (DomainModelContainer)shell.Root.WorkItems.Get(shell.LastExperimentId()).State["ExperimentDomainModel"];
                DimCategory vic = model.AvailableCategories.Single(c => c.Name == "VIC");

                // The run editor adds a dye to the detection format.
                model.Experiment.FactDetectionFormat.Add(new FactDetectionFormat { DimCategory = vic, QuantFactor = 10, MeltFactor = 1, IntegrationTime = 1 });

                Assert.Equal(new[] { "FAM", "VIC" }, presenter.DetectionFormat.Select(d => d.Name).OrderBy(n => n).ToArray());
                Assert.All(presenter.Samples, s => Assert.Equal("Target", s[vic.BusinessKey.Value].GeneName));
                // Two graphs per reaction: one for the original dye and one for the added VIC.
                Assert.All(model.Experiment.DimReaction, r => Assert.Equal(2, r.FactGraph.Count));
                Assert.All(model.Experiment.DimReaction, r => Assert.Single(r.FactGraph, g => g.DimGene.DimCategory == vic && g.DimGene.TargetId == "Target"));
                // The table shows a row per well and dye, its rows filtered a few times over, not once per row added.
                Assert.Equal(96, Enumerable.Range(0, table.RowCount).Count(h => (string)table.GetRowCellValue(h, "Dye.Name") == "VIC"));
                // One row per well and dye: 96 × 2 = 192.
                Assert.Equal(192, table.RowCount);
                // Anywhere from 192 to 3 × 192 = 576 filter calls passes; a filter pass on each
                // added row would exceed that.
                Assert.InRange(filtered, 192, 3 * 192);
            });
        }
    }
}
