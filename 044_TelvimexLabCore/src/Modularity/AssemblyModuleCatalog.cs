using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

namespace Telvimex.LabCore.Modularity {
    using Collection = System.Collections.ObjectModel.Collection<ModuleCatalogItem>;

    /// <summary>
    /// Catalogs every type in one assembly that can be assigned to IModule, with no dependencies
    /// recorded for any of them.
    /// </summary>
    public class AssemblyModuleCatalog : ModuleCatalogBase {
        #region Constructors

        public AssemblyModuleCatalog(Assembly assembly) {
            Guard.ArgumentIsNotNull(assembly, "assembly");

            // GetTypes loads every type in the assembly, so a type that cannot be resolved makes
            // the whole constructor throw instead of skipping that type.
            var moduleTypes = assembly.GetTypes()
                .Where(type => typeof (IModule).IsAssignableFrom(type));

            foreach (var moduleType in moduleTypes) {
                CatalogItems.Add(new ModuleCatalogItem(moduleType));
            }
        }

        /// <summary>
        /// A reflection-only load gives types that can be inspected but not instantiated, so
        /// callers must load the assembly normally before creating modules.
        /// </summary>
        public AssemblyModuleCatalog(string assemblyFile) : this(Assembly.ReflectionOnlyLoadFrom(assemblyFile)) {}

        #endregion

    }
}
