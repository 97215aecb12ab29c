namespace Telvimex.LabCore.Modularity {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Controls which modules are loaded and how active modules are started and shut down. The
    /// generic and Type-based overloads are meant to be equivalent.
    /// </summary>
    public interface IModuleManager {
        /// <summary>
        /// Gets the module catalog.
        /// </summary>
        IModuleCatalog Catalog { get; }

        /// <summary>
        /// Gets <see cref="ModuleDescription"/> of initialized modules.
        /// </summary>
        IEnumerable<ModuleDescription> LoadedModuleDescriptions { get; }

        /// <summary>
        /// Gets a module description which references the specific module.
        /// </summary>
        /// <typeparam name="TModule">Type of the module to retrieve the description for.</typeparam>
        /// <returns>The module description for the module.</returns>
        ModuleDescription GetLoadedModuleDescription<TModule>() where TModule : IModule;

        /// <summary>
        /// Gets a module description which references the specific module.
        /// </summary>
        /// <param name="moduleType">The module type to retrieve the description for.</param>
        /// <returns>The module description for the module.</returns>
        ModuleDescription GetLoadedModuleDescription(Type moduleType);

        /// <summary>
        /// Checks if the module is initialized (if it actually was loaded).
        /// </summary>
        /// <typeparam name="TModule">Type of the module to check</typeparam>
        /// <returns>True if the module was loaded, otherwise false.</returns>
        bool IsModuleLoaded<TModule>() where TModule : IModule;

        /// <summary>
        /// Checks if the module is initialized (if it actually was loaded).
        /// </summary>
        /// <param name="moduleType">Type of the module to check</param>
        /// <returns>True if the module was loaded, otherwise false.</returns>
        bool IsModuleLoaded(Type moduleType);

        /// <summary>
        /// Gets the initialized module instance created by the module manager. If the module was not loaded, throws an exception.
        /// </summary>
        /// <typeparam name="TModule">Type of the module to get the initialized instance</typeparam>
        /// <returns>The TModule instance.</returns>
        TModule GetLoadedModule<TModule>() where TModule : class, IModule;

        /// <summary>
        /// Gets the initialized module instance created by the module manager. If the module was not loaded, throws an exception.
        /// </summary>
        /// <param name="moduleType">Type of the module to get the initialized instance</param>
        /// <returns>The module instance.</returns>
        IModule GetLoadedModule(Type moduleType);

        /// <summary>
        /// Run the module manager workflow
        /// </summary>
        void Run();

        /// <summary>
        /// Starts each loaded active module and passes it the progress object, so every module can
        /// report messages and status on the same channel. Modules carry a StartupOrder, which
        /// determines the sequence, and this call is expected after Run has loaded them.
        /// </summary>
        void StartupActiveModules(IStartupProgress startupProgress);
        /// <summary>
        /// Shuts down the active modules that StartupActiveModules started. Call it only after
        /// startup, so no module is stopped before it has been started.
        /// </summary>
        void ShutdownActiveModules();
    }
}
