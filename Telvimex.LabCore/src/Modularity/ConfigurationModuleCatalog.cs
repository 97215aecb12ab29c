/*
 * Builds catalog items from a modularity configuration section. Each module element becomes one
 * item, whose dependencies are the configured types of its dependency elements, kept in
 * configuration order.
 */
namespace Telvimex.LabCore.Modularity {
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Configuration;

    public class ConfigurationModuleCatalog : ModuleCatalogBase {
        public ConfigurationModuleCatalog(ModularitySection section) {
            // A null section is accepted and leaves the catalog empty.
            if (section != null) {
                foreach (ModuleElement moduleElement in section.Modules) {
                    var dependencies = new Collection<Type>();
                    if (moduleElement.Dependencies != null) {
                        foreach (DependencyElement dependencyElement in moduleElement.Dependencies) {
                            dependencies.Add(dependencyElement.ConfiguredType);
                        }
                    }
                    ModuleCatalogItem item = new ModuleCatalogItem(moduleElement.ConfiguredType, dependencies.AsEnumerable());
                    CatalogItems.Add(item);
                }

            }
        }
    }
}
