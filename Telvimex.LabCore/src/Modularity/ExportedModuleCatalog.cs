/*
 * Builds the module catalog from MEF parts that export the IModule contract, adding one catalog
 * item per distinct part type. By default the parts come from the Telvimex.*.dll files in the
 * application's folder and, when there is one, from the entry assembly; a derived class can pass
 * any other catalog to the protected constructor.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition.ReflectionModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Telvimex.LabCore.Modularity {
    /// <summary>
    /// The modules exported to MEF (<c>[Export(typeof(IModule))]</c>) by the assemblies
    /// "Telvimex.*.dll" beside the application (and by the application itself).
    /// </summary>
    public class ExportedModuleCatalog : ModuleCatalogBase {
        public ExportedModuleCatalog()
            : this(CreateApplicationCatalog()) {
        }

        /// <summary>Lists the module types the catalog's parts export as <see cref="IModule"/>.</summary>
        protected ExportedModuleCatalog(ComposablePartCatalog catalog) {
            // Distinct keeps one catalog item per type when the same type appears as more than one
            // part.
            Guard.ArgumentIsNotNull(catalog, () => catalog);
            var contractName = System.ComponentModel.Composition.AttributedModelServices.GetContractName(typeof(IModule));
            var moduleTypes = catalog.Parts
                .Where(part => part.ExportDefinitions.Any(export => export.ContractName == contractName))
                .Select(part => ReflectionModelServices.GetPartType(part).Value)
                .Distinct();
            foreach (var moduleType in moduleTypes) {
                CatalogItems.Add(new ModuleCatalogItem(moduleType));
            }
        }

        private static ComposablePartCatalog CreateApplicationCatalog() {
            var aggregateCatalog = new AggregateCatalog();
            // GetEntryAssembly can return null, for example when the process was not started from
            // a managed executable.
            var entryAssembly = Assembly.GetEntryAssembly();
            // Without an entry assembly, the folder of this library's assembly is searched
            // instead.
            var directory = Path.GetDirectoryName((entryAssembly ?? Assembly.GetExecutingAssembly()).Location);
            aggregateCatalog.Catalogs.Add(new DirectoryCatalog(directory, "Telvimex.*.dll"));
            if (entryAssembly != null) {
                aggregateCatalog.Catalogs.Add(new AssemblyCatalog(entryAssembly));
            }
            return aggregateCatalog;
        }
    }
}
