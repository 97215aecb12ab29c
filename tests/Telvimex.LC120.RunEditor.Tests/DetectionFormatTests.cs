/*
 * Opens a default experiment in the test application and presses the run editor's detection format
 * button. A UiScript step then works the dialog: it ticks two dyes in channel 2 and switches to a
 * manual integration time, then types a time beyond the limit and one within it for channel 1
 * before pressing OK. After the run, the test checks the run editor's dye labels, the experiment's
 * detection format facts and that no message was shown.
 */
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Xunit;

namespace Telvimex.LC120.RunEditor.Tests
{
    public class DetectionFormatTests
    {
        /// <summary>
        /// The grid is found by its control name; its MainView is cast to GridView, so a grid using
        /// another view type throws here.
        /// </summary>
        private static GridView Grid(DetectionFormatDialog dialog, string name)
        {
            return (GridView)UiScript.Controls<GridControl>(dialog).Single(g => g.Name == name).MainView;
        }

        /// <summary>Ticks the row's check box as a click in the grid does (through its in-place editor).</summary>
        private static void Tick(GridView view, int row)
        {
            // The cell is focused and its in-place editor opened, and the value is set on that
            // editor, as a click would; CloseEditor then posts the value to the row.
            view.FocusedRowHandle = row;
            view.FocusedColumn = view.Columns["Selected"];
            view.ShowEditor();
            view.ActiveEditor.EditValue = true;
            view.CloseEditor();
        }

        [Fact]
        public void DyesPerChannelAndIntegrationTimeWithinLimitsReachTheExperiment()
        {
            TestApplication.Run((root, shell) =>
            {
                // Set inside the dialog step and asserted only after ui.Run has returned.
                decimal corrected = 0;
                var ui = new UiScript().On<DetectionFormatDialog>(dialog =>
                {
                    // channel 2: VIC, then HEX of the same wave length in its place
                    GridView channel2 = Grid(dialog, "gridChannel2");
                    Tick(channel2, 0);
                    // Row 1 ticked after row 0; the later label check expects HEX to stand in
                    // channel 2 in place of VIC.
                    Tick(channel2, 1);

                    // manual integration time typed: 20 s is beyond the limit of 10 s and becomes 10 s, 2.5 s is taken
                    UiScript.Controls<RadioGroup>(dialog).Single().EditValue = 2;
                    GridView channel1 = Grid(dialog, "gridChannel1");
                    channel1.FocusedRowHandle = 0;
                    channel1.FocusedColumn = channel1.Columns["IntegrationTime"];
                    channel1.ShowEditor();
                    // Typing into the spin editor's inner TextBox makes the value go through
                    // parsing and validation as user input does.
                    System.Windows.Forms.TextBox box = UiScript.Controls<System.Windows.Forms.TextBox>(channel1.ActiveEditor).Single();
                    box.Text = "20";
                    // DoValidate applies the limit while the editor stays open, so the corrected
                    // value (20 down to 10) can be read before the next text is typed.
                    channel1.ActiveEditor.DoValidate();
                    corrected = (decimal)channel1.ActiveEditor.EditValue;
                    box.Text = "2.5";
                    // PostEditor writes 2.5 into the row before CloseEditor; the fact check later
                    // expects FAM 2.5.
                    channel1.PostEditor();
                    channel1.CloseEditor();

                    UiScript.Controls<SimpleButton>(dialog).Single(b => b.Name == "btnOk").PerformClick();
                });
                DimExperiment experiment = null;
                RunEditorView view = null;
                ui.Run(() =>
                {
                    DomainModelContainer model = root.Services.Get<IDefaultModelFactoryService>().CreateDefaultModel();
                    experiment = model.Experiment;
                    view = RunEditorTests.RunEditor(shell, shell.Open(model));
                    UiScript.Controls<SimpleButton>(view).Single(b => b.Name == "btnDetectionFormat").PerformClick();
                });

                Assert.Equal(10m, corrected);
                Assert.Equal(new[] { "FAM", "HEX", "-", "-" }, Enumerable.Range(1, 4).Select(i => UiScript.Controls<LabelControl>(view).Single(l => l.Name == "lblDye" + i + "Name").Text).ToArray());
                // The facts are sorted by their text, so their stored order does not matter; each
                // entry reads dye name, integration time and the dynamic flag.
                Assert.Equal(new[] { "FAM 2.5 False", "HEX 1 False" }, experiment.FactDetectionFormat.Select(d => d.DimCategory.Name + " " + d.IntegrationTime + " " + d.IsDynamicIntegrationTime).OrderBy(x => x).ToArray());
                Assert.Empty(ui.Messages);
            });
        }
    }
}
