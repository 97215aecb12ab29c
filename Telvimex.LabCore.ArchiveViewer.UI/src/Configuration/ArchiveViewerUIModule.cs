using Microsoft.Practices.Unity;
using Telvimex.LabCore.ArchiveViewer.UI.Models;
using Telvimex.LabCore.ArchiveViewer.UI.Portlets;
using Telvimex.LabCore.ArchiveViewer.UI.Portlets.Tabs;
using Telvimex.LabCore.ArchiveViewer.UI.Services;
using Telvimex.LabCore.ArchiveViewer.UI.ViewModels;
using Telvimex.LabCore.ArchiveViewer.UI.Views;
using Telvimex.LabCore.Modularity;
using Telvimex.LabCore.UI;
using Telvimex.LabCore.UI.AboutCallout;
using Telvimex.LabCore.UI.Renderer;
using Telvimex.LabCore.Unity;

namespace Telvimex.LabCore.ArchiveViewer.UI.Configuration
{
    /// <summary>
    /// The UI module used to register all the view models.
    /// </summary>
    /// <seealso cref="Telvimex.LabCore.Modularity.ModuleBase" />
    public class ArchiveViewerUIModule : ModuleBase
    {
        /// <summary>
        /// The custom tab instance name
        /// </summary>
        internal const string CustomTabInstanceName = "CustomAboutTab";

        /// <summary>
        /// The storage tab instance name
        /// </summary>
        internal const string StorageTabInstanceName = "StorageTab";

        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveViewerUIModule"/> class.
        /// </summary>
        /// <param name="container">
        /// The <see cref="IUnityContainer" /> where the component should be registered.
        /// </param>
        public ArchiveViewerUIModule(IUnityContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// Configures the current dependency injection module.
        /// </summary>
        public override void Configure()
        {
            // The view models share the shell lifetime, so each one resolves to the instance its
            // lifetime manager keeps, not a fresh one per resolve.
            Container.RegisterType<HomePortletHeaderViewModel>(ShellLifetimeManager.Create());
            Container.RegisterType<HomePortletContentViewModel>(ShellLifetimeManager.Create());
            Container.RegisterType<QuickSearchViewModel>(ShellLifetimeManager.Create());
            Container.RegisterType<ArchivesContainerViewModel>(ShellLifetimeManager.Create());
            Container.RegisterType<ArchivesLoadedListViewModel>(ShellLifetimeManager.Create());
            Container.RegisterType<ArchivesDetailsViewModel>(ShellLifetimeManager.Create());
            // With no lifetime manager given, the open file service is resolved as a new instance
            // each time.
            Container.RegisterType<IOpenFileService, OpenFileService>();
            //// AboutTab new resiger
            Container.RegisterType<AboutTabViewModel>(ShellLifetimeManager.Create());
            //// The tabs the about callout shows
            Container.RegisterType<IAboutTab, AboutTab>(CustomTabInstanceName);
            Container.RegisterType<IAboutTab, StorageTab>(StorageTabInstanceName);
            //// Confirmation callout manager
            Container.RegisterType<IConfirmationCalloutStatusManager, ConfirmationCalloutStatusManager>(LifetimeManagers.ContainerControlled);

            // The registry is resolved only after all registrations. Each pair below lets a view
            // be found from its view model type, so a view model registered above without a pair
            // here has no view to render.
            var registry = Container.Resolve<IImplicitViewRegistry>();
            registry.Register<HomePortletHeaderViewModel, HomePortletHeaderView>();
            registry.Register<HomePortletContentViewModel, HomePortletContentView>();
            registry.Register<QuickSearchViewModel, QuickSearchView>();
            registry.Register<ArchivesContainerViewModel, ArchivesContainerView>();
            registry.Register<ArchivesLoadedListViewModel, ArchivesLoadedListView>();
            registry.Register<ArchivesDetailsViewModel, ArchivesDetailsView>();
            //// About Tab Registry
            registry.Register<AboutTabViewModel, AboutTabView>();
        }
    }
}
