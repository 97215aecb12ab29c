/*
 * Reads an XML document from a stream into a T, building a new XmlSerializer for T on each call.
 */
using System.IO;
using System.Xml.Serialization;
using Telvimex.LabCore.ArchiveViewer.Contracts.Readers;

namespace Telvimex.LabCore.ArchiveViewer.ArchiveFileAccess
{
    public class GenericDeserialization<T> : IGenericDeserialization<T>
    {
        public T Deserialize(Stream stream)
        {
            var xmlSerializer = new XmlSerializer(typeof(T));
            return (T)xmlSerializer.Deserialize(stream);
        }
    }
}
