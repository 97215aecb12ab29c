/*
 * Base for catalogs made of other catalogs. Subclasses add children to Catalogs, and
 * RetrieveCatalogItems concatenates each child's items in the order the children were added.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telvimex.LabCore.Modularity {
    using Collection = Collection<IModuleCatalog>;

    public abstract class ContainerModuleCatalogBase : IModuleCatalog {
        #region Constructors

        protected ContainerModuleCatalogBase() { Catalogs = new Collection(); }
        #endregion

        #region Instance Properties
        protected Collection Catalogs { get; private set; }
        #endregion

        #region IModuleCatalog Members

        public IEnumerable<ModuleCatalogItem> RetrieveCatalogItems() {
            // SelectMany is deferred, so children are queried on every enumeration and catalogs
            // added later still appear.
            return Catalogs.SelectMany(catalog => catalog.RetrieveCatalogItems());
        }
        #endregion
    }
}
