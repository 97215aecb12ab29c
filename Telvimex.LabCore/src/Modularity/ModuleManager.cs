namespace Telvimex.LabCore.Modularity
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using Telvimex.LabCore.Collections;
    using Telvimex.LabCore.Tracing;

    /// <summary>
    /// Provides the required steps to load the modules known by this manager.
    /// </summary>
    public class ModuleManager : IModuleManager
    {
        /// <summary>
        /// Resolves each module type during loading, so the modules receive their own dependencies
        /// from the same container.
        /// </summary>
        private readonly IServiceLocator serviceLocator;
        private ITracer tracer;
        /// <summary>
        /// Keyed by module type, so at most one description per type can be loaded; adding a second
        /// one for the same type throws.
        /// </summary>
        private readonly ModuleDescriptionCollection loadedModules;
        /// <summary>
        /// Holds only modules whose Startup returned normally; a module that threw is never added,
        /// so it is never shut down.
        /// </summary>
        private readonly ModuleDescriptionCollection startedModules;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleManager"/> class.
        /// </summary>
        /// <param name="moduleCatalog">The module catalog with available modules for this manager</param>
        /// <param name="serviceLocator">The service locator</param>
        /// <exception cref="ArgumentNullException">If <paramref name="moduleCatalog"/> or <paramref name="serviceLocator"/> is <see langword="null"/>.</exception>
        public ModuleManager(IModuleCatalog moduleCatalog, IServiceLocator serviceLocator)
        {
            Guard.ArgumentIsNotNull(moduleCatalog, nameof(moduleCatalog));
            Guard.ArgumentIsNotNull(serviceLocator, nameof(serviceLocator));
            this.Catalog = moduleCatalog;
            this.serviceLocator = serviceLocator;
            this.loadedModules = new ModuleDescriptionCollection();
            this.startedModules = new ModuleDescriptionCollection();
        }

        /// <summary>
        /// Created on first use rather than in the constructor; the null check is not locked, so
        /// two threads at once could each create a tracer.
        /// </summary>
        private ITracer Tracer => this.tracer ?? (this.tracer = Telvimex.LabCore.Tracing.Tracer.Create<ModuleManager>());

        /// <summary>
        /// Gets the catalog with available modules.
        /// </summary>
        /// <value>The catalog with available modules for this manager.</value>
        public IModuleCatalog Catalog { get; private set; }

        /// <summary>
        /// Gets the descriptions of the loaded modules.
        /// </summary>
        /// <value>The descriptions of the modules loaded in this manager.</value>
        public IEnumerable<ModuleDescription> LoadedModuleDescriptions => this.loadedModules;

        /// <summary>
        /// Gets the <see cref="ModuleDescription"/> of the module defined by <typeparamref name="TModule"/> or <see langword="null"/>, if no module of this type is loaded.
        /// </summary>
        /// <typeparam name="TModule">The type of the module.</typeparam>
        /// <returns>The description of the module instance of <typeparamref name="TModule"/> or <see langword="null"/>.</returns>
        public ModuleDescription GetLoadedModuleDescription<TModule>()
            where TModule : IModule => this.GetLoadedModuleDescription(typeof(TModule));

        /// <summary>
        /// Gets the <see cref="ModuleDescription"/> of the module defined by <paramref name="moduleType"/> or <see langword="null"/>, if no module of this typ is loaded.
        /// </summary>
        /// <param name="moduleType">The type of the module.</param>
        /// <returns>The description of the module or <see langword="null"/> if no module of this type is known.</returns>
        /// <exception cref="ArgumentNullException">If <paramref name="moduleType"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">If <paramref name="moduleType"/> does not implement <see cref="IModule"/>.</exception>
        public ModuleDescription GetLoadedModuleDescription(Type moduleType)
        {
            Guard.ArgumentTypeIsAssignable(typeof(IModule), moduleType, nameof(moduleType));
            ModuleDescription desc = null;
            // Checked first because the KeyedCollection indexer throws KeyNotFoundException for a
            // missing key, while this method returns null instead.
            if (this.loadedModules.Contains(moduleType))
            {
                desc = this.loadedModules[moduleType];
            }

            return desc;
        }

        /// <summary>
        /// Returns a value, indicating whether the module defined by <typeparamref name="TModule"/> is loaded or not.
        /// </summary>
        /// <typeparam name="TModule">The type of the module.</typeparam>
        /// <returns>Returns <see langword="true"/> if the module is loaded, otherwise <see langword="false"/>.</returns>
        public bool IsModuleLoaded<TModule>()
            where TModule : IModule => this.IsModuleLoaded(typeof(TModule));

        /// <summary>
        /// Returns a value, indicating whether the module defined by <paramref name="moduleType"/> is loaded or not.
        /// </summary>
        /// <param name="moduleType">The type of the module.</param>
        /// <returns>Returns <see langword="true"/> if the module is loaded, otherwise <see langword="false"/>.</returns>
        /// <exception cref="ArgumentNullException">If <paramref name="moduleType"/> is <see langword="null"/>.</exception>
        public bool IsModuleLoaded(Type moduleType)
        {
            Guard.ArgumentTypeIsAssignable(typeof(IModule), moduleType, nameof(moduleType));
            return this.loadedModules.Contains(moduleType);
        }

        /// <summary>
        /// Gets the module instance of a loaded module defined through <typeparamref name="TModule"/> or <see langword="null"/>, if no module of this type was loaded.
        /// </summary>
        /// <typeparam name="TModule">The type of the module to retrieve the loaded instance of.</typeparam>
        /// <returns>The module instance of <typeparamref name="TModule"/> or <see langword="null"/> if not loaded.</returns>
        public TModule GetLoadedModule<TModule>()
            where TModule : class, IModule => this.GetLoadedModule(typeof(TModule)) as TModule;

        /// <summary>
        /// Gets the module instance of a loaded module defined through <paramref name="moduleType"/> or <see langword="null"/>, if not loaded.
        /// </summary>
        /// <param name="moduleType">The type of the module to retrieve the loaded instance of.</param>
        /// <returns>The module instance or <see langword="null"/> if not loaded.</returns>
        public IModule GetLoadedModule(Type moduleType)
        {
            Guard.ArgumentTypeIsAssignable(typeof(IModule), moduleType, nameof(moduleType));
            IModule module = null;
            ModuleDescription moduleDescription = this.GetLoadedModuleDescription(moduleType);
            if (moduleDescription != null)
            {
                module = moduleDescription.Module;
            }

            return module;
        }

        /// <summary>
        /// Runs the module tasks like module retrieval, validation and load in one run step.
        /// </summary>
        public virtual void Run()
        {
            // Order matters: types are sorted by dependency first, then resolved, then every
            // module is configured before any is post-configured.
            var moduleTypes = this.RetrieveModuleTypes();
            var modules = this.LoadModules(moduleTypes);
            this.ConfigureModules(modules);
            this.PostConfigureModules(modules);
        }

        /// <summary>
        /// Retrieves the module types to load from the catalog ordered by dependency.
        /// </summary>
        /// <returns>The sorted set of modules to load by considering dependency constraints.</returns>
        /// <exception cref="CyclicDependencyFoundException">If there are circular dependencies discovered.</exception>
        /// <exception cref="ModularityException">If there are missing dependencies discovered.</exception>
        /// <remarks>
        /// It returns the types that should also be retrieved out of the container
        /// by taking into account dependency 
        /// </remarks>
        protected virtual IEnumerable<Type> RetrieveModuleTypes()
        {
            var solver = new ModuleDependencySolver();
            // Each dependency is reflected as well, so a module the catalog never lists can still
            // get into the solver through another module's dependency list.
            foreach (var item in this.Catalog.RetrieveCatalogItems())
            {
                solver.AddModule(item.ModuleType);

                // reflect module 
                solver.ReflectModule(item.ModuleType);

                // get the required dependencies of the module
                var requiredDependencies = item.Dependencies.ToList();

                // add the required dependencies to the solver and reflect them to get their required and provided interfaces.
                foreach (var dependency in requiredDependencies)
                {
                    solver.AddRequiredDependency(item.ModuleType, dependency);
                    solver.ReflectModule(dependency);
                }

                // add required interfaces
                foreach (var requiredInterface in item.RequiredInterfaces)
                {
                    solver.AddRequiredInterface(item.ModuleType, requiredInterface);
                }

                // add provided interfaces
                foreach (var providedInterface in item.ProvidedInterfaces)
                {
                    solver.AddProvidedInterface(item.ModuleType, providedInterface);
                }
            }

            // Throws here on a cycle or a missing dependency, before any module is resolved from
            // the container.
            return solver.Solve();
        }

        /// <summary>
        /// Loads the modules defined by the types enumeration.
        /// </summary>
        /// <param name="moduleTypes">The module types to load.</param>
        /// <returns>The module instances of newly loaded modules.</returns>
        /// <exception cref="ModularityException">If a module type can not be resolved.</exception>
        /// <remarks>All modules that are part of the result are already loaded and known to <see cref="LoadedModuleDescriptions"/>.</remarks>
        protected virtual IEnumerable<ModuleDescription> LoadModules(IEnumerable<Type> moduleTypes)
        {
            Guard.ArgumentIsNotNull(moduleTypes, nameof(moduleTypes));

            // create a collection of new loaded modules
            var loadedInstances = new ModuleDescriptionCollection();

            // The order of the types is kept, so later configuration follows dependency order.
            foreach (var moduleType in moduleTypes)
            {
                // do nothing if already loaded
                if (!this.loadedModules.Contains(moduleType))
                {
                    var moduleName = this.RetrieveModuleName(moduleType);
                    try
                    {
                        var module = (IModule)this.serviceLocator.Resolve(moduleType);
                        // Not yet added to loadedModules; ConfigureModules does that, so
                        // IsModuleLoaded stays false until configuration.
                        loadedInstances.Add(new ModuleDescription(moduleName, moduleType, module));
                    }
                    catch (ResolutionException ex)
                    {
                        string lMessage = string.Format(
                            CultureInfo.InvariantCulture,
                            "Could not load module '{0}'.",
                            moduleName);

                        this.Tracer.Error(lMessage);
                        // The container's exception and its causing exception are both passed on,
                        // so the root failure is still reachable from the ModularityException.
                        throw new ModularityException(lMessage, ex, ex.CausingException);
                    }
                }
            }

            return loadedInstances.AsEnumerable();
        }

        /// <summary>
        /// Retrieves the name of the module described by <paramref name="moduleType"/> from its attributes or take its full type name.
        /// </summary>
        /// <param name="moduleType">The module type to analyse.</param>
        /// <returns>The name of the module.</returns>
        /// <exception cref="ArgumentNullException">If <paramref name="moduleType"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">If <paramref name="moduleType"/> does not implement <see cref="IModule"/>.</exception>
        /// <remarks>
        /// Currently it only searches for attributes of type <see cref="ModuleNameAttribute"/>. If found this property of the attribute is taken.
        /// Otherwise the type's full name is taken.
        /// </remarks>
        protected virtual string RetrieveModuleName(Type moduleType)
        {
            Guard.ArgumentTypeIsAssignable(typeof(IModule), moduleType, nameof(moduleType));
            // Full type name is the fallback when no ModuleNameAttribute is present.
            string name = moduleType.FullName;
            var attribute = moduleType.GetCustomAttribute<ModuleNameAttribute>();
            if (attribute != null)
            {
                name = attribute.ModuleName;
            }

            return name;
        }

        /// <summary>
        /// Configures all modules according to the implementation.
        /// </summary>
        /// <param name="modules">The modules to configure.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="modules"/> is <see langword="null"/>.</exception>
        /// <exception cref="ModularityException">If a configuration occurred</exception>
        /// <remarks>
        /// <para>
        /// All modules that are configured are marked as added, even if they will not be configured successfully.
        /// </para>
        /// </remarks>
        protected virtual void ConfigureModules(IEnumerable<ModuleDescription> modules)
        {
            Guard.ArgumentIsNotNull(modules, nameof(modules));
            var errors = new List<Exception>();
            var modulesWithError = new List<string>();

            // Keeps going after a failure so that every module gets a Configure attempt and all
            // errors are reported together in one exception.
            foreach (var module in modules)
            {
                try
                {
                    module.Module.Configure();
                }
                catch (Exception ex)
                {
                    errors.Add(ex);
                    modulesWithError.Add(module.Name);
                }

                // Runs even when Configure threw, so a failed module still counts as loaded and
                // can later be started and looked up.
                this.loadedModules.Add(module);
            }

            if (errors.Count > 0)
            {
                throw new ModularityException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Could not configure module(s): '{0}'. See inner exception(s) for details.",
                        string.Join(",", modulesWithError.Distinct())),
                    new AggregateException(errors));
            }
        }

        /// <summary>
        /// Performs post configure steps on all modules according to the implementation.
        /// </summary>
        /// <param name="modules">The modules to configure.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="modules"/> is <see langword="null"/>.</exception>
        /// <exception cref="ModularityException">If an error occurred during post configuration.</exception>
        protected virtual void PostConfigureModules(IEnumerable<ModuleDescription> modules)
        {
            Guard.ArgumentIsNotNull(modules, nameof(modules));
            var errors = new List<Exception>();
            List<string> modulesWithError = new List<string>();

            // Only reached when every Configure succeeded, because ConfigureModules throws first
            // if any failed.
            foreach (var module in modules)
            {
                try
                {
                    module.Module.PostConfigure();
                }
                catch (Exception ex)
                {
                    errors.Add(ex);
                    modulesWithError.Add(module.Name);
                }
            }

            if (errors.Count > 0)
            {
                throw new ModularityException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Could not post configure module(s): '{0}'. See inner exception(s) for details.",
                        string.Join(",", modulesWithError.Distinct())),
                    new AggregateException(errors));
            }
        }

        /// <summary>
        /// Starts up all <see cref="IActiveModule"/>.
        /// </summary>
        /// <param name="startupProgress">Is used to report startup progress to clients.</param>
        public virtual void StartupActiveModules(IStartupProgress startupProgress)
        {
            Guard.ArgumentIsNotNull(startupProgress, () => startupProgress);

            // A module without a StartupOrder gets (int.MaxValue, int.MaxValue) and so starts
            // last. Modules with an equal order keep their load order because OrderBy is stable.
            var modulesToStart = this.loadedModules
                .Select(m => new { ModuleDescription = m, ActiveModule = m.Module as IActiveModule })
                .Where(m => m.ActiveModule != null)
                .Select(m => new { m.ModuleDescription, m.ActiveModule, StartupOrder = m.ActiveModule.StartupOrder ?? new StartupOrder(int.MaxValue, int.MaxValue) })
                .OrderBy(m => m.StartupOrder.Major)
                .ThenBy(m => m.StartupOrder.Minor)
                .ToList();

            // Groups by StartupOrder equality, so modules without an order, which all share
            // (MaxValue, MaxValue), are reported together as well.
            modulesToStart.GroupBy(a => a.StartupOrder)
                .Where(group => group.Count() >= 2)
                .ForEach(group => this.Tracer.Warning("Following active modules have the same startup order: {0}", string.Join(", ", group.Select(g => g.ActiveModule.GetType()))));

            foreach (var module in modulesToStart)
            {
                var name = module.ModuleDescription.Name;

                DateTime tempStart = DateTime.UtcNow;
                long ticksTempStart = tempStart.Ticks;
                this.Tracer.Info(string.Format(CultureInfo.InvariantCulture, "Prepare starting module {0}", name));

                // Already started modules are skipped, so a second call starts only the modules
                // loaded since the first.
                if (!this.startedModules.Contains(module.ModuleDescription))
                {
                    try
                    {
                        this.Tracer.Info(string.Format(CultureInfo.InvariantCulture, "Starting module {0}",name));
                        module.ActiveModule.Startup(startupProgress);
                    }
                    catch (Exception ex)
                    {
                        this.Tracer.Info(
                            string.Format(
                                CultureInfo.InvariantCulture,
                                "Starting module {0} caused the following error {1}",
                                name,
                                ex.Message));

                        // The first failure stops the loop; later modules do not start, and the
                        // ones already started stay in startedModules.
                        throw new ModularityException(
                            string.Format(
                                CultureInfo.InvariantCulture,
                                "Could not start up module: '{0}'. See inner exception(s) for details.",
                                ex),
                            ex);
                    }

                    this.startedModules.Add(module.ModuleDescription);

                    // Measured in UTC ticks; for example, 25,000,000 ticks make 2500 ms.
                    TimeSpan idleTime = new TimeSpan(DateTime.UtcNow.Ticks - ticksTempStart);
                    this.Tracer.Info(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "Module {0} started, elapsed time (in milliseconds): {1}",
                            name,
                            idleTime.TotalMilliseconds.ToString(CultureInfo.InvariantCulture)));
                }
            }
        }

        /// <summary>
        /// Shuts down all <see cref="IActiveModule"/>.
        /// </summary>
        public virtual void ShutdownActiveModules()
        {
            // Reverse of the startup order, so modules with no order, which started last, are shut
            // down first.
            var modulesToStop = this.startedModules
                .Select(m => new { ModuleDescription = m, ActiveModule = m.Module as IActiveModule })
                .Where(m => m.ActiveModule != null)
                .Select(m => new { m.ModuleDescription, m.ActiveModule, StartupOrder = m.ActiveModule.StartupOrder ?? new StartupOrder(int.MaxValue, int.MaxValue) })
                .OrderByDescending(m => m.StartupOrder.Major)
                .ThenByDescending(m => m.StartupOrder.Minor)
                .ToList();

            modulesToStop.GroupBy(a => a.StartupOrder)
                .Where(group => group.Count() >= 2)
                .ForEach(group => this.Tracer.Warning("Following active modules have the same shutdown order: {0}", string.Join(", ", group.Select(g => g.ActiveModule.GetType()))));

            foreach (var module in modulesToStop)
            {
                // The list is a snapshot taken before the loop, so removal inside the loop does
                // not disturb enumeration.
                if (this.startedModules.Contains(module.ModuleDescription))
                {
                    try
                    {
                        module.ActiveModule.Shutdown();
                    }
                    catch (Exception ex)
                    {
                        // On failure the module stays in startedModules and the rest are left
                        // running, so calling again retries from this module.
                        throw new ModularityException(
                            string.Format(
                                CultureInfo.InvariantCulture,
                                "Could not shut down module: '{0}'. See inner exception(s) for details.",
                                ex),
                            ex);
                    }

                    this.startedModules.Remove(module.ModuleDescription);
                }
            }
        }

        /// <summary>
        /// A class to take module descriptions as keyed items by using the module's type as key.
        /// </summary>
        private class ModuleDescriptionCollection : KeyedCollection<Type, ModuleDescription>
        {
            /// <summary>
            /// The type is the key, so any lookup by Type finds the single description for that
            /// module type.
            /// </summary>
            protected override Type GetKeyForItem(ModuleDescription item)
            {
                Guard.ArgumentIsNotNull(item, nameof(item));
                return item.ModuleType;
            }
        }
    }
}
