namespace Telvimex.LabCore.Modularity
{
    /// <summary>
    /// A module catalog that can be filled by code.
    /// </summary>
    public class StaticModuleCatalog : ModuleCatalogBase
    {
        /// <summary>
        /// Adds a module catalog item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>This catalog.</returns>
        public StaticModuleCatalog Add(ModuleCatalogItem item)
        {
            Guard.ArgumentIsNotNull(item, "item");
            // Returns this catalog so calls can be chained.
            this.CatalogItems.Add(item);
            return this;
        }
    }
}
