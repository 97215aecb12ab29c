/*
 * Drives the table view through a full round trip. It exports the sample list as tab-separated
 * text, puts an edited copy on the clipboard, pastes it with Ctrl+V, and accepts the preview
 * dialog before undoing. The paste is checked three times: inside the preview (merged row, changed
 * property marked, sample untouched), after accepting (only the edited samples changed), and after
 * the Undo command (names restored). The temporary folder is made per test instance and deleted by
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraTab;
using Telvimex.LC120.SampleEditor.Controls;
using Telvimex.LC120.SampleEditor.Model;
using Telvimex.LC120.SampleEditor.Views;
using Xunit;

namespace Telvimex.LC120.SampleEditor.Tests
{
    public class SampleListTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-lists-" + Guid.NewGuid().ToString("N"));

        public SampleListTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void ExportedListPastedBackAfterPreviewAndUndone()
        {
            TestShell.Run(shell =>
            {
                SampleView view = shell.NewExperiment();
                SampleViewPresenter presenter = view.MyPresenter;
                // The user works on the table view.
                Ui.Find<XtraTabControl>(view).SelectedTabPageIndex = 1;
                Application.DoEvents();
                TableView table = Ui.Find<TableView>(view);
                string file = Path.Combine(this.folder, "samples.txt");
                // The export uses tab separators and plain text mode, the form the paste below
                // reads back.
                table.ExportSampleList(file, new CsvExportOptions { Separator = "\t", TextExportMode = TextExportMode.Text, QuoteStringsWithSeparators = true, Encoding = Encoding.UTF8 });
                string exported = File.ReadAllText(file);
                Assert.Contains("Position\tSample Name\tGene Name", exported);
                Assert.Contains("\tSample 5\t", exported);

                // Only the names of A5 and A6 are edited; every other row is pasted back
                // unchanged.
                Clipboard.SetText(exported.Replace("\tSample 5\t", "\tImported 5\t").Replace("\tSample 6\t", "\tImported 6\t"));
                ISample a5 = presenter.Samples.Single(s => s.Position == "A5");
                ISampleRow previewed = null;
                string nameWhilePreviewed = null;
                // The answer is registered before the key press because the dialog is modal and
                // the press does not return until it closes. The timer fires inside the dialog's
                // message loop.
                Ui.WhenShown<PasteSamplesPreviewDialog>(dialog =>
                {
                    // The preview shows the merged rows, changed values marked; the samples are
                    // not changed yet.
                    previewed = ((IEnumerable<ISampleRow>)Ui.Find<GridControl>(dialog).DataSource).Single(r => r.Position == "A5");
                    nameWhilePreviewed = a5.Name;
                    dialog.AcceptButton.PerformClick();
                });
                // Ctrl+V reaches the grid through its OnKeyDown, as a keystroke would.
                Ui.PressKey(Ui.Find<GridControl>(table), Keys.Control | Keys.V);

                Assert.Equal("Imported 5", previewed.Name);
                // Only Name differs from the current sample, so it is the only property marked as
                // changed.
                Assert.Equal(new[] { "Name" }, previewed.ChangedProperties);
                Assert.Equal("Sample 5", nameWhilePreviewed);
                Assert.Equal("Imported 5", a5.Name);
                Assert.Equal("Imported 6", presenter.Samples.Single(s => s.Position == "A6").Name);
                Assert.Equal("Sample 7", presenter.Samples.Single(s => s.Position == "A7").Name);

                // One Undo restores both A5 and A6, so the whole paste is a single undo step.
                presenter.WorkItem.Commands["Undo"].Execute();
                Assert.Equal("Sample 5", a5.Name);
                Assert.Equal("Sample 6", presenter.Samples.Single(s => s.Position == "A6").Name);
            });
        }
    }
}
