using System;
using System.Xml.Linq;

namespace Telvimex.LabCore.UI.Controls.Tools {
  /// <summary>
  ///   Contains helper methods for XML elements and XPath expressions.
  /// </summary>
  public static class XmlTools {
    /// <summary>
    ///   Provides the value of a specific attribute of a XML element or null.
    /// </summary>
    /// <returns>Value of the attribute or null</returns>
    public static string AttributeValue(this XElement element, XName name) {
      Guard.ArgumentIsNotNull(element, "element");
      XAttribute xa = element.Attribute(name);
      // Unlike GetAttribute, this compares the full XName, namespace included.
      return xa == null ? (null) : xa.Value;
    }

    /// <summary>
    ///   Usable in XPath "contains" expression to escape special characters in text passed as parameter.
    /// </summary>
    /// <param name="text">
    ///   Text to escape to use as value in XPath expression
    /// </param>
    /// <returns>Escaped text (special characters replaced with their escape codes)</returns>
    public static string EscapeContent(string text) {
      if (text == null)
      {
        return null;
      }
      // Ampersands must be replaced first; otherwise the "&" inside "&gt;" and "&lt;" would be
      // escaped again to "&amp;gt;". Quotes are left unchanged.
      return text.Replace("&", "&amp;").Replace(">", "&gt;").Replace("<", "&lt;");
    }
  }
}
