/*
 * Drives the report dialog end to end inside the started shell through ShellHarness. Each test
 * saves a recorded run and opens it. MakeReport then clicks the experiment menu's Create Report...
 * entry and scripts the dialog, and the error box when one is expected, with
 * ShellHarness.OnDialogs. OnDialogs runs those steps from a timer while the modal windows block.
 * The first test reads report.html and its resource pages back from disk; the second registers a
 * module whose page throws and checks that the failure is reported while the other pages are still
 * written.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Telvimex.LC120.ControlKit.Dialogs;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;
using Telvimex.LC120.Reports.Views.ReportsView;
using Xunit;

namespace Telvimex.LC120.RawData.Tests
{
    public class ReportTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test class instance. xUnit makes one instance per test, so each test
        /// writes into its own folder and cannot collide with leftovers of another run.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-report-" + Guid.NewGuid().ToString("N"));

        public ReportTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // Passing true removes the report folders the tests write beneath it; without it,
            // Delete throws on a folder that is not empty.
            Directory.Delete(this.folder, true);
        }

        /// <summary>A module whose report page cannot be made.</summary>
        private sealed class BrokenPageModule : IModuleController, IReportableModule
        {
            public string ReportFileName
            {
                get { return "broken.html"; }
            }

            /// <summary>
            /// Throws on every call, so the report's run over the modules meets one page that
            /// fails. The second test expects this exception's message inside the error box text,
            /// so changing it means changing that assertion.
            /// </summary>
            public INavigationItem CreateReportHtml(string experimentId, string path, string name)
            {
                throw new IOException("The disk is full.");
            }
        }

        /// <summary>
        /// Makes the report of the active experiment as the user does: the experiment menu's entry
        /// opens the dialog, the folder is given, the name field is emptied (Generate report must
        /// then be off) and the name typed in, Generate report is pressed. A message shown meanwhile
        /// is closed; its texts are returned after the dialog's status.
        /// </summary>
        private static string[] MakeReport(ShellHarness app, string directory, string name, bool expectMessage)
        {
            // Both are set by the step lambdas on timer ticks and read only after OnDialogs
            // returns. By then the steps have run, or OnDialogs has thrown.
            string status = null;
            string message = null;
            var makeReport = ShellHarness.On<ReportsView>(dialog =>
            {
                // texts[0] is used as the folder field and texts[1] as the name field, in the
                // order Controls<T> yields them (depth first through the dialog's control tree). A
                // change of the dialog's layout can swap them.
                TextEdit[] texts = ShellHarness.Controls<TextEdit>(dialog).ToArray();
                texts[0].Text = directory;
                // The name goes into the TextEdit's inner TextBox, as typing would, and not into
                // the TextEdit's own Text.
                TextBox nameBox = ShellHarness.Controls<TextBox>(texts[1]).Single();
                nameBox.Text = string.Empty;
                Assert.False(ShellHarness.Field<SimpleButton>(dialog, "generateButton").Enabled, "Generate report is on for an empty name.");
                nameBox.Text = name;
                // Pressed after this step, so that the steps of the messages it shows can run.
                dialog.BeginInvoke(new Action(() =>
                {
                    ShellHarness.Field<SimpleButton>(dialog, "generateButton").PerformClick();
                    // Read once PerformClick has returned, after any message box shown by the
                    // generation was closed by closeMessage. Closing the dialog then lets the menu
                    // click, and with it OnDialogs, return.
                    status = ShellHarness.Field<LabelControl>(dialog, "statusLabel").Text;
                    dialog.Close();
                }));
            });
            var closeMessage = ShellHarness.On<DetailedErrorMessageBox>(box =>
            {
                // The box's caption comes first, then the text of every nested control, joined by
                // newlines, so the assertions can look for any line with Contains.
                message = string.Join("\n", new[] { box.Text }.Concat(ShellHarness.Controls<Control>(box).Select(c => c.Text)));
                box.Close();
            });
            // The entry is found by its caption among the items of the shell's private
            // pmExperiment popup menu; Single throws if the caption is missing or appears twice.
            BarItem menuEntry = ShellHarness.Field<PopupMenu>(app.Shell, "pmExperiment").ItemLinks.Cast<BarItemLink>().Select(l => l.Item).Single(i => i.Caption == "Create Report...");
            // closeMessage is added only when a message is expected. An error box shown otherwise
            // matches no step; OnDialogs' 60-second deadline then cancels the open modal windows
            // and OnDialogs throws.
            ShellHarness.OnDialogs(() => menuEntry.PerformClick(), expectMessage ? new[] { makeReport, closeMessage } : new[] { makeReport });
            return new[] { status, message };
        }

        [Fact]
        public void ReportOfTheOpenExperimentNavigatesToEveryModulesPage()
        {
            ShellHarness.Run(app =>
            {
                app.Open(app.RecordedRun(), Path.Combine(this.folder, "Run 7.lc96p"));
                string reports = Path.Combine(this.folder, "reports");
                Directory.CreateDirectory(reports);

                // false: no error box is expected when every loaded module writes its page.
                Assert.Equal("Generating report(s) completed.", MakeReport(app, reports, "Run 7", false)[0]);

                // The report is written into a subfolder named after the typed name, holding
                // report.html and a report_resources folder with the pages.
                string report = Path.Combine(reports, "Run 7");
                string html = File.ReadAllText(Path.Combine(report, "report.html"));
                // The samples page first (index 2), then the raw data page (index 3), which the
                // user has not opened before.
                Assert.Matches("report_resources/sample_editor.html\" target=\"report_page\">Samples</a>(.|\n)*report_resources/raw_data.html\" target=\"report_page\">RawData</a>", html);
                Assert.Contains("openItem('main_nav_item_0', 'main_nav_list')", html);
                Assert.Contains(">Std 1E+7<", File.ReadAllText(Path.Combine(report, "report_resources", "raw_data.html")));
                // The samples page places its plate picture at the picture's own size (a landscape page), not 1x1 px at an infinite width.
                Match plate = Regex.Match(File.ReadAllText(Path.Combine(report, "report_resources", "sample_editor.html")), "<img src=\"(sample_editor_files/[^\"]+)\" style=\"[^\"]*;width:([^;]+)px;height:([^;\"]+)px");
                // Loading the bitmap gives its real pixel size for the comparison; disposing it
                // releases the file so that Dispose can delete the folder.
                using (var picture = new Bitmap(Path.Combine(report, "report_resources", plate.Groups[1].Value)))
                {
                    Assert.Equal(picture.Width + "x" + picture.Height, plate.Groups[2].Value + "x" + plate.Groups[3].Value);
                    // For example, a 900x600 picture passes, while a portrait placement or the
                    // 1-px height fails.
                    Assert.True(picture.Width > picture.Height && picture.Height > 1, picture.Width + "x" + picture.Height);
                }
                // Static files copied beside the pages; each missing file fails the test with its
                // own path as the message.
                foreach (string file in new[] { "report_style.css", "scripts/clmenu.js", "images/logo.png", "images/rochelogo.jpg", "images/expand_icon.png", "images/collapse_icon.png", "images/hr.png" })
                {
                    Assert.True(File.Exists(Path.Combine(report, "report_resources", file)), file);
                }
            });
        }

        [Fact]
        public void PageThatFailsIsReportedAndTheOtherPagesAreWritten()
        {
            ShellHarness.Run(app =>
            {
                app.Open(app.RecordedRun(), Path.Combine(this.folder, "Run 8.lc96p"));
                // Registered after the experiment was opened, beside the loaded modules, so the
                // report run includes this failing page.
                app.RootWorkItem.Services.Get<IModuleInformationProvider>().RegisterModule(new BrokenPageModule());

                // The report goes straight into the test folder this time, and the step list also
                // waits for the error box.
                string[] result = MakeReport(app, this.folder, "Run 8", true);

                // The status still reads completed: a failed page does not stop the other pages.
                Assert.Equal("Generating report(s) completed.", result[0]);
                Assert.Contains("An error occured while generating the report(s).", result[1]);
                Assert.Contains("Failed to generate the report files for: broken.html (The disk is full.)", result[1]);
                string report = Path.Combine(this.folder, "Run 8");
                string html = File.ReadAllText(Path.Combine(report, "report.html"));
                Assert.Contains("report_resources/raw_data.html", html);
                // The failed page gets no link in the navigation page.
                Assert.DoesNotContain("broken.html", html);
                Assert.True(File.Exists(Path.Combine(report, "report_resources", "raw_data.html")));
            });
        }
    }
}
