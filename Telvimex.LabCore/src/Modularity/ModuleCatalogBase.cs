using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;


namespace Telvimex.LabCore.Modularity {
    /// <summary>
    /// A base <see cref="IModuleCatalog"/>
    /// </summary>
    public abstract class ModuleCatalogBase : IModuleCatalog {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleCatalogBase"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string", Justification = "This is required for the API.")]
        protected ModuleCatalogBase() { this.CatalogItems = new Collection<ModuleCatalogItem>(); }

        #region IModuleCatalog Members

        /// <summary>
        /// Gets the catalog items.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string", Justification = "This is required for the API.")]
        protected Collection<ModuleCatalogItem> CatalogItems { get; private set; }

        /// <summary>
        /// Retrieves the <see cref="ModuleCatalogItem"/>s in this <see cref="IModuleCatalog"/>.
        /// </summary>
        /// <returns>All the <see cref="ModuleCatalogItem"/>s in this <see cref="IModuleCatalog"/></returns>
        public IEnumerable<ModuleCatalogItem> RetrieveCatalogItems() {
            // Returns a live view over the collection rather than a snapshot, so items a derived
            // class adds later are seen by callers who enumerate again.
            return this.CatalogItems.AsEnumerable();
        }

        #endregion
    }
}
