/*
 * Contract for parsing entities of type T from a stream, picked by lookup identifier, with the
 * schema text passed in.
 */
namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.EntityProvider
{
    using System.Collections.Generic;
    using System.IO;

    public interface IReadEntityStrategy<T>
    {
        T ReadEntity(Stream file, string lookupId, string schemaContent);

        IEnumerable<T> ReadEntities(Stream file, IEnumerable<string> lookupIdentifiers, string schemaContent);
    }
}
