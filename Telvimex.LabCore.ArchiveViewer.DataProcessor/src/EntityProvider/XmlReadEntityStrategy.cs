namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.EntityProvider
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// Reads entities from an entity file of an archive part: a document whose root holds one
    /// element per entity, each carrying its lookup identifier in the LookupId attribute. The
    /// document is validated against the schema before any entity is read, so a file that does not
    /// match the schema yields an <see cref="XmlSchemaValidationException"/>.
    /// </summary>
    /// <typeparam name="T">The entity type, read with the XML serializer.</typeparam>
    public class XmlReadEntityStrategy<T> : IReadEntityStrategy<T>
    {
        /// <summary>
        /// The attribute of an entity element that holds its lookup identifier.
        /// </summary>
        public const string LookupIdAttribute = "LookupId";

        private readonly XmlSerializer serializer = new XmlSerializer(typeof(T));

        public T ReadEntity(Stream file, string lookupId, string schemaContent)
        {
            return this.ReadEntities(file, new[] { lookupId }, schemaContent).FirstOrDefault();
        }

        public IEnumerable<T> ReadEntities(Stream file, IEnumerable<string> lookupIdentifiers, string schemaContent)
        {
            Guard.ArgumentIsNotNull(file, () => file);
            Guard.ArgumentIsNotNull(lookupIdentifiers, () => lookupIdentifiers);
            Guard.ArgumentIsNotNull(schemaContent, () => schemaContent);

            var wanted = new HashSet<string>(lookupIdentifiers);
            var document = LoadValidated(file, schemaContent);
            var result = new List<T>();
            foreach (var element in document.Root.Elements())
            {
                var lookupId = (string)element.Attribute(LookupIdAttribute);
                if (lookupId != null && wanted.Contains(lookupId))
                {
                    using (var reader = element.CreateReader())
                    {
                        result.Add((T)this.serializer.Deserialize(reader));
                    }
                }
            }

            return result;
        }

        private static XDocument LoadValidated(Stream file, string schemaContent)
        {
            var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
            using (var schemaReader = XmlReader.Create(new StringReader(schemaContent)))
            {
                settings.Schemas.Add(null, schemaReader);
            }

            settings.ValidationEventHandler += (sender, e) =>
            {
                if (e.Severity == XmlSeverityType.Error)
                {
                    throw e.Exception;
                }
            };

            using (var reader = XmlReader.Create(file, settings))
            {
                return XDocument.Load(reader);
            }
        }
    }
}
