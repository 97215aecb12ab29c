namespace Telvimex.LabCore.Modularity
{
	using System.Collections.Generic;

	/// <summary>
	/// Provides the description and dependency information about available modules.
	/// </summary>
	public interface IModuleCatalog
    {
		/// <summary>
		/// Returns the ModuleCatalogItems.
		/// </summary>
		/// <returns>An <see cref="IEnumerable{T}"/> of <see cref="ModuleCatalogItem"/>.</returns>
		IEnumerable<ModuleCatalogItem> RetrieveCatalogItems();
    }
}
