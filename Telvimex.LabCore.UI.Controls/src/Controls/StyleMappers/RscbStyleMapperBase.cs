/*
 * Base for style mappers that turn XHTML nodes into controls. IsApplicableToNode can narrow a
 * mapper with an XPath condition. CreateContent is the entry point: DoCreateContent, which
 * subclasses override and chain to, pushes the mapper's TextProperties onto the context stack. The
 * result's control is then registered as a permanent context if an identifier is set.
 * FinishContent pops that context again, so it must follow each CreateContent on the same stack
 * for pushes and pops to stay balanced.
 */
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
  public abstract class RscbStyleMapperBase
  {
    protected RscbStyleMapperBase()
    {
    }

    protected RscbStyleMapperBase(RscbTextPropertiesContext textProperties)
    {
      TextProperties = textProperties;
    }

    public string AdditionalXPathConditionToMeet { get; set; }

    public RscbTextPropertiesContext TextProperties { get; set; }

    public string PermanentContextIdentifier { get; set; }

    public virtual bool IsApplicableToNode(XNode node)
    {
      if (!string.IsNullOrEmpty(AdditionalXPathConditionToMeet))
      {
        var nsmgr = GetXHtmlNamespaceManager();
        // The cast needs a boolean XPath result; an expression returning a node-set or string
        // throws InvalidCastException, so use forms like "boolean(p:span)".
        if (!(bool)node.XPathEvaluate(AdditionalXPathConditionToMeet, nsmgr))
        {
          return false;
        }
      }
      return true;
    }

    public RscbStyleMapperResultBase CreateContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
    {
      var result = DoCreateContent(node, contextStack, structuredContentBox, container);
      // Runs after DoCreateContent so the subclass's control is available; a null result or null
      // Control registers nothing.
      DoCreatePermanentContext(node, structuredContentBox, result);
      return result;
    }

    public virtual void FinishContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
    {
      Guard.ArgumentIsNotNull(contextStack, () => contextStack);
      if (TextProperties != null)
      {
        // Pops only when TextProperties is set, matching the push in DoCreateContent, so
        // TextProperties must not change between the two calls.
        contextStack.Pop();
      }
    }

    protected virtual RscbStyleMapperResultBase DoCreateContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
    {
      Guard.ArgumentIsNotNull(contextStack, () => contextStack);
      if (TextProperties != null)
      {
        contextStack.Push(TextProperties);
      }
      return null;
    }

    protected virtual void DoCreatePermanentContext(XNode node, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase mapperResult)
    {
      // The content box is required even when no identifier is set, since the guard runs first.
      Guard.ArgumentIsNotNull(structuredContentBox, () => structuredContentBox);

      // we also add the given control as permanent context control, so that it can later be found by the identifier
      if (!string.IsNullOrEmpty(PermanentContextIdentifier)
          && mapperResult != null
          && mapperResult.Control != null)
      {
        structuredContentBox.AddPermanentContext(new RscbPermanentContext { Identifier = PermanentContextIdentifier, AssociatedControl = mapperResult.Control });
      }
    }

    /// <summary>
    /// Combines every text property context on the stack; a single context is copied, not returned
    /// as is.
    /// </summary>
    protected static RscbTextPropertiesContext GetMergedTextProperties(TelvimexStructuredContentBoxContextStack contextStack)
    {
      // combine property contexts
      RscbTextPropertiesContext result = null;
      // A Stack enumerates from top to bottom, so contexts are visited from innermost to
      // outermost.
      var textPropertyContexts = contextStack.OfType<RscbTextPropertiesContext>().ToList();
      if (textPropertyContexts.Count == 0)
      {
        return null;
      }
      else if (textPropertyContexts.Count == 1)
      {
        // The result is changed below, so working on a copy keeps those changes off the context on
        // the stack.
        result = new RscbTextPropertiesContext(textPropertyContexts[0]);
      }
      else
      {
        result = new RscbTextPropertiesContext();
        foreach (var textPropertyContext in textPropertyContexts)
        {
          result.Merge(textPropertyContext);
        }
      }

      // Scales an absolute size by the relative factor: FontSize 12 with factor 1.5 becomes 18.
      if (result != null && result.FontSize != null && result.RelativeFontSizeFactor != null)
      {
        result.FontSize = result.FontSize.Value * result.RelativeFontSizeFactor.Value;
      }

      // Uses the already scaled size: 18 with an offset of 0.25 adds 4.5 to the top margin,
      // starting from a zero Thickness if no margin was set.
      if (result != null && result.FontSizeRelativeVerticalOffset != null && result.FontSize != null)
      {
        // we modify the margin with a new one
        var margin = result.Margin ?? new Thickness();
        result.Margin = new Thickness(margin.Left, margin.Top + (result.FontSize.Value * result.FontSizeRelativeVerticalOffset.Value), margin.Right, margin.Bottom);
      }
      return result;
    }

    private static XmlNamespaceManager GetXHtmlNamespaceManager()
    {
      // A new manager is built for each evaluation. XHTML element names in conditions must use the
      // prefix p, as in "p:span".
      var nsmgr = new XmlNamespaceManager(new NameTable());
      nsmgr.AddNamespace("p", "http://www.w3.org/1999/xhtml");
      return nsmgr;
    }
  }
}
