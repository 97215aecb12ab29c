/*
 * Checks the sample editor's report output and its plate print preview. The test names and labels
 * one well, asks the single reportable module for its HTML page in a temporary folder, and reads
 * the page back from disk. It then opens the print preview by clicking, records the preview
 * image's size, and closes the form from the handler so that the click returns.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;
using Telvimex.LC120.SampleEditor.Views;
using Xunit;

namespace Telvimex.LC120.SampleEditor.Tests
{
    public class ReportTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-report-" + Guid.NewGuid().ToString("N"));

        public ReportTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void SampleEditorReportPageAndPlatePrint()
        {
            TestShell.Run(shell =>
            {
                SampleView view = shell.NewExperiment();
                string experimentId = shell.LastExperimentId();
                // Single also asserts that exactly one well has position B2.
                view.MyPresenter.Samples.Single(s => s.Position == "B2").Name = "Reported sample";
                view.MyPresenter.Samples.Single(s => s.Position == "B2").Condition = "Heat shock";

                // Exactly one registered module must implement the report interface.
                IReportableModule module = shell.Root.Services.Get<IModuleInformationProvider>().GetRegisteredModules().OfType<IReportableModule>().Single();
                INavigationItem page = module.CreateReportHtml(experimentId, this.folder, module.ReportFileName);

                Assert.Equal("sample_editor.html", module.ReportFileName);
                Assert.Equal(2, page.Index);
                // The page's URI points to the file that was written into the test folder.
                string html = File.ReadAllText(page.Uri.LocalPath);
                Assert.Contains("Reported sample", html);
                Assert.Contains("Heat shock", html);
                Assert.Contains("Plate Id:", html);

                Size printed = Size.Empty;
                Ui.WhenShown<PrintPlatePreviewForm>(form =>
                {
                    printed = form.PreviewImage.Size;
                    // Closing the preview here lets the click below return.
                    form.Close();
                });
                Ui.Click(view, "btnPrintPlate");
                // One landscape page.
                Assert.True(printed.Width > printed.Height && printed.Height > 0);
            });
        }
    }
}
