/*
 * Context holding an XML node for inline content, set at construction and then read-only.
 */
using System.Xml.Linq;

#pragma warning disable 1591

namespace Telvimex.LabCore.UI.Controls.Controls
{
  public class RscbInlineContext : Contexts.RscbContextBase
  {
    public RscbInlineContext(XNode inlineNode)
    {
      InlineNode = inlineNode;
    }

    public XNode InlineNode { get; private set; }
  }
}

#pragma warning restore 1591
