using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.ArchiveViewer.Configuration;
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.UI.Portlets;
using Telvimex.LabCore.ArchiveViewer.UI.Portlets.Tabs;
using Telvimex.LabCore.Configuration.Sources;
using Telvimex.LabCore.Configuration.Unity;
using Telvimex.LabCore.Diagnostics;
using Telvimex.LabCore.Events;
using Telvimex.LabCore.Events.Configuration;
using Telvimex.LabCore.IoC;
using Telvimex.LabCore.Modularity;
using Telvimex.LabCore.Modularity.Configuration;
using Telvimex.LabCore.Modularity.Unity;
using Telvimex.LabCore.Security;
using Telvimex.LabCore.Unity;
using Telvimex.LabCore.UI;
using Telvimex.LabCore.UI.Modularity;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Controllers;
using Telvimex.LabCore.UI.Navigation.Routing;
using Telvimex.LabCore.UI.Renderer;
using Telvimex.LabCore.UI.Renderer.Branding;
using Telvimex.LabCore.UI.Renderer.ContentArea;
using Telvimex.LabCore.UI.Renderer.ToolBarArea;
using Telvimex.LabCore.UI.Services;
using Telvimex.LabCore.UI.Shell;
using Telvimex.LabCore.UI.ToolBarArea;
using Xunit;

namespace Telvimex.LabCore.ArchiveViewer.Tests
{
    /// <summary>
    /// The start (the archive viewer's App.config as the bootstrapper reads it) and the Home portlet of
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
        /// The start's module loading (the UI module, then the six modules the configuration
        /// lists) leaves the sitemap, which starts on the purification tab, served in every
        /// segment by the controllers of the loaded modules, and the shell's main panel found by
        /// its name.
        /// </summary>
        [Fact]
        public void ConfigurationNamesTheModulesAndASitemapTheirControllersServe()
        {
            var configuration = new SystemConfigurationSource();
            using (var container = new UnityContainer().RegisterDefaultExtensions())
            {
                // As the bootstrapper starts: configuration, then the modules the UI bootstrapper
                // collects (its UI module and the configured ones; its shell module needs WPF).
                new UnityServiceContainer(container);
                container.ConfigureConfiguration(configuration);
                container.ConfigureModularity(new ComposableModuleCatalog()
                    .Add(new StaticModuleCatalog().Add(new ModuleCatalogItem(typeof(UIModule))))
                    .Add(new ConfigurationModuleCatalog(configuration.GetSection<ModularitySection>("telvimex.labcore.modularity"))));
                var manager = container.Resolve<IModuleManager>();
                try
                {
                    manager.Run();
                }
                catch (ModularityException e) when (((AggregateException)e.InnerException).InnerExceptions.All(MissesWpf))
                {
                    // Mono has no WPF, so the modules that register views fail to configure and the
                    // manager stops before post-configuring; the UI module's step runs as it would.
                    manager.GetLoadedModule<UIModule>().PostConfigure();
                }

                Assert.Equal(
                    new[] { "UIModule", "ArchiveViewerModule", "DataProcessorModule", "ArchiveViewerUIModule", "ArchiveViewerAuditTrailModule", "ArchiveViewerUserMessageModule", "PurificationModule" },
                    manager.LoadedModuleDescriptions.Select(m => m.ModuleType.Name).ToArray());
                Assert.Equal("SampleTab", container.Resolve<INavigationService>().InitialRoute.Path);

                var controllers = container.Resolve<IControllerFactory>();
                var sitemap = container.Resolve<ISitemap>();
                var unserved = Nodes(sitemap.RootNode).Where(n => controllers.CreateController(new Route(new[] { new RouteNode(n.Segment, n) })) == null).Select(n => n.Segment);
                Assert.Empty(unserved);

                // The shell's main view shows the view and view model named "MainPanelControl".
                var lookup = (MvvmLookupService)container.Resolve<IMvvmLookupService>();
                var viewModel = lookup.FindViewModelType(MainView.MainPanelViewName);
                Assert.NotNull(viewModel);
                Assert.Contains(MainView.MainPanelViewName, ViewNames(viewModel.Assembly));
            }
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
        /// Locking the shell while the user has the branding item open and the viewer is busy clears
        /// the busy state and opens Home; unlocking brings back the branding item and the busy state.
        /// </summary>
        [Fact]
        public void UnlockingTheShellRestoresTheOpenToolBarItemAndTheBusyState()
        {
            new UnityServiceContainer(fixture.Container);
            var lockModel = new ToolBarLockModel();
            var toolBar = new ToolBarModel(PortletList.Items, PortletList.DisabledItems, lockModel, fixture.Container.Resolve<IServiceLocator>());
            fixture.Container.RegisterInstance<IToolBarModel>(toolBar);
            EventsModule.ConfigureDefaultDispatcher(fixture.Container);
            fixture.Container.RegisterInstance<IExceptionHandler>(new RethrowExceptionHandler());
            var busy = new BusyService();
            var shell = new ShellModel(lockModel, new ContentAreaModel(), new ShellConfiguration(), new PrincipalContainer(new EventAggregator(fixture.Container.Resolve<IServiceLocator>())), busy);
            var branding = toolBar.Items[0];
            Assert.True(toolBar.SetExpanded(branding, true));
            busy.SetBusyState(true);

            shell.IsLocked = true;
            Assert.False(busy.IsBusy);
            Assert.True(toolBar.Items[1].IsExpanded);
            shell.IsLocked = false;

            Assert.True(branding.IsExpanded);
            Assert.True(busy.IsBusy);
        }

        private static bool MissesWpf(Exception e)
        {
            var missing = e as FileNotFoundException;
            return missing != null && missing.FileName.StartsWith("PresentationFramework", StringComparison.Ordinal);
        }

        /// <summary>
        /// The names the assembly's classes carry in their <see cref="ViewAttribute"/>, as the lookup
        /// service finds views, read from the assembly's metadata: the view classes derive from WPF
        /// controls, which Mono cannot load.
        /// </summary>
        private static List<string> ViewNames(Assembly assembly)
        {
            var names = new List<string>();
            using (var file = new PEReader(File.OpenRead(assembly.Location)))
            {
                var metadata = file.GetMetadataReader();
                foreach (var attribute in metadata.CustomAttributes.Select(metadata.GetCustomAttribute))
                {
                    if (attribute.Parent.Kind == HandleKind.TypeDefinition && attribute.Constructor.Kind == HandleKind.MemberReference)
                    {
                        var type = metadata.GetMemberReference((MemberReferenceHandle)attribute.Constructor).Parent;
                        if (type.Kind == HandleKind.TypeReference && metadata.GetString(metadata.GetTypeReference((TypeReferenceHandle)type).Name) == nameof(ViewAttribute))
                        {
                            var value = metadata.GetBlobReader(attribute.Value);
                            value.ReadUInt16(); // the blob's prolog
                            names.Add(value.ReadSerializedString());
                        }
                    }
                }
            }

            return names;
        }

        private static IEnumerable<ISitemapNode> Nodes(ISitemapNode node)
        {
            return node.ChildNodes.SelectMany(child => new[] { child }.Concat(Nodes(child)));
        }
    }
}
