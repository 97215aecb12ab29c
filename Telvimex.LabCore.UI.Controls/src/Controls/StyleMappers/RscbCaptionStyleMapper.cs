/*
 * Style mapper for captions. After the inherited inline mapping creates the caption, it applies
 * the Style of the nearest caption style context on the stack. It also sets the bottom margin of
 * the container's current last child to a spacing value, so that element sits that far above the
 * caption. The spacing value comes from an application resource read once, when the mapper is
 * constructed.
 */
using System.Xml.Linq;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
  public class RscbCaptionStyleMapper : RscbInlineStyleMapper
  {
    private double spacingBeforeLegend;

    public RscbCaptionStyleMapper(string styleName, string spacingBeforeLegendResourceName,
      RscbTextPropertiesContext textProperties)
      : base(styleName, textProperties)
    {
      this.spacingBeforeLegend = ResourceTools.GetApplicationResource<double>(spacingBeforeLegendResourceName);
    }

    protected override RscbStyleMapperResultBase DoCreateContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
    {
      Guard.ArgumentIsNotNull(container, () => container);
      Guard.ArgumentIsNotNull(contextStack, () => contextStack);

      // The base result may be null; both the styling and the margin step are then skipped.
      var mapperReslt = base.DoCreateContent(node, contextStack, structuredContentBox, container);

      // Finds the context nearest the top of the stack with exactly this generic type; if none
      // exists, the control keeps its current style.
      var styleCtx = contextStack.DeepPeek<RscbStyleContext<RscbCaptionStyleMapper>>();
      if (styleCtx != null && mapperReslt != null)
      {
        mapperReslt.Control.Style = styleCtx.Style;
      }
      if (mapperReslt != null)
      {
        // Only a FrameworkElement last child gets the new margin; its left, top and right margins
        // are kept as they were.
        var lastChildOfContainer = container.LastChildOfControl as System.Windows.FrameworkElement;
        if (lastChildOfContainer != null)
        {
          lastChildOfContainer.Margin = new System.Windows.Thickness(lastChildOfContainer.Margin.Left,
            lastChildOfContainer.Margin.Top, lastChildOfContainer.Margin.Right, spacingBeforeLegend);
        }
      }
      return mapperReslt;
    }
  }
}
