using System.IO;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.XPath;

namespace Telvimex.LabCore.Xml.XPath
{
    /// <summary>
    /// Provides extension methods for xml schemas.
    /// </summary>
    public static class XmlSchemaExtensions
    {
        #region Methods

        /// <summary>
        /// Creates a validated XPath navigator using the specified stream.
        /// </summary>
        /// <param name="schema">The xml schema.</param>
        /// <param name="stream">The stream to validate and create the xml navigator.</param>
        /// <returns>The validated xml navigator.</returns>
        /// <exception cref="XPathException">The navigation is invalid.</exception>
        /// <exception cref="XmlException">An xml parsing error.</exception>
        /// <exception cref="XmlSchemaValidationException">An xml schema validation error.</exception>
        public static XPathNavigator CreateValidatedNavigator(this XmlSchema schema, Stream stream)
        {
            // A fresh set per call, so the schema is added to no shared set.
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            schemaSet.Add(schema);
            return schemaSet.CreateValidatedNavigator(stream);
        }

        /// <summary>
        /// Creates a validated XPath navigator using the specified stream.
        /// </summary>
        /// <param name="schemas">The xml schemas.</param>
        /// <param name="stream">The stream to validate and create the xml navigator.</param>
        /// <returns>The validated xml navigator.</returns>
        /// <exception cref="XPathException">The navigation is invalid.</exception>
        /// <exception cref="XmlException">An xml parsing error.</exception>
        /// <exception cref="XmlSchemaValidationException">An xml schema validation error.</exception>
        public static XPathNavigator CreateValidatedNavigator(this XmlSchemaSet schemas, Stream stream)
        {
            Guard.ArgumentIsNotNull(stream, "stream");
            XPathDocument xpathDoc = new XPathDocument(stream);
            XPathNavigator navigator = xpathDoc.CreateNavigator();
            // Validates the whole document before any navigation; a null handler makes validation
            // errors surface as exceptions.
            navigator.CheckValidity(schemas, null);
            // Moves from the document root onto the first element, so callers start at the
            // document element, not the root node.
            navigator.MoveToChild(XPathNodeType.Element);
            return navigator;
        }

        /// <summary>
        /// Creates a validated XPath navigator using the specified XElement.
        /// </summary>
        /// <param name="schema">The xml schema.</param>
        /// <param name="element">The XML element to validate and create the XML navigator from.</param>
        /// <returns>The validated XML navigator.</returns>
        /// <exception cref="XmlSchemaValidationException">Schema validation failed, and a <see cref="XmlSeverityType.Error"/> is encountered.</exception>
        public static XPathNavigator CreateValidatedNavigator(this XmlSchema schema, XElement element)
        {
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            schemaSet.Add(schema);
            return schemaSet.CreateValidatedNavigator(element);
        }

        /// <summary>
        /// Creates a validated XPath navigator using the specified XElement.
        /// </summary>
        /// <param name="schemas">The xml schema set.</param>
        /// <param name="element">The XML element to validate and create the XML navigator from.</param>
        /// <returns>The validated XML navigator.</returns>
        /// <exception cref="XmlSchemaValidationException">Schema validation failed, and a <see cref="XmlSeverityType.Error"/> is encountered.</exception>
        public static XPathNavigator CreateValidatedNavigator(this XmlSchemaSet schemas, XElement element)
        {
            // Stream overload guards its stream the same way; neither overload checks the schema
            // set itself.
            Guard.ArgumentIsNotNull(element, "element");
            // Wraps the element in a new document so validation has a root; if the element already
            // belongs to a tree, XDocument takes a copy rather than moving it.
            XDocument doc = new XDocument(element);
            // A null handler makes the first error-severity problem throw instead of being
            // collected.
            doc.Validate(schemas, null);
            var navigator = doc.CreateNavigator();
            // Positions on the wrapped element rather than the document node, matching the stream
            // overload.
            navigator.MoveToChild(XPathNodeType.Element);
            return navigator;
        }

        #endregion
    }
}
