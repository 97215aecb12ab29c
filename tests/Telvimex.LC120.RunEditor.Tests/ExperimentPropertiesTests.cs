/*
 * Checks the experiment properties view, which a menu command opens twice. The first UiScript step
 * reads the summary and its read-only flag, types long notes and presses OK. The experiment is
 * then saved, closed, loaded from the file and opened again. The second step reads the notes as
 * they came back from disk, types other text and presses Cancel. Each test instance writes into
 * its own temporary folder, removed with Dispose.
 */
using System;
using System.IO;
using System.Linq;
using DevExpress.XtraEditors;
using Telvimex.LC120.ExperimentEditor;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Xunit;

namespace Telvimex.LC120.RunEditor.Tests
{
    public class ExperimentPropertiesTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-properties-" + Guid.NewGuid().ToString("N"));

        public ExperimentPropertiesTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        private static MemoEdit Memo(ExperimentPropertiesView view, string name)
        {
            return UiScript.Controls<MemoEdit>(view).Single(m => m.Name == name);
        }

        [Fact]
        public void NotesAreSavedWithTheExperimentBesideAReadOnlySummary()
        {
            TestApplication.Run((root, shell) =>
            {
                string path = Path.Combine(this.folder, "notes.lc96u");
                // Over 9000 characters with a line break, so the save and load must keep long text
                // and the newline unchanged.
                string notes = "Primer lot 42" + Environment.NewLine + new string('x', 9000);
                string summary = null, reopenedNotes = null;
                // Set by the dialog steps and asserted after ui.Run returns.
                bool summaryReadOnly = false, dirty = false;
                var ui = new UiScript()
                    .On<ExperimentPropertiesView>(view =>
                    {
                        summary = Memo(view, "summaryMemoEdit").Text;
                        summaryReadOnly = Memo(view, "summaryMemoEdit").Properties.ReadOnly;
                        Memo(view, "notesMemoEdit").Text = notes;
                        UiScript.Controls<SimpleButton>(view).Single(b => b.Name == "btnOk").PerformClick();
                    })
                    .On<ExperimentPropertiesView>(view =>
                    {
                        reopenedNotes = Memo(view, "notesMemoEdit").Text;
                        Memo(view, "notesMemoEdit").Text = "dropped";
                        // Cancel must drop the typed "dropped"; the final assertion reads the
                        // experiment's description to prove it.
                        UiScript.Controls<SimpleButton>(view).Single(b => b.Name == "btnCancel").PerformClick();
                    });
                string reopened = null;
                ui.Run(() =>
                {
                    string id = shell.Open(root.Services.Get<IDefaultModelFactoryService>().CreateDefaultModel());
                    // The first dialog step runs during this call; the dirty flag read right after
                    // shows that OK marked the experiment as changed.
                    shell.Menu.Execute();
                    dirty = shell.Experiment(id).IsDirty;
                    shell.Save(id, path);
                    shell.Close(id);

                    // Loaded through the file handler and opened with its path, so the second
                    // dialog shows the notes as read back from the file.
                    reopened = shell.Open(root.Services.Get<IFileHandlerService>().LoadFile(path, null, false), path);
                    shell.Menu.Execute();
                });

                Assert.True(summaryReadOnly);
                Assert.Contains("Amplification", summary);
                Assert.Matches(@"Acquisition:\s+Single", summary);
                Assert.Contains("FAM", summary);
                Assert.True(dirty);
                Assert.Equal(notes, reopenedNotes);
                // The notes are stored as the experiment's Description, and the Cancel in the
                // second dialog left them as saved.
                Assert.Equal(notes, shell.Experiment(reopened).GetDomainModelContainer().Experiment.Description);
                Assert.Empty(ui.Messages);
            });
        }
    }
}
