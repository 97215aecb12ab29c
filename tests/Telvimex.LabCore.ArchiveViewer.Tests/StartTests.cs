using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.ArchiveViewer.Configuration;
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.UI.Portlets;
using Telvimex.LabCore.ArchiveViewer.UI.Portlets.Tabs;
using Telvimex.LabCore.Configuration.Sources;
using Telvimex.LabCore.IoC;
using Telvimex.LabCore.Modularity;
using Telvimex.LabCore.Modularity.Configuration;
using Telvimex.LabCore.UI.Modularity;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Controllers;
using Telvimex.LabCore.UI.Navigation.Routing;
using Telvimex.LabCore.UI.Renderer.Branding;
using Telvimex.LabCore.UI.Renderer.ToolBarArea;
using Telvimex.LabCore.UI.ToolBarArea;
using Xunit;

namespace Telvimex.LabCore.ArchiveViewer.Tests
{
    /// <summary>
    /// The start (045's configuration as the bootstrapper reads it) and job 5: the Home portlet of
    /// the tool bar and the About tab.
    /// </summary>
    public sealed class StartTests : IDisposable
    {
        private readonly ArchiveViewerFixture fixture = new ArchiveViewerFixture();

        public void Dispose()
        {
            fixture.Dispose();
        }

        /// <summary>
        /// The configuration lists the six modules, its sitemap starts on the purification tab
        /// and every segment of it is served by a controller of the modules.
        /// </summary>
        [Fact]
        public void ConfigurationNamesTheModulesAndASitemapTheirControllersServe()
        {
            var configuration = new SystemConfigurationSource();
            var modules = new ConfigurationModuleCatalog(configuration.GetSection<ModularitySection>("telvimex.labcore.modularity"));
            Assert.Equal(
                new[] { "ArchiveViewerModule", "DataProcessorModule", "ArchiveViewerUIModule", "ArchiveViewerAuditTrailModule", "ArchiveViewerUserMessageModule", "PurificationModule" },
                modules.RetrieveCatalogItems().Select(m => m.ModuleType.Name).ToArray());

            var container = new UnityContainer();
            container.RegisterInstance<IConfigurationSource>(configuration);
            new UnityServiceContainer(container);
            new UIModule(container).Configure();
            Assert.Equal("SampleTab", container.Resolve<INavigationService>().InitialRoute.Path);

            var controllers = new ControllerFactory();
            foreach (var type in modules.RetrieveCatalogItems().SelectMany(m => LoadableTypes(m.ModuleType.Assembly)))
            {
                if (!type.IsAbstract && Attribute.IsDefined(type, typeof(ControllerAttribute), false))
                {
                    controllers.RegisterController(type);
                }
            }

            var sitemap = container.Resolve<ISitemap>();
            var unserved = Nodes(sitemap.RootNode).Where(n => controllers.CreateController(new Route(new[] { new RouteNode(n.Segment, n) })) == null).Select(n => n.Segment);
            Assert.Empty(unserved);
        }

        /// <summary>
        /// The tool bar holds the configured portlets with Home expanded; the Home header shows
        /// and switches the tool bar's state. The About tab shows, the current culture not being a
        /// supported one, the default culture as the viewer's language and region.
        /// </summary>
        [Fact]
        public void HomePortletAndAboutTabShowTheirData()
        {
            new UnityServiceContainer(fixture.Container);
            var toolBar = new ToolBarModel(PortletList.Items, PortletList.DisabledItems, new ToolBarLockModel(), fixture.Container.Resolve<IServiceLocator>());
            fixture.Container.RegisterInstance<IToolBarModel>(toolBar);

            Assert.Equal(new[] { typeof(BrandingToolBarItem), typeof(HomeToolBarItem) }, toolBar.Items.Select(i => i.GetType()).ToArray());
            var home = (HomeToolBarItem)toolBar.Items[1];
            Assert.True(home.IsExpanded);
            var header = Assert.IsType<HomePortletHeaderViewModel>(home.HeaderContent);
            Assert.True(header.IsToolBarExpanded);
            header.IsToolBarExpanded = false;
            Assert.False(toolBar.IsToolBarExpanded);
            Assert.False(home.IsExpanded);

            var language = ArchiveViewerAboutInfo.Language;
            var region = ArchiveViewerAboutInfo.Region;
            try
            {
                new ArchiveViewerModule(fixture.Container).Startup(new StartupProgress());
                var about = new AboutTab();
                Assert.Equal(UI.Resources.Labels.About_String, about.Header);
                Assert.Equal(new[] { "en-US", "en-US" }, new[] { AboutTabViewModel.Culture, AboutTabViewModel.Region });
            }
            finally
            {
                ArchiveViewerAboutInfo.Language = language;
                ArchiveViewerAboutInfo.Region = region;
            }
        }

        /// <summary>
        /// The types of the assembly that load here (its views need WPF, which Mono lacks).
        /// </summary>
        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private static IEnumerable<ISitemapNode> Nodes(ISitemapNode node)
        {
            return node.ChildNodes.SelectMany(child => new[] { child }.Concat(Nodes(child)));
        }
    }
}
