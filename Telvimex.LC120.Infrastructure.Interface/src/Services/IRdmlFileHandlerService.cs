/*
 * Adds RDML loading overloads to the file loader that take a FileAccess mode, with or without a
 * mapping resolver.
 */
using System.IO;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Rdml", Justification = "Rdml is name of file format.")]
    public interface IRdmlFileHandlerService : IFileLoader
    {
        /// <summary>
        /// FileAccess from System.IO selects Read, Write or ReadWrite access to the file.
        /// </summary>
        DomainModelContainer LoadFile(string filePath, FileAccess fileAccess);
        DomainModelContainer LoadFile(string filePath, IRdmlMappingResolver mappingResolver, FileAccess fileAccess);
    }
}
