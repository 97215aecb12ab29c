/*
 * Maps a dye id stored in a file to one of the available dye categories.
 */
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Rdml", Justification = "Rdml is name of file format.")]
    public interface IRdmlMappingResolver
    {
        /// <summary>
        /// The available dyes come in as a read-only collection, so the resolver picks from them
        /// but cannot change the list through it.
        /// </summary>
        DimCategory ResolveDyeId(string storedDyeId, System.Collections.ObjectModel.ReadOnlyCollection<DimCategory> availableDyes);
    }
}
