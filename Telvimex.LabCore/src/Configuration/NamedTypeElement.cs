using System.Configuration;
using System.Xml;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Represents a named type element.
    /// </summary>
    public class NamedTypeElement : TypeElement, INamedElement, IKeyedElement, IPolymorphicElement
    {
        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <remarks>The <see cref="NamedTypeElement.Key"/> equals the configured value of the <see cref="NamedTypeElement.Name"/> property.</remarks>
        /// <value>The key.</value>
        public object Key
        {
            get
            {
                // Keying by name makes duplicate names a configuration error in collections that
                // throw on duplicates.
                return Name;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get
            {
                return (string) this["name"];
            }

            set
            {
                this["name"] = value;
            }
        }

        /// <summary>
        /// Deserializes a configuration element from an XML stream
        /// using an XmlReader.
        /// </summary>
        /// <param name="reader">An XmlReader at the configuration element node to be deserialized.</param>
        public void Deserialize(XmlReader reader)
        {
            Guard.ArgumentIsNotNull(reader, "reader");

            // Deserializes the whole element from the reader's current node.
            DeserializeElement(reader, false);
        }
    }
}
