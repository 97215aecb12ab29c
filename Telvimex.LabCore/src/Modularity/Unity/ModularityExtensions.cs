namespace Telvimex.LabCore.Modularity.Unity
{
    using Microsoft.Practices.Unity;
    using Telvimex.LabCore.Unity;

    /// <summary>
    /// Provides extensions for configuring the modularity of the application during startup.
    /// </summary>
    public static class ModularityExtensions
    {
        /// <summary>
        /// Configures the modularity.
        /// </summary>
        /// <param name="container">The unity container.</param>
        /// <param name="moduleCatalog">The module catalog.</param>
        /// <returns>The unity container.</returns>
        public static IUnityContainer ConfigureModularity(this IUnityContainer container, IModuleCatalog moduleCatalog)
        {
            Guard.ArgumentIsNotNull(container, nameof(container));
            // A null catalog becomes an empty one, so the manager always gets a catalog and runs
            // without modules.
            if (moduleCatalog == null)
            {
                moduleCatalog = new EmptyModuleCatalog();
            }

            container.RegisterInstance(moduleCatalog);
            // Container controlled, so every resolve returns the same manager, and therefore the
            // same loaded and started modules.
            container.RegisterType<IModuleManager, ModuleManager>(LifetimeManagers.ContainerControlled);

            return container;
        }
    }
}
