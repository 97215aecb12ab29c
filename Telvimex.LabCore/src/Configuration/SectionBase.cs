/*
 * Base for configuration sections that can be read from any XmlReader through the public
 * Deserialize, which forwards to the protected DeserializeSection. An xmlns attribute is read into
 * the XmlNamespace property.
 */
namespace Telvimex.LabCore.Configuration
{
    using System.Configuration;
    using System.Xml;

    public abstract class SectionBase : ConfigurationSection
    {
        private const string XmlNamespaceProperty = "xmlns";

        public void Deserialize(XmlReader reader)
        {
            Guard.ArgumentIsNotNull(reader, "reader");

            this.DeserializeSection(reader);
        }

        [ConfigurationProperty(XmlNamespaceProperty)]
        public string XmlNamespace
        {
            get { return (string)this[XmlNamespaceProperty]; }
            set { this[XmlNamespaceProperty] = value; }
        }
    }
}
