namespace Telvimex.DP.CalcPack.Common.Extension
{
    using System;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;

    /// <summary>
    /// Conversions between the DOM and LINQ to XML forms of a document.
    /// </summary>
    public static class XmlExtension
    {
        /// <summary>
        /// Reads the navigable node (a document or an element) into a new XDocument.
        /// </summary>
        public static XDocument GetXDocument(this IXPathNavigable node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            using (var reader = node.CreateNavigator().ReadSubtree())
            {
                return XDocument.Load(reader);
            }
        }

        /// <summary>
        /// Returns the element as the document element of a new XmlDocument.
        /// </summary>
        public static XmlNode GetXmlNode(this XElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            var document = new XmlDocument();
            using (var reader = element.CreateReader())
            {
                document.Load(reader);
            }

            return document.DocumentElement;
        }
    }
}
