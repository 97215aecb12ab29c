using System.Xml;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Defines a polymorphic configuration element.
    /// </summary>
    public interface IPolymorphicElement
    {
        /// <summary>
        /// Deserializes the polymorphic element using the specified reader.
        /// </summary>
        /// <param name="reader">The reader positioned at this content node.</param>
        void Deserialize(XmlReader reader);
    }
}
