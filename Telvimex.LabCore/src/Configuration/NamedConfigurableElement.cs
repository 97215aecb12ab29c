using System;
using System.ComponentModel;
using System.Configuration;
using System.Xml;
using Microsoft.Practices.Unity;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Represents a named configuration element.
    /// </summary>
    public abstract class NamedConfigurableElement : ConfigurableElement, IKeyedElement, INamedElement, IPolymorphicElement, INamedUnityElement
    {
        /// <summary>
        /// Configures the named instance.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <remarks>This methods makes use of the <see cref="NamedConfigurableElement.Name"/> property as the registered name.</remarks>
        public abstract void ConfigureNamed(IUnityContainer container);

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <remarks>The <see cref="NamedConfigurableElement.Key"/> equals the configured value of the <see cref="NamedConfigurableElement.Name"/> property.</remarks>
        /// <value>The key.</value>
        public object Key
        {
            get
            {
                // Used as the collection key; names must be unique within a collection that throws
                // on duplicates.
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
        /// Gets or sets the type of the element being configured.
        /// </summary>
        /// <value>The type of the element being configured.</value>
        [TypeConverter(typeof(TypeNameConverter))]
        [ConfigurationProperty("elementType")]
        public Type ElementType
        {
            get
            {
                // Returns null when the attribute is absent, since no default value is declared.
                return (Type) this["elementType"];
            }

            set
            {
                this["elementType"] = value;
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

            // Public entry point that lets the polymorphic collection deserialize an instance it
            // created itself.
            DeserializeElement(reader, false);
        }
    }
}
