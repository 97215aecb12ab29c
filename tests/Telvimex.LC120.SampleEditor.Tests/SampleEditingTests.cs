/*
 * Edits samples both through the plate's multi-well property editor and through a table row
 * adapter, then saves, reopens and reads the values back. The first two wells of row A get
 * identical values, so after reloading they form one replicate group. The third well gets
 * different values and no group. An untouched well shows that the edits stayed within the wells
 * they were made on.
 */
using System;
using System.IO;
using System.Linq;
using Telvimex.LC120.SampleEditor.Controls;
using Telvimex.LC120.SampleEditor.Model;
using Xunit;
using SampleType = Telvimex.LC120.SampleEditor.Constants.SampleType;

namespace Telvimex.LC120.SampleEditor.Tests
{
    public class SampleEditingTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-samples-" + Guid.NewGuid().ToString("N"));

        public SampleEditingTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void SamplesEditedInPlateAndTableAreSavedWithTheExperiment()
        {
            TestShell.Run(shell =>
            {
                SampleView view = shell.NewExperiment();
                string experimentId = shell.LastExperimentId();
                SampleViewPresenter presenter = view.MyPresenter;
                IDyeAdapter fam = presenter.DetectionFormat.Single();
                // The first three wells of row A, in column order, so index 2 is the table-edited
                // well.
                ISample[] wells = presenter.Samples.Where(s => s.RowIndex == 0 && s.ColumnIndex < 3).OrderBy(s => s.ColumnIndex).ToArray();

                // Plate view: two wells selected, edited in the property editor.
                view.SelectSamples(wells.Take(2));
                // The editor's selection adapter applies each setter to both selected wells.
                MultipleSampleAdapter selection = Ui.Find<SamplePropertyEditor>(view).Samples;
                selection.Name = "Patient";
                selection.SampleType = (int)SampleType.Standard;
                selection.Condition = "Treated";
                selection.Note = "second draw";
                selection.PreparationNote = "diluted 1:10";
                selection.SetCommonReaction(fam, "GAPDH");
                selection.SetCommonGeneConcentration(fam, 250);

                // Table view: one row edited.
                ISampleRow row = SampleRowAdapter.CreateSampleRows(wells[2], presenter.DetectionFormat).Single();
                row.Name = "No template";
                row.Type = (int)SampleType.NTC;
                row.GeneName = "ACTB";

                // The edits must mark the experiment as changed before it is saved.
                Assert.True(shell.ExperimentController(experimentId).IsDirty);
                SampleViewPresenter reopened = shell.SaveAndReopen(experimentId, Path.Combine(this.folder, "edited.lc96u")).MyPresenter;

                ISample[] loaded = reopened.Samples.Where(s => s.RowIndex == 0 && s.ColumnIndex < 3).OrderBy(s => s.ColumnIndex).ToArray();
                foreach (ISample sample in loaded.Take(2))
                {
                    Assert.Equal("Patient", sample.Name);
                    Assert.Equal((int)SampleType.Standard, sample.Type);
                    Assert.Equal("Treated", sample.Condition);
                    Assert.Equal("second draw", sample.Note);
                    Assert.Equal("diluted 1:10", sample.PreparationNote);
                    IReaction reaction = sample.GetAllReactions().Single();
                    Assert.Equal("GAPDH", reaction.GeneName);
                    Assert.Equal(250, reaction.Concentration);
                    // Equal samples form a replicate group named after its first well.
                    Assert.Equal("A1", sample.Replicate.Position);
                }

                Assert.Equal("No template", loaded[2].Name);
                Assert.Equal((int)SampleType.NTC, loaded[2].Type);
                Assert.Equal("ACTB", loaded[2].GetAllReactions().Single().GeneName);
                // Its values differ from every other well, so it belongs to no replicate group.
                Assert.Null(loaded[2].Replicate);
                // A4 is row 0, column 3: 0 × 12 + 3 + 1 = 4, so its default name is unchanged.
                Assert.Equal("Sample 4", reopened.Samples.Single(s => s.Position == "A4").Name);
            });
        }
    }
}
