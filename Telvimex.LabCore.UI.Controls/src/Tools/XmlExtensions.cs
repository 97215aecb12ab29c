using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Telvimex.LabCore.UI.Controls.Tools {
  /// <summary>
  ///   Contains extentions for XML elements used like in XPath
  /// </summary>
  public static class XmlExtensions {
    #region Fields

    /// <summary>
    /// Ordinal comparison makes name matching case-sensitive and culture-independent, so "Item" and
    /// "item" are different elements.
    /// </summary>
    const StringComparison NodeIdentStringComparison = StringComparison.Ordinal;

    #endregion

    #region Methods

    /// <summary>
    ///   Gets recursively all the elements in an element container with a specific name
    /// </summary>
    /// <param name="parent">The element container.</param>
    /// <param name="localName">LocalName of the queried child element.</param>
    /// <returns></returns>
    public static IEnumerable<XElement> GetElementsByLocalName(this XContainer parent, string localName) {
      Guard.ArgumentIsNotNull(parent, () => parent);
      Guard.ArgumentIsNotNull(localName, () => localName);
      // Searches all descendants at any depth, not just direct children; the query is lazy and
      // runs only when enumerated.
      return from XElement xElement in parent.Descendants() where xElement.Name.LocalName.Equals(localName, NodeIdentStringComparison) select xElement;
    }

    /// <summary>
    ///   Gets the children of a XML element container.
    /// </summary>
    /// <param name="parent">The element to start lookup</param>
    /// <param name="localName">LocalName of the queried child element.</param>
    /// <returns></returns>
    public static IEnumerable<XElement> GetChildren(this XContainer parent, string localName) {
      Guard.ArgumentIsNotNull(parent, () => parent);
      Guard.ArgumentIsNotNull(localName, () => localName);
      // Only direct children are searched; namespaces are ignored because only the local name is
      // compared.
      return from XElement xElement in parent.Elements() where xElement.Name.LocalName.Equals(localName, NodeIdentStringComparison) select xElement;
    }

    /// <summary>
    ///   Gets a child element in a XML element container or null if it doesn't exist.
    /// </summary>
    /// <param name="parent">The element container to look for the child node</param>
    /// <param name="localName">LocalName of the queried child element.</param>
    /// <returns></returns>
    public static XElement GetSingleByLocalName(this XContainer parent, string localName) {
      Guard.ArgumentIsNotNull(parent, () => parent);
      Guard.ArgumentIsNotNull(localName, () => localName);
      // SingleOrDefault throws if two direct children share the local name, and returns null when
      // none does.
      return parent.Elements().SingleOrDefault(x => x.Name.LocalName.Equals(localName, NodeIdentStringComparison));
    }

    /// <summary>
    ///   Resolves potential keyrefs or other reference elements to the actual XML node or null if it doesn't exist.
    /// </summary>
    /// <param name="node">XML element</param>
    /// <returns></returns>
    public static XElement ResolveNode(this XElement node) {
      Guard.ArgumentIsNotNull(node, () => node);
      // Elements without attributes cannot carry an idref and are returned unchanged.
      if (!node.HasAttributes)
      {
        return node;
      }
      var keyRefAttribute = GetAttribute(node, "idref");

      if (keyRefAttribute == null)
      {
        return node;
      }
      // Document is null for an element not attached to an XDocument, so this lookup needs the
      // node to belong to one.
      var foundNode = node.Document.Descendants().FirstOrDefault
        (
        ele => ele.Name.LocalName.Equals(node.Name.LocalName, NodeIdentStringComparison)
               && ele.HasAttributes
               && string.Equals(ele.GetAttribute("id"), keyRefAttribute, NodeIdentStringComparison)
        );

      // An unresolved reference falls back to the referring node itself rather than null.
      return foundNode ?? node;
    }

    /// <summary>
    ///   Gets the value of an element or null if none is specified.
    /// </summary>
    /// <param name="element">The XML element.</param>
    /// <returns></returns>
    public static string GetValueFromElement(this XElement element) {
      return element == null ? (null) : element.Value;
    }

    /// <summary>
    ///   Gets the raw content of an element container or null if none is specified.
    /// </summary>
    /// <param name="element">The element container.</param>
    /// <returns></returns>
    public static string GetRawContent(this XContainer element) {
      if (element == null)
        return null;
      // Each child node, text included, is serialized with its markup; for example <a>x<b/></a>
      // gives "x <b />".
      var result = element.Nodes().Select(node => node.ToString());
      return string.Join(" ", result);
    }

    /// <summary>
    ///   Gets the content of an attribute by its name in lower case or returns null in case of the attribute doesn't exist.
    /// </summary>
    /// <param name="element">The element to query for the attribute</param>
    /// <param name="attributeName">the name of the attribute</param>
    /// <returns>The value of the attribute or null</returns>
    public static string GetAttribute(this XElement element, string attributeName) {
      Guard.ArgumentIsNotNull(element, () => element);
      if (element.HasAttributes)
      {
        // Matches on local name only, so a namespaced attribute such as ns:id is also found for
        // "id"; the first match wins.
        var attribute = element.Attributes().FirstOrDefault(att => att.Name.LocalName.Equals(attributeName, NodeIdentStringComparison));
        if (attribute != null)
        {
          return attribute.Value;
        }
      }
      return null;
    }

    #endregion
  }
}
