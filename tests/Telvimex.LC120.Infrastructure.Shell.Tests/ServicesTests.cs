/*
 * Tests of the program's services as registered at start, each taken from the root work item
 * inside TestApplication.Run. They cover the recent-files list and how it persists, dye counting
 * and ordering, third-party detection, the column temperature gradient, and finding the workspace
 * that shows a view.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CABDevExpress.Workspaces;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library.Services;
using Telvimex.LC120.Infrastructure.Shell.Demo;
using Xunit;

namespace Telvimex.LC120.Infrastructure.Shell.Tests
{
    /// <summary>The rules of the program's services, as registered at start.</summary>
    public class ServicesTests
    {
        [Fact]
        public void RecentFilesKeepTheNewestTenAcrossStarts()
        {
            TestApplication.Run(root =>
            {
                IRecentlyOpenedFilesService recentFiles = root.Services.Get<IRecentlyOpenedFilesService>();
                // After twelve adds the list keeps runs 12 down to 3; runs 1 and 2 have dropped
                // off.
                for (int i = 1; i <= 12; i++)
                {
                    recentFiles.Add("/experiments/run " + i + ".lc96p");
                }
                // Adding run 5 again in other letter case moves it to the front with the new
                // spelling, giving 5, 12, 11, …, 6, 4, 3.
                recentFiles.Add("/EXPERIMENTS/run 5.lc96p");
                recentFiles.Save();

                // A fresh service instance reads back what Save stored, so the list survives a
                // restart.
                string[] reread = new RecentlyOpenedFilesService().RecentlyOpenedFiles.ToArray();

                Assert.Equal(10, reread.Length);
                Assert.Equal("/EXPERIMENTS/run 5.lc96p", reread[0]);
                Assert.Equal("/experiments/run 12.lc96p", reread[1]);
                Assert.DoesNotContain("/experiments/run 2.lc96p", reread);
                // The paths are matched without regard to case, so run 5 appears once.
                Assert.Equal(1, reread.Count(f => f.ToLowerInvariant() == "/experiments/run 5.lc96p"));
            });
        }

        [Fact]
        public void DyesAreOrderedByChannelAndOtherPublishersAreThirdParty()
        {
            TestApplication.Run(root =>
            {
                IExperimentInformationService information = root.Services.Get<IExperimentInformationService>();
                DomainModelContainer container = DemoExperimentGenerator.CreateGenotyping(root.Services.Get<IDefaultModelFactoryService>());

                // The genotyping demo has two dyes.
                Assert.Equal(2, information.GetDyeCount(container.Experiment));
                // Orders any given names, including JOE, which the experiment does not use, into
                // FAM, VIC, JOE.
                Assert.Equal(new[] { "FAM", "VIC", "JOE" }, information.OrderDyesByWaveLength(container.Experiment, new[] { "VIC", "JOE", "FAM" }));
                Assert.False(information.IsThirdParty(container, "own.lc96p"));
                // Once the publisher is changed, the experiment counts as third party.
                container.Experiment.DimProject.Publisher = "Other software";
                Assert.True(information.IsThirdParty(container, "other.rdml"));
            });
        }

        [Fact]
        public void GradientFallsEvenlyFromTheFirstToTheLastColumn()
        {
            TestApplication.Run(root =>
            {
                IGradientCalculator gradient = root.Services.Get<IGradientCalculator>();

                // Twelve column temperatures from 55 to 66: the span of 11 spread over 11 gaps is
                // 1 degree per column, so column 2 is 65.
                double[] temperatures = gradient.CalculateGradient(55, 66).Select(p => p.Y).ToArray();

                Assert.Equal(12, temperatures.Length);
                Assert.Equal(66, temperatures.First(), 6);
                Assert.Equal(55, temperatures.Last(), 6);
                Assert.Equal(65, temperatures[1], 6);
                // Column 13 is outside the twelve columns and gives NaN.
                Assert.True(double.IsNaN(gradient.CalculateGradientColumn(13, 60, 10)));
            });
        }

        [Fact]
        public void WorkspaceOfAViewIsFoundFromAChildWorkItem()
        {
            TestApplication.Run(root =>
            {
                // The workspace sits on the root, while the view belongs to a child work item, so
                // the lookup must search upward from the child.
                XtraTabWorkspace workspace = new XtraTabWorkspace();
                root.Workspaces.Add(workspace, "main");
                WorkItem module = root.WorkItems.AddNew<WorkItem>("module");
                UserControl view = module.SmartParts.AddNew<UserControl>();
                workspace.Show(view);

                Assert.Same(workspace, root.Services.Get<IWorkspaceLocatorService>().FindContainingWorkspace(module, view));
                // A view that was never shown in a workspace gives null.
                Assert.Null(root.Services.Get<IWorkspaceLocatorService>().FindContainingWorkspace(module, new UserControl()));
            });
        }
    }
}
