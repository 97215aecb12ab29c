/*
 * Opens a default experiment whose description holds angle brackets. It then asks every registered
 * module that can report to write its page into a temporary folder, and sorts the pages by index.
 * The test checks the page titles and file names, that the description is HTML-escaped on the
 * basic information page, and the run profile's text after its entities are decoded.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;
using Xunit;

namespace Telvimex.LC120.RunEditor.Tests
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
        public void EachModuleWritesItsReportPage()
        {
            TestApplication.Run((root, shell) =>
            {
                var ui = new UiScript();
                INavigationItem[] pages = null;
                ui.Run(() =>
                {
                    DomainModelContainer model = root.Services.Get<IDefaultModelFactoryService>().CreateDefaultModel();
                    // The angle brackets must come out escaped as &lt; and &gt; in the written
                    // page.
                    model.Experiment.Description = "Primer lot <42>";
                    string id = shell.Open(model);
                    // Ordering by Index makes the asserted order the navigation order, not the
                    // order in which the modules registered.
                    pages = root.Services.Get<IModuleInformationProvider>().GetRegisteredModules().OfType<IReportableModule>()
                        .Select(module => module.CreateReportHtml(id, this.folder, module.ReportFileName)).OrderBy(page => page.Index).ToArray();
                });

                Assert.Equal(new[] { "Basic Information", "Run Profile" }, pages.Select(p => p.Title).ToArray());
                Assert.Equal(new[] { "basic_info.html", "run_editor.html" }, pages.Select(p => Path.GetFileName(p.Uri.LocalPath)).ToArray());
                string basicInfo = File.ReadAllText(Path.Combine(this.folder, "basic_info.html"));
                Assert.Contains("Primer lot &lt;42&gt;", basicInfo);
                Assert.Contains("Amplification", basicInfo);
                // Decoded first, so the degree sign and the text compare as plain characters
                // whatever entities the page uses.
                string runProfile = WebUtility.HtmlDecode(File.ReadAllText(Path.Combine(this.folder, "run_editor.html")));
                Assert.Contains("Amplification , 45 Cycles", runProfile);
                Assert.Contains("72°C for 10 s", runProfile);
                Assert.Empty(ui.Messages);
            });
        }
    }
}
