/*
 * Registers the UI framework's services in the Unity container, then in PostConfigure gives the
 * controller factory the controllers found in each loaded module's assembly. Configure also
 * registers the shell settings from the application configuration, falling back to defaults, and
 * registers a sitemap only where the configuration holds a sitemap section. Every registration
 * uses the container-controlled lifetime, so each service is built once and the same instance goes
 * to everything that resolves it from this container.
 */
using Microsoft.Practices.Unity;
using Telvimex.LabCore.Configuration.Sources;
using Telvimex.LabCore.Modularity;
using Telvimex.LabCore.Unity;
using Telvimex.LabCore.UI.Configuration;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Controllers;
using Telvimex.LabCore.UI.Navigation.Journaling;
using Telvimex.LabCore.UI.Navigation.Routing;
using Telvimex.LabCore.UI.Services;
using Telvimex.LabCore.UI.Services.VirtualKeyboard;
using Telvimex.LabCore.UI.Shell;
using Telvimex.LabCore.UI.Shortcuts;
using Telvimex.LabCore.UI.ViewModelInteraction;

namespace Telvimex.LabCore.UI.Modularity
{
    /// <summary>Registers the services of the UI framework, one instance of each for the application.</summary>
    [ProvidedInterface(typeof(IImplicitViewRegistry))]
    [ProvidedInterface(typeof(IViewModelBehaviorPeerTypeMappingRegistry))]
    [ProvidedInterface(typeof(IResourceDictionaryLoader))]
    [ProvidedInterface(typeof(IInteractionModeInfo))]
    [ProvidedInterface(typeof(INavigationService))]
    [ProvidedInterface(typeof(IMvvmLookupService))]
    [ProvidedInterface(typeof(IVirtualKeyboardService))]
    public class UIModule : ModuleBase
    {
        public UIModule(IUnityContainer container)
            : base(container)
        {
        }

        public override void Configure()
        {
            Container.RegisterType<IImplicitViewRegistry, ImplicitViewRegistry>(LifetimeManagers.ContainerControlled);
            Container.RegisterType<IViewModelBehaviorPeerTypeMappingRegistry, ViewModelBehaviorPeerTypeMappingRegistry>(LifetimeManagers.ContainerControlled);
            Container.RegisterType<IResourceDictionaryLoader, ResourceDictionaryLoader>(LifetimeManagers.ContainerControlled);
            Container.RegisterType<IInteractionModeInfo, InteractionModeInfo>(LifetimeManagers.ContainerControlled);
            // The injection constructor makes Unity use the constructor that takes a single
            // IServiceLocator rather than choosing one by its own rules.
            Container.RegisterType<IControllerFactory, ControllerFactory>(LifetimeManagers.ContainerControlled, new InjectionConstructor(typeof(IServiceLocator)));
            Container.RegisterType<INavigationJournal, NavigationJournal>(LifetimeManagers.ContainerControlled);
            Container.RegisterType<INavigationService, NavigationService>(LifetimeManagers.ContainerControlled);
            Container.RegisterType<IMvvmLookupService, MvvmLookupService>(LifetimeManagers.ContainerControlled, new InjectionConstructor(typeof(IServiceLocator)));
            Container.RegisterType<IUIBlockingService, UIBlockingService>(LifetimeManagers.ContainerControlled);
            Container.RegisterType<IBusyService, BusyService>(LifetimeManagers.ContainerControlled);
            Container.RegisterType<IShortcutKeyManager, ShortcutKeyManager>(LifetimeManagers.ContainerControlled);
            Container.RegisterType<IApplicationShortcuts, ApplicationShortcuts>(LifetimeManagers.ContainerControlled);
            Container.RegisterType<IExecutionEnvironment, ExecutionEnvironment>(LifetimeManagers.ContainerControlled);
            Container.RegisterType<IVirtualKeyboardService, VirtualKeyboardService>(LifetimeManagers.ContainerControlled);
            Container.RegisterType<Telvimex.LabCore.Security.IPersonalSettingsManager, Telvimex.LabCore.Security.PersonalSettingsManager>(LifetimeManagers.ContainerControlled);

            // The shell settings come from the application configuration where it has them.
            var configuration = Container.IsRegistered<IConfigurationSource>() ? Container.Resolve<IConfigurationSource>() : null;
            // Without a registered IConfigurationSource, or without a section of that name,
            // shellConfiguration stays null.
            var shellConfiguration = configuration == null ? null : configuration.GetSection<ShellConfiguration>(ShellConfiguration.SectionName);
            // In either case a ShellConfiguration instance is registered, so resolving it never
            // fails for lack of a configuration.
            Container.RegisterInstance(shellConfiguration ?? new ShellConfiguration());

            // The sitemap (the work area tabs and their resources) where the configuration gives one.
            var sitemapSection = configuration == null ? null : configuration.GetSection<SitemapSection>(SitemapSection.SectionName);
            // Without a sitemap section, ISitemap stays unregistered here, so whatever resolves it
            // has to allow for its absence.
            if (sitemapSection != null)
            {
                Container.RegisterInstance<ISitemap>(sitemapSection.CreateSitemap());
            }
        }

        /// <summary>Registers the controllers of the loaded modules' assemblies, which serve the sitemap's segments.</summary>
        public override void PostConfigure()
        {
            // The cast to ControllerFactory holds only while IControllerFactory is mapped to
            // ControllerFactory, as in Configure; any other mapping would make it throw
            // InvalidCastException. Resolving returns the same container-controlled instance the
            // rest of the application uses.
            var controllerFactory = (ControllerFactory)Container.Resolve<IControllerFactory>();
            // IModuleManager has to be resolvable when this runs; the assembly of each loaded
            // module is scanned, so controllers come only from the assemblies of modules that are
            // loaded.
            foreach (var module in Container.Resolve<IModuleManager>().LoadedModuleDescriptions)
            {
                controllerFactory.RegisterControllers(module.ModuleType.Assembly);
            }
        }
    }
}
