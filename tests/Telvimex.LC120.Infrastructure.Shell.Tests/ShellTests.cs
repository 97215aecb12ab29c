/*
 * Tests of the shell's jobs driven through ShellApplicationHarness, which starts the real main
 * window, presenter and services. The tests cover the start page and menus, creating, opening and
 * saving experiments, the prompts on close, read-only and missing files, and preference checks.
 * Modal dialogs are answered with AnswerDialog or AnswerDialogs, which return the texts the dialog
 * showed so a test can assert on them. Each instance uses its own temp folder, which Dispose
 * clears of read-only attributes before deleting it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Shell.Controls;
using Telvimex.LC120.Infrastructure.Shell.Dialogs;
using Xunit;

namespace Telvimex.LC120.Infrastructure.Shell.Tests
{
    /// <summary>The shell's jobs, through the real main window, its presenter and the program's services.</summary>
    public class ShellTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-shell-" + Guid.NewGuid().ToString("N"));

        public ShellTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            foreach (string file in Directory.GetFiles(this.folder))
            {
                File.SetAttributes(file, FileAttributes.Normal);
            }
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void StartShowsMenusAndStartPage()
        {
            ShellApplicationHarness.Run(app =>
            {
                // The bar manager is a private field of the form, so it is read through
                // reflection.
                BarManager bars = (BarManager)typeof(LC120ShellForm).GetField("barManager", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(app.Shell);
                Assert.Equal(new[] { "&File", "&Tools", "&Options", "&Window", "&Help" }, bars.MainMenu.ItemLinks.Cast<BarItemLink>().Select(l => l.Item.Caption));
                // At start the start page is visible and the experiment tabs stay hidden until an
                // experiment opens.
                Assert.True(app.Shell.Controls.Find("startupDialogControl", true).Single().Visible);
                Assert.False(app.Shell.Controls.Find("xtbExperiments", true).Single().Visible);
                Assert.NotNull(app.RootWorkItem.Services.Get<IShellExtensionService>());

                // A quick-start link shows its text from past the arrow on and opens its target when
                // its last letter is clicked.
                ImageLinkLabel link = (ImageLinkLabel)app.Shell.Controls.Find("newExperimentLinkLabel", true).Single();
                // Draws the link to a bitmap and collects the x columns that hold any pixel with
                // brightness below 0.5, meaning ink.
                int[] inked;
                using (Bitmap drawn = new Bitmap(link.Width, link.Height))
                {
                    link.DrawToBitmap(drawn, new Rectangle(Point.Empty, link.Size));
                    inked = Enumerable.Range(0, link.Width).Where(x => Enumerable.Range(0, link.Height).Any(y => drawn.GetPixel(x, y).GetBrightness() < 0.5f)).ToArray();
                }
                // Ink must appear between x 46 and 60.
                Assert.Contains(inked, x => x >= 46 && x < 60);
                foreach (string step in new[] { "OnMouseDown", "OnMouseUp" })
                {
                    // Calls the protected mouse handlers through reflection at one pixel left of
                    // the last inked column, mid-height, as a click on the last letter.
                    typeof(Control).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new MouseEventArgs(MouseButtons.Left, 1, inked.Last() - 1, link.Height / 2, 0) });
                }
                Assert.Single(app.Presenter.OpenedExperiments);
            });
        }

        [Fact]
        public void NewExperimentOpensTabWithTheDefaultModel()
        {
            ShellApplicationHarness.Run(app =>
            {
                app.Presenter.NewExperiment();

                ExperimentInfo experiment = app.Presenter.OpenedExperiments.Values.Single();
                // The model is read straight from the work item's state by its key string.
                DomainModelContainer model = (DomainModelContainer)experiment.ExperimentWorkItem.State["ExperimentDomainModel"];
                Assert.Equal(ExperimentOriginOption.NewlyCreatedExperiment, model.ExperimentOrigin);
                DimRun run = model.Experiment.DimRun.Single();
                // The default plate has 96 wells.
                Assert.Equal(96, run.PlateRowsCount * run.PlateColumnsCount);
                // Distinct program names, in step order.
                Assert.Equal(new[] { "Preincubation", "Amplification", "Cooling" }, run.ThermalProfile.Step.OrderBy(s => s.Number).Select(s => s.ThermalProgram.Name).Distinct());
                Assert.Equal("FAM", model.Experiment.FactDetectionFormat.Single().DimCategory.Name);
                // The new experiment becomes the active one.
                Assert.Equal(app.Presenter.ActiveExperimentId, app.Presenter.OpenedExperiments.Keys.Single());
                Assert.True(app.Shell.Controls.Find("xtbExperiments", true).Single().Visible);
            });
        }

        [Fact]
        public void OpenedExperimentIsSavedAndListedInRecentFiles()
        {
            ShellApplicationHarness.Run(app =>
            {
                IFileHandlerService files = app.RootWorkItem.Services.Get<IFileHandlerService>();
                string path = Path.Combine(this.folder, "plate 7.lc96u");
                files.SaveFile(path, app.RootWorkItem.Services.Get<IDefaultModelFactoryService>().CreateDefaultModel());

                app.Presenter.LoadFile(path);
                ExperimentInfo experiment = app.Presenter.OpenedExperiments.Values.Single();
                DomainModelContainer model = experiment.ExperimentWorkItem.Controller.GetDomainModelContainer();
                // The tab shows the file name without its extension.
                Assert.Equal("plate 7", ((ILC120ShellForm)app.Shell).GetExperimentTabName(app.Presenter.ActiveExperimentId));
                Assert.Equal(path, app.RootWorkItem.Services.Get<IRecentlyOpenedFilesService>().RecentlyOpenedFiles.First());

                model.Experiment.SampleVolume = 35;
                // Marks the experiment dirty under "Shell" so Save writes the file; Save clears
                // the flag, and loading the file again shows the new volume.
                experiment.ExperimentWorkItem.Controller.SetDirtyFlag("Shell", true);
                app.Presenter.Save();

                Assert.False(experiment.ExperimentWorkItem.Controller.IsDirty);
                Assert.Equal(35, files.LoadFile(path, null, false).Experiment.SampleVolume);
            });
        }

        [Fact]
        public void ClosingAskedAboutUnsavedChangesActsOnTheAnswer()
        {
            ShellApplicationHarness.Run(app =>
            {
                app.Presenter.NewExperiment();

                // Cancel keeps the experiment open; the returned texts include the unsaved-changes
                // caption.
                string question = ShellApplicationHarness.AnswerDialog(DialogResult.Cancel, () => app.Presenter.CloseExperiment(true));
                Assert.Contains(UserMessages.UnsavedExperimentCaption, question);
                Assert.Single(app.Presenter.OpenedExperiments);

                // No closes the experiment without saving.
                ShellApplicationHarness.AnswerDialog(DialogResult.No, () => app.Presenter.CloseExperiment(true));
                Assert.Empty(app.Presenter.OpenedExperiments);
            });
        }

        [Fact]
        public void ClosingWithYesKeepsTheExperimentWhenTheSaveIsCancelled()
        {
            ShellApplicationHarness.Run(app =>
            {
                app.Presenter.NewExperiment();

                // Yes to saving, then the Save As dialog is closed without a file.
                ShellApplicationHarness.AnswerDialogs(() => Assert.False(app.Presenter.CloseExperiment(true)), DialogResult.Yes, DialogResult.Cancel);

                Assert.Single(app.Presenter.OpenedExperiments);
            });
        }

        [Fact]
        public void ReadOnlyFileIsNotSavedInPlace()
        {
            ShellApplicationHarness.Run(app =>
            {
                string path = Path.Combine(this.folder, "archived.lc96u");
                app.RootWorkItem.Services.Get<IFileHandlerService>().SaveFile(path, app.RootWorkItem.Services.Get<IDefaultModelFactoryService>().CreateDefaultModel());
                File.SetAttributes(path, FileAttributes.ReadOnly);

                app.Presenter.LoadFile(path);

                // No file path is kept for a read-only file.
                Assert.Null(app.Presenter.GetFilePathForExperiment(app.Presenter.ActiveExperimentId));
                // The tab name carries a "[Read-only]" prefix.
                Assert.Equal("[Read-only] archived", ((ILC120ShellForm)app.Shell).GetExperimentTabName(app.Presenter.ActiveExperimentId));
            });
        }

        [Fact]
        public void MissingRecentFileIsReportedAndDropped()
        {
            ShellApplicationHarness.Run(app =>
            {
                IRecentlyOpenedFilesService recentFiles = app.RootWorkItem.Services.Get<IRecentlyOpenedFilesService>();
                string missing = Path.Combine(this.folder, "moved away.lc96p");
                recentFiles.Add(missing);

                // The missing file's question is answered with Yes; afterwards the entry is gone
                // from the list and nothing has opened.
                string question = ShellApplicationHarness.AnswerDialog(DialogResult.Yes, () => app.Presenter.LoadExperimentFromRecentFilesList(missing));

                Assert.NotEmpty(question);
                Assert.DoesNotContain(missing, recentFiles.RecentlyOpenedFiles);
                Assert.Empty(app.Presenter.OpenedExperiments);
            });
        }

        [Fact]
        public void ForeignFileIsRefusedWithTheProgramsMessage()
        {
            ShellApplicationHarness.Run(app =>
            {
                string foreign = Path.Combine(this.folder, "notes.lc96p");
                File.WriteAllText(foreign, "shopping list");

                // The error box is closed with OK; its text must contain the program's
                // invalid-file message.
                string message = ShellApplicationHarness.AnswerDialog(DialogResult.OK, () => app.Presenter.LoadFile(foreign));

                Assert.Contains(UserMessages.InvalidExperimentFileErrorText, message);
                Assert.Empty(app.Presenter.OpenedExperiments);
            });
        }

        [Fact]
        public void PreferencesRefuseAnInvalidCreatorEmailAndKeepAValidOne()
        {
            ShellApplicationHarness.Run(app =>
            {
                IUserConfigurationService configuration = app.RootWorkItem.Services.Get<IUserConfigurationService>();
                // Starts from an empty email, so the refused attempt must leave it empty.
                configuration.CreatorEmail = string.Empty;
                using (Preferences preferences = new Preferences(configuration))
                {
                    Control email = preferences.Controls.Find("textEditEmailAddress", true).Single();
                    Button ok = (Button)preferences.Controls.Find("btnOk", true).Single();
                    preferences.Show();

                    email.Text = "lab at example";
                    // An invalid address shows a refusal dialog and leaves the configuration
                    // unchanged.
                    string refusal = ShellApplicationHarness.AnswerDialog(DialogResult.OK, ok.PerformClick);
                    Assert.Contains(UserMessages.CreatorEmailNotValidCaption, refusal);
                    Assert.Equal(string.Empty, configuration.CreatorEmail);

                    email.Text = "lab@example.org";
                    // No dialog is answered here: a modal one would block PerformClick, so a valid
                    // address must be accepted without one.
                    ok.PerformClick();
                    Assert.Equal("lab@example.org", configuration.CreatorEmail);
                }
            });
        }
    }
}
