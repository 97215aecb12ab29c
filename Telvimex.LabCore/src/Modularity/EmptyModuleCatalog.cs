namespace Telvimex.LabCore.Modularity {
    /// <summary>
    /// A <see cref="EmptyModuleCatalog"/> that is, well, empty. <para/> 
    /// This class is used if a catalog is needed, but no modules are used.
    /// </summary>
    public sealed class EmptyModuleCatalog : ModuleCatalogBase {}
}
