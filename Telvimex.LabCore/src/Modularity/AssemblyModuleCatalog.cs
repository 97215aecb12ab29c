using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

namespace Telvimex.LabCore.Modularity {
    using Collection = System.Collections.ObjectModel.Collection<ModuleCatalogItem>;

    /// <summary>
    /// Catalogs every concrete type in one assembly that can be assigned to IModule, with no dependencies
    /// recorded for any of them.
    /// </summary>
    public class AssemblyModuleCatalog : ModuleCatalogBase {
        #region Constructors

        public AssemblyModuleCatalog(Assembly assembly) {
            Guard.ArgumentIsNotNull(assembly, "assembly");

            // GetTypes loads every type in the assembly, so a type that cannot be resolved makes
            // the whole constructor throw instead of skipping that type.
            var moduleTypes = assembly.GetTypes()
                .Where(type => !type.IsAbstract && typeof (IModule).IsAssignableFrom(type));

            foreach (var moduleType in moduleTypes) {
                CatalogItems.Add(new ModuleCatalogItem(moduleType));
            }
        }

        /// <summary>
        /// The assembly is loaded into the normal load-from context, so its types can be
        /// instantiated when modules are created.
        /// </summary>
        public AssemblyModuleCatalog(string assemblyFile) : this(Assembly.LoadFrom(assemblyFile)) {}

        #endregion

    }
}
