using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Telvimex.LabCore.Modularity
{
    /// <summary>
    /// A serializable dictionary to use with the <see cref="XmlSerializer" />.
    /// </summary>
    /// <typeparam name="TKey">Type of key.</typeparam>
    /// <typeparam name="TValue">Type of value.</typeparam>
    [XmlRoot("ModularityHintDictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        /// <summary>
        /// This method is reserved and should not be used. When implementing the IXmlSerializable interface, you should return null.
        /// </summary>
        /// <returns>An <see cref="XmlSchema"/> that describes the XML representation of the object that is produced by the <see cref="IXmlSerializable.WriteXml(XmlWriter)"/> method and consumed by the <see cref="IXmlSerializable.ReadXml(XmlReader)"/> method.</returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> stream from which the object is deserialized.</param>
        public void ReadXml(XmlReader reader)
        {
            // Serializers are built on each call. Key and value types must be serializable by
            // XmlSerializer.
            var keySerializer = new XmlSerializer(typeof(TKey));
            var valueSerializer = new XmlSerializer(typeof(TValue));

            // Must be read before ReadStartElement, which moves the reader past the element.
            bool wasEmpty = reader.IsEmptyElement;
            // The wrapper element must be named ModularityHintDictionary, otherwise reading
            // throws.
            reader.ReadStartElement("ModularityHintDictionary");

            if (wasEmpty)
            {
                return;
            }

            // Loops until the closing wrapper element. Each entry must be item, then key, then
            // value, matching WriteXml.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                var key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                var value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // A duplicate key throws ArgumentException and stops reading.
                Add(key, value);

                reader.ReadEndElement();

                // Skips whitespace and comments so the loop test sees the next element or the end
                // tag.
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> stream to which the object is serialized.</param>
        public void WriteXml(XmlWriter writer)
        {
            var keySerializer = new XmlSerializer(typeof(TKey));
            var valueSerializer = new XmlSerializer(typeof(TValue));

            // The serializer has already written the wrapper element, so only the item elements
            // are written here. Each key and value is wrapped in the element its own serializer
            // emits.
            foreach (var key in Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                valueSerializer.Serialize(writer, this[key]);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
    }
}
