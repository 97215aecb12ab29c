using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telvimex.LabCore.UI.Controls.Tools
{
  /// <summary>
  /// Provides tools to work with Xhtml content.
  /// </summary>
  public static class XhtmlTools
  {
    /// <summary>
    /// The XHTML namespace.
    /// </summary>
    public const string XhtmlNamespace = "http://www.w3.org/1999/xhtml";

    /// <summary>
    /// This is the XHTML Template, we can format the body with the XHTML body
    /// to convert it into a XHTML file..
    /// </summary>
    public const string XhtmlTemplate = "<?xml version=\"1.0\"?>" +
                                        "<html xmlns=\"" + XhtmlNamespace + "\">" +
                                        "<body>{0}</body>" +
                                        "</html>";

    /// <summary>
    /// Turns multiple white spaces into one white space.
    /// </summary>
    /// <param name="text">The text to eliminate whitespaces from.</param>
    /// <returns>Modified text with reduced whitespaces.</returns>
    public static string CollapseWhitespaces(string text)
    {
      if (!string.IsNullOrEmpty(text))
      {
        // \s also matches tabs and line breaks, so "a\r\n\tb" becomes "a b". Leading and trailing
        // runs shrink to one space but are not removed. A null or empty text is returned
        // unchanged.
        text = Regex.Replace(text, @"\s+", " ");
      }

      return text;
    }
  }
}
