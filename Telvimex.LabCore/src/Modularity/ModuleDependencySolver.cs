using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.Tracing;

namespace Telvimex.LabCore.Modularity
{

    /// <summary>
    /// Provides the necessary machinery to solve ordering issues, based upon the modules required dependencies.
    /// </summary>
    public class ModuleDependencySolver
    {
        #region Methods

        /// <summary>
        /// Adds a module to the dependency tree which will be resolved with the <see cref="Solve"/> method.
        /// </summary>
        /// <param name="module">The module.</param>
        public void AddModule(Type module)
        {
            Guard.ArgumentTypeIsAssignable(typeof(IModule), module, "module");

            // Duplicate adds are ignored, so every type keeps exactly one ModuleDependency, and
            // registration order decides the order in which roots are visited in Solve.
            if (!requiredModulesLookup.ContainsKey(module))
            {
                ModuleDependency moduleDependency = new ModuleDependency(module);

                requiredModules.Add(moduleDependency);
                requiredModulesLookup.Add(module, moduleDependency);
            }
        }

        /// <summary>
        /// Adds a required dependency between the two given modules when resolving the order with the <see cref="Solve"/> method.
        /// Causes the modules automatically being added to the dependency tree.
        /// </summary>
        /// <param name="module">The module to add the dependency to.</param>
        /// <param name="dependency">The dependency where the module should require.</param>
        public void AddRequiredDependency(Type module, Type dependency)
        {
            Guard.ArgumentTypeIsAssignable(typeof(IModule), module, "module");
            Guard.ArgumentTypeIsAssignable(typeof(IModule), dependency, "dependency");

            AddModule(module);
            AddModule(dependency);

            // RequiredModules is a set, so adding the same dependency twice has no effect.
            requiredModulesLookup[module].RequiredModules.Add(dependency);
        }

        /// <summary>
        /// Adds a provided interface to the dependency solver when resolving the order with the <see cref="Solve"/> method.
        /// Causes the modules to automatically being added to the dependency tree.
        /// </summary>
        /// <param name="module">The module which provides the interface.</param>
        /// <param name="providedInterfaceType">Type of the provided interface.</param>
        public void AddProvidedInterface(Type module, Type providedInterfaceType)
        {
            Guard.ArgumentTypeIsAssignable(typeof(IModule), module, "module");
            Guard.ArgumentIsNotNull(providedInterfaceType, "providedInterfaceType");

            AddModule(module);

            var moduleDependency = requiredModulesLookup[module];

            moduleDependency.ProvidedInterfaces.Add(providedInterfaceType);
        }

        /// <summary>
        /// Adds the required interface to the dependency solver when resolving the order with the <see cref="Solve"/> method.
        /// Causes the modules automatically being added to the dependency tree.
        /// </summary>
        /// <param name="module">The module which requires the interface.</param>
        /// <param name="requiredInterfaceType">Type of the required interface.</param>
        public void AddRequiredInterface(Type module, Type requiredInterfaceType)
        {
            Guard.ArgumentTypeIsAssignable(typeof(IModule), module, "module");
            Guard.ArgumentIsNotNull(requiredInterfaceType, "requiredInterfaceType");

            AddModule(module);

            requiredModulesLookup[module].RequiredInterfaces.Add(requiredInterfaceType);
        }

        /// <summary>
        /// Adds a forbidden module to the dependency solver when resolving the order with the <see cref="Solve"/> method.
        /// </summary>
        /// <param name="forbiddenModule">The forbidden module.</param>
        public void AddForbiddenModule(Type forbiddenModule)
        {
            Guard.ArgumentTypeIsAssignable(typeof(IModule), forbiddenModule, "forbiddenModule");

            // Forbidding does not remove a module that is already added. The conflict is raised by
            // Solve.
            forbiddenModules.Add(forbiddenModule);
        }

        /// <summary>
        /// Reflects the given module type and adds all required dependency ordering information given by specially marked attributes to the dependency tree.
        /// </summary>
        /// <param name="module">The module.</param>
        public void ReflectModule(Type module)
        {
            Guard.ArgumentTypeIsAssignable(typeof(IModule), module, "module");

            if (!reflectedModules.Add(module))
            {
                return;
            }

            foreach (RequiredModuleDependencyAttribute requiredModuleDependencyAttribute in module.GetCustomAttributes<RequiredModuleDependencyAttribute>(true))
            {
                AddRequiredDependency(module, requiredModuleDependencyAttribute.ModuleType);
                // Recurses so that the attributes of the dependency are also collected. Only
                // Locked states detect cycles, and Locked is set in Solve; modules already
                // reflected are skipped, so a cycle of attributes is left for Solve to report.
                ReflectModule(requiredModuleDependencyAttribute.ModuleType);
            }

            foreach (RequiredInterfaceAttribute requiredInterfaceAttribute in module.GetCustomAttributes<RequiredInterfaceAttribute>(true))
            {
                AddRequiredInterface(module, requiredInterfaceAttribute.RequiredInterfaceType);
            }

            foreach (ProvidedInterfaceAttribute providedInterfaceAttribute in module.GetCustomAttributes<ProvidedInterfaceAttribute>(true))
            {
                AddProvidedInterface(module, providedInterfaceAttribute.ProvidedInterfaceType);                
            }

            foreach (ForbiddenModuleAttribute forbiddenModuleAttribute in module.GetCustomAttributes<ForbiddenModuleAttribute>(true))
            {
                AddForbiddenModule(forbiddenModuleAttribute.ModuleType);
            }
        }

        /// <summary>
        /// Solves the dependency tree and returns a list of modules ordered based upon the specified dependencies.
        /// </summary>
        /// <returns>A list of modules in dependency order.</returns>
        public IEnumerable<Type> Solve()
        {
            var dependencyOrder = new List<ModuleDependency>();

            // Rebuilt on every call so that interfaces registered since the last Solve are
            // included. Module states are not reset, though, so modules already Resolved are not
            // emitted again by a later call.
            CreateProvidedInterfaceMapping();

            foreach (var module in requiredModules)
            {
                if (module.State == ItemState.Unresolved)
                {
                    ResolveDependencyTree(module, dependencyOrder, new List<ModuleDependency>());
                }
            }

            // Forbidden modules are checked only after ordering, so a cycle or a missing provider
            // is reported first. A type that was forbidden but never added does not raise an
            // error.
            foreach (var forbiddenModule in forbiddenModules)
            {
                if (requiredModulesLookup.ContainsKey(forbiddenModule))
                {
                    var message = String.Format(CultureInfo.InvariantCulture, "The forbidden module '{0}' was found.", forbiddenModule);

                    Tracer.Create<ModuleDependencySolver>().Error(message);
                    throw new ModularityException(message);
                }
            }
            // The projection is lazy, but it only reads dependencyOrder, which is fully built at
            // this point.
            return dependencyOrder.Select(s => s.ModuleType);
        }

        private void CreateProvidedInterfaceMapping()
        {
            providers = new Dictionary<Type, List<ModuleDependency>>();

            foreach (var moduleDependency in requiredModules)
            {
                foreach (var providedInterface in moduleDependency.ProvidedInterfaces)
                {
                    List<ModuleDependency> dependencyList;
                    if (!providers.TryGetValue(providedInterface, out dependencyList))
                    {
                        dependencyList = new List<ModuleDependency>();
                        providers.Add(providedInterface, dependencyList);
                    }

                    dependencyList.Add(moduleDependency);
                }
            }
        }

        private IEnumerable<ModuleDependency> GetProvidersForTypes(params Type[] types)
        {
            // A set, so a module that provides both the closed and the open generic type is
            // returned only once.
            var providers = new HashSet<ModuleDependency>();
            foreach (var typeOfInterest in types)
            {
                List<ModuleDependency> providerList;
                if (this.providers.TryGetValue(typeOfInterest, out providerList))
                {
                    providers.AddRange(providerList);
                }
            }

            return providers;
        }

        private void ResolveDependencyTree(ModuleDependency module, List<ModuleDependency> resolvedModules, List<ModuleDependency> currentChain)
        {
            currentChain.Add(module);
            // Marked Locked before the dependencies are visited, so that a path leading back to
            // this module is detected as a cycle rather than recursing without end.
            module.State = ItemState.Locked;

            foreach (var dependentModuleType in module.RequiredModules)
            {
                // The lookup cannot miss, because AddRequiredDependency adds both modules before
                // it records the dependency.
                ModuleDependency dependentModule = requiredModulesLookup[dependentModuleType];

                ProcessDependentModule(dependentModule, resolvedModules, currentChain);
            }

            foreach (var requiredInterface in module.RequiredInterfaces)
            {
                List<ModuleDependency> providers;
                // A closed generic requirement such as IFoo<int> is also satisfied by a module
                // that declares the open definition IFoo<>.
                if (requiredInterface.IsGenericType)
                {
                    providers = GetProvidersForTypes(requiredInterface, requiredInterface.GetGenericTypeDefinition()).ToList();
                }
                else
                {
                    providers = GetProvidersForTypes(requiredInterface).ToList();
                }

                if (providers.Count == 0)
                {
                    // Created only when a required interface has no provider, just before the
                    // exception is thrown.
                    modularityCheck = new ModularityExceptionMessageDefaultImplementationHint();
                    var hintMessage = modularityCheck.GetModulesHint(requiredInterface.Name);

                    string message;
                    if (!String.IsNullOrEmpty(hintMessage))
                    {
                        message = String.Format(CultureInfo.InvariantCulture, "No module was found to provide the interface '{0}' required for the module '{1}'. Are you missing one of the modules {2} or another module in the configuration providing an implementation of this interface?", requiredInterface, module.ModuleType, hintMessage);
                    }
                    else
                    {
                        message = String.Format(CultureInfo.InvariantCulture, "No module was found to provide the interface '{0}' required for the module '{1}'. Are you missing a module in the configuration?", requiredInterface, module.ModuleType);
                    }

                    Tracer.Create<ModuleDependencySolver>().Error(message);
                    throw new ModularityException(message);
                }

                // Several providers are allowed, and only a warning is logged.
                if (providers.Count > 1)
                {
                    Tracer.Create<ModuleDependencySolver>().Warning("The required interface '{0}' for module '{1}' is provided by multiple modules: {2}", requiredInterface, module.ModuleType, String.Join(", ", providers.Select(s => String.Format(CultureInfo.InvariantCulture, "'{0}'", s.ModuleType.ToString()))));
                }

                // Every provider is ordered before the requiring module, not only one of them,
                // even when several providers exist.
                foreach (var providerModule in providers)
                {
                    ProcessDependentModule(providerModule, resolvedModules, currentChain);
                }
            }

            // Added to the output only after every required module and interface provider, so
            // dependencies always come before the modules that need them (post-order).
            module.State = ItemState.Resolved;
            resolvedModules.Add(module);
            // Pops this module off the chain so that sibling branches do not see it as an
            // ancestor.
            currentChain.RemoveAt(currentChain.Count - 1);
        }

        private void ProcessDependentModule(ModuleDependency dependentModule, List<ModuleDependency> resolvedModules, List<ModuleDependency> currentChain)
        {
            switch (dependentModule.State)
            {
                case ItemState.Unresolved:
                    ResolveDependencyTree(dependentModule, resolvedModules, currentChain);
                    break;
                // A Locked module is still on the current chain, so meeting it again means a
                // cycle. Resolved modules fall through the switch and are skipped, because they
                // are already in the output.
                case ItemState.Locked:
                    var deadlockModules = new List<ModuleDependency>(currentChain) { dependentModule };
                    // Index of the first occurrence of the repeated module in the chain; the cycle
                    // runs from there back to itself. For the chain A -> B -> C that reaches B
                    // again, the reported chain is "B -> C -> B".
                    int cycleStart = (from item in deadlockModules.Select((m, i) => new { Index = i, Module = m }) where item.Module == dependentModule select item.Index).First();
                    var dependencyChain = deadlockModules.Skip(cycleStart).Select(s => s.ModuleType.ToString());

                    var message = String.Format(CultureInfo.InvariantCulture, "A cyclic dependency between modules was found. The invalid dependency chain is: {0}.", String.Join(" -> ", dependencyChain));

                    Tracer.Create<ModuleDependencySolver>().Error(message);
                    throw new ModularityException(message);
            }
        }

        #endregion

        #region Fields

        private readonly List<ModuleDependency> requiredModules = new List<ModuleDependency>();
        private readonly Dictionary<Type, ModuleDependency> requiredModulesLookup = new Dictionary<Type, ModuleDependency>();
        private readonly HashSet<Type> forbiddenModules = new HashSet<Type>();
        private readonly HashSet<Type> reflectedModules = new HashSet<Type>();

        private Dictionary<Type, List<ModuleDependency>> providers;

        private ModularityExceptionMessageDefaultImplementationHint modularityCheck;

        #endregion

        #region Private subtypes

        /// <summary>
        /// Per-type node of the dependency graph. State tracks the depth-first resolution:
        /// Unresolved until visited, Locked while on the current chain, Resolved once the module is
        /// in the output.
        /// </summary>
        private class ModuleDependency
        {
            #region Constructors

            public ModuleDependency(Type moduleType)
            {
                ModuleType = moduleType;
                RequiredModules = new HashSet<Type>();
                ProvidedInterfaces = new HashSet<Type>();
                RequiredInterfaces = new HashSet<Type>();
            }

            #endregion

            #region Public properties

            public Type ModuleType { get; private set; }

            public HashSet<Type> ProvidedInterfaces { get; private set; }

            public HashSet<Type> RequiredInterfaces { get; private set; }

            public HashSet<Type> RequiredModules { get; private set; }

            public ItemState State { get; set; }

            #endregion
        }

        private enum ItemState
        {
            Unresolved,

            Locked,

            Resolved
        }

        #endregion
    }
}
