/*
 * Combines several module catalogs into one. Add appends a catalog and returns this instance so
 * calls can be chained, and retrieval yields each catalog's items in the order they were added.
 */
namespace Telvimex.LabCore.Modularity {
    public class ComposableModuleCatalog : ContainerModuleCatalogBase {
        #region Constructors

        public ComposableModuleCatalog() { }
        #endregion

        #region Instance Methods
        public ComposableModuleCatalog Add(IModuleCatalog catalog) {
            Guard.ArgumentIsNotNull(catalog, "catalog");
            Catalogs.Add(catalog);
            return this;
        }
        #endregion
    }
}
