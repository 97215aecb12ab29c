using System.Configuration;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Represents a configuration element which is named.
    /// </summary>
    public class NamedElement : ElementBase, INamedElement, IKeyedElement
    {
        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <remarks>The <see cref="NamedElement.Key"/> equals the configured value of the <see cref="NamedElement.Name"/> property.</remarks>
        /// <value>The key.</value>
        public object Key
        {
            get
            {
                // The key is the raw name, so two elements whose names expand to the same value
                // still count as distinct keys.
                return Name;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <remarks>This property cannot be null or empty, and is the key
        /// associated with this element.
        /// </remarks>
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get
            {
                // The property is required, but the framework enforces that only during
                // deserialization; an element built in code may carry a null name.
                return (string) this["name"];
            }

            set
            {
                this["name"] = value;
            }
        }
    }
}
