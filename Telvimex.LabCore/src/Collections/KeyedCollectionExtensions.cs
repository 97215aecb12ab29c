/*
 * Reads and writes the items of a KeyedCollection as a run of XML elements. Each item goes through
 * a DataContractSerializer built for TItem. ReadXml consumes one wrapper element and reads its
 * children, while WriteXml writes the items with no wrapper.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Telvimex.LabCore.Collections
{
    public static class KeyedCollectionExtensions
    {
        #region ReadXml Method

        public static void ReadXml<TKey, TItem>(this KeyedCollection<TKey, TItem> source, XmlReader reader)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            Guard.ArgumentIsNotNull(reader, nameof(reader));
            var serializer = new DataContractSerializer(typeof(TItem));
            reader.MoveToContent();

            // For an empty wrapper element nothing is read, and the reader stays on that element.
            if (!reader.IsEmptyElement)
            {
                reader.ReadStartElement();                

                // MoveToContent skips whitespace and comments. The loop stops at the wrapper's end
                // tag or at the end of input, and reads each child as one TItem.
                while (reader.MoveToContent() != XmlNodeType.EndElement && (reader.NodeType != XmlNodeType.None))
                {
                    var item = (TItem)serializer.ReadObject(reader);
                    // KeyedCollection.Add throws on a duplicate key, so a document that repeats a
                    // key stops partway through, with the earlier items already added.
                    source.Add(item);
                }

                reader.ReadEndElement();
            }
        }

        #endregion

        #region WriteXml Method

        public static void WriteXml<TKey, TItem>(this KeyedCollection<TKey, TItem> source, XmlWriter writer)
        {
            Guard.ArgumentIsNotNull(source, nameof(source));
            var serializer = new DataContractSerializer(typeof(TItem));

            foreach (var item in source)
            {
                serializer.WriteObject(writer, item);
            }
        }

        #endregion
    }
}
