using System;
using System.Configuration;
using System.Globalization;
using System.Xml;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Represents a collection of elements which are polymorphic.
    /// </summary>
    public abstract class PolymorphicElementCollection<TElement> : ElementCollection<TElement> where TElement : ConfigurationElement, IPolymorphicElement, IKeyedElement, new()
    {
        /// <summary>
        /// Gets the name used to identify this contained element in the configuration file.
        /// </summary>
        /// <value>The element name.</value>
        protected abstract override string ElementName
        {
            get;
        }

        /// <summary>
        /// Gets the attribute name for the element type.
        /// </summary>
        /// <value>The attribute name for the element type.</value>
        protected virtual string ElementTypeAttributeName
        {
            get { return "elementType"; }
        }

        /// <summary>
        /// Gets a value indicating whether an unknown element is encountered during deserialization.
        /// </summary>
        /// <returns>
        /// True when an unknown element is encountered while deserializing; otherwise, false.
        /// </returns>
        /// <param name="elementName">The name of the unknown subelement.</param>
        /// <param name="reader">The <see cref="XmlReader"/> being used for deserialization.</param>
        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            Guard.ArgumentIsNotNull(reader, "reader");

            var elementDeserialized = false;

            // The match is ordinal and case-sensitive; any other element name goes to the base
            // handling, which usually rejects it.
            if (ElementName.Equals(elementName))
            {
                var elementType = RetrieveElementType(reader);
                // Checked before instantiating, so a configured type outside the hierarchy is
                // never constructed.
                if (!typeof(TElement).IsAssignableFrom(elementType))
                {
                    throw new ConfigurationErrorsException(string.Format(CultureInfo.InvariantCulture, "Element type must be assignable to '{0}'.", typeof(TElement)));
                }

                TElement element = default(TElement);
                try
                {
                    element = elementType.CreateInstance<TElement>();
                }
                catch (Exception ex)
                {
                    // Any construction failure is wrapped so it reports as a configuration error
                    // naming the type.
                    throw new ConfigurationErrorsException(string.Format(CultureInfo.InvariantCulture, "Could not create element type '{0}'.", elementType), ex);
                }

                element.Deserialize(reader);
                // Add throws on a duplicate key, so a repeated name fails while the file is being
                // read.
                Add(element);

                elementDeserialized = true;
            }
            else
            {
                elementDeserialized = base.OnDeserializeUnrecognizedElement(elementName, reader);
            }

            return elementDeserialized;
        }

        /// <summary>
        /// Retrieves the element type by seeking out the <see cref="ElementTypeAttributeName"/> attribute.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns>Gets the element type if found, otherwise returns the same type as <typeparamref name="TElement"/>.</returns>
        protected virtual Type RetrieveElementType(XmlReader reader)
        {
            Guard.ArgumentIsNotNull(reader, "reader");

            var elementType = typeof(TElement);
            var typeName = reader.GetAttribute(ElementTypeAttributeName);
            // Without the attribute, TElement itself is created, so a concrete TElement is
            // required for untyped entries.
            if (!string.IsNullOrEmpty(typeName))
            {
                try
                {
                    // Passing true makes a missing type throw instead of returning null. Only
                    // TypeLoadException is wrapped; other failures propagate unchanged.
                    elementType = Type.GetType(typeName, true);
                }
                catch (TypeLoadException ex)
                {
                    throw new ConfigurationErrorsException(string.Format(CultureInfo.InvariantCulture, "Could not load element type '{0}'.", typeName), ex);
                }
            }

            return elementType;
        }
    }
}
