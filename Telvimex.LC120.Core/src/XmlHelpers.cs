namespace Telvimex.LC120.Core
{
    using System;
    using System.Collections.Concurrent;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    #region [ XmlHelpers ]

    /// <summary>
    /// Provides helper methods for XML manipulation.
    /// </summary>
    public static class XmlHelpers
    {
        /// <summary>
        /// Serializers created with extra types, reused per type and list of supported types.
        /// </summary>
        private static readonly ConcurrentDictionary<string, XmlSerializer> SerializerCache =
            new ConcurrentDictionary<string, XmlSerializer>();

        /// <summary>
        /// Returns a shared serializer for the specified type and list of supported types.
        /// </summary>
        private static XmlSerializer GetSerializer(Type type, Type[] supportedTypes)
        {
            StringBuilder key = new StringBuilder(type.AssemblyQualifiedName);
            if (supportedTypes != null)
            {
                foreach (Type supportedType in supportedTypes)
                {
                    key.Append('|').Append(supportedType == null ? string.Empty : supportedType.AssemblyQualifiedName);
                }
            }

            return SerializerCache.GetOrAdd(key.ToString(), k => new XmlSerializer(type, supportedTypes));
        }
        /// <summary>
        /// Deserializes the specified list of <see cref="XmlElement"/>s into <typeparamref name="T"/>
        /// object.
        /// </summary>
        /// <typeparam name="T">Type of the resulting object.</typeparam>
        /// <param name="data">List of <see cref="XmlElement"/> representing single XML object.</param>
        /// <param name="supportedTypes">List of supported <see cref="Type"/>s that can be part
        /// of the serialization.</param>
        /// <returns>Instance of <typeparamref name="T"/> object or <c>null</c> if the data do not
        /// contain serialized object of type <typeparamref name="T"/>.</returns>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times",
            Justification = "Suppressed to preserve readability. Trying to dispose StringReader for the second time is not a problem.")]
        public static T Deserialize<T>(XmlElement[] data, Type[] supportedTypes = null) where T : class
        {
            T result = null;

            // A null or empty array, or a null first element, returns null without throwing.
            if (data != null && data.Length > 0)
            {
                XmlElement firstElement = data.First();
                if (firstElement != null && firstElement.OuterXml != null)
                {
                    using (StringReader stringReader = new StringReader(firstElement.OuterXml))
                    {
                        using (XmlTextReader xmlReader = new XmlTextReader(stringReader))
                        {
                            // Clearing the resolver stops the reader from fetching external DTDs
                            // or entities while parsing the element's text.
                            xmlReader.XmlResolver = null;
                            // Only the first element is read; any further elements in the array
                            // are ignored. supportedTypes lets the serializer accept derived types
                            // named in the XML.
                            XmlSerializer deserializer = GetSerializer(typeof(T), supportedTypes);
                            object obj = deserializer.Deserialize(xmlReader);

                            if (obj is T)
                            {
                                result = (T)obj;
                            }
                            else
                            {
                                // A non-null result that is not a T is reported as an error rather
                                // than being returned as null.
                                throw new InvalidOperationException("Deserialized XML data are of a wrong type");
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Deserializes the specified list of <see cref="XmlElement"/>s into <typeparamref name="T"/>
        /// object.
        /// </summary>
        /// <typeparam name="T">Type of the resulting object.</typeparam>
        /// <param name="data">List of <see cref="XmlElement"/> representing single XML object.</param>
        /// <param name="schemaSet">Schema to validate the data on deserialize.</param>
        /// <returns>Instance of <typeparamref name="T"/> object or <c>null</c> if the data do not
        /// contain serialized object of type <typeparamref name="T"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="schemaSet"/> is <c>null</c>.</exception>
        /// <exception cref="InvalidOperationException">Validation of XML data is failed.</exception>
        public static T DeserializeWithValidation<T>(XmlElement[] data, XmlSchemaSet schemaSet) where T : class
        {
            // The schema set is checked before the data, so a null schema set throws even when the
            // data is empty.
            if (schemaSet == null)
            {
                throw new ArgumentNullException("schemaSet"); 
            }

            T result = null;

            if (data != null && data.Length > 0)
            {
                XmlElement firstElement = data.First();
                if (firstElement != null && firstElement.OuterXml != null)
                {
                    // Configure reader settings (validation of schema etc.).
                    XmlReaderSettings settings = new XmlReaderSettings()
                    {
                        ValidationType = ValidationType.Schema,
                        ValidationFlags = XmlSchemaValidationFlags.None,
                        Schemas = schemaSet,
                        IgnoreWhitespace = true,
                        IgnoreComments = true,
                    };

                    using (StringReader stringReader = new StringReader(firstElement.OuterXml))
                    {
                        // Validation is performed within deserialization process.
                        try
                        {
                            // Validation runs while the serializer reads, so a schema error
                            // surfaces partway through Deserialize rather than before it.
                            using (XmlReader xmlReader = XmlReader.Create(stringReader, settings))
                            {
                                // No extra types are passed here, so only T and the types
                                // reachable from its declaration can be deserialized.
                                XmlSerializer deserializer = new XmlSerializer(typeof(T));
                                object obj = deserializer.Deserialize(xmlReader);

                                if (obj is T)
                                {
                                    result = (T)obj;
                                }
                                else
                                {
                                    throw new InvalidOperationException("Deserialized XML data are of a wrong type");
                                }
                            }
                        }
                        catch (XmlSchemaValidationException ex)
                        {
                            // Schema failures are rethrown as InvalidOperationException, the same
                            // type the serializer itself uses for malformed input, so callers can
                            // catch a single exception type.
                            throw new InvalidOperationException("Schema validation error.", ex);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Serializes the specified data.
        /// </summary>
        /// <typeparam name="T">Type of the data to serialize.</typeparam>
        /// <param name="data">Data to serialize.</param>
        /// <param name="supportedTypes">List of supported <see cref="Type"/>s that can be part
        /// of the serialization.</param>
        /// <returns>Serialized data represented by XML.</returns>
        [SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes",
            MessageId = "System.Xml.XmlNode", Justification = "Method is required to return the XmlDocument.")]
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times",
            Justification = "Suppressed to preserve readability. Trying to dispose XmlWriter for the second time is not a problem.")]
        public static XmlDocument Serialize<T>(T data, Type[] supportedTypes = null)
        {
            StringBuilder stringBuilder = new StringBuilder();

            // Writing into a StringBuilder makes the XML declaration report UTF-16, and LoadXml
            // accepts that because it parses from a string.
            using (XmlWriter xmlWriter = XmlWriter.Create(stringBuilder))
            {
                XmlSerializer serializer = GetSerializer(typeof(T), supportedTypes);
                serializer.Serialize(xmlWriter, data);
                // Flushing and closing inside the using block ensures the builder holds the
                // complete document before it is read; the second dispose at the end of the block
                // does nothing further.
                xmlWriter.Flush();
                xmlWriter.Close();
            }

            // The document is built by re-parsing text, so whitespace and formatting follow the
            // writer's default settings.
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                // Serialized output that cannot be re-parsed is wrapped so that callers see an
                // InvalidOperationException instead of an XmlException.
                xmlDoc.LoadXml(stringBuilder.ToString());
            }
            catch (XmlException ex)
            {
                throw new InvalidOperationException("Unable to parse serialized data to XML.", ex);
            }
            
            return xmlDoc;
        }
    }

    #endregion
}
