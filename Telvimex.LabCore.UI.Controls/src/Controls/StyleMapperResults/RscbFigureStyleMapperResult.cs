/*
 * Adds content to the figure's grid. When the added element is an RscbImage and the XML node is an
 * element, it looks for a direct child whose class is "table". If found, that child's serialized
 * XML is handed to the image as its legend text.
 */
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults
{
  public class RscbFigureStyleMapperResult : RscbStyleMapperResultBase
  {
    private readonly XNode node;
    private readonly RscbFigure figure;

    public RscbFigureStyleMapperResult(RscbFigure figure, XNode node)
      : base(figure)
    {
      this.figure = figure;
      this.node = node;
    }

    public override void AddContentToControl(UIElement content)
    {
      Guard.ArgumentIsNotNull(content, () => content);
      figure.Grid.Children.Add(content);
      // Exact type comparison, so an instance of a type derived from RscbImage gets no legend.
      if (content.GetType() == typeof(RscbImage))
      {
        var figureNode = this.node as XElement;
        if (figureNode != null)
        {
          // Only the first direct child whose class value equals "table" is used.
          var tableElement = figureNode.Elements().FirstOrDefault(element => element.AttributeValue("class") == "table");
          if (tableElement != null)
          {
            ((RscbImage)content).StructuredLegendText = tableElement.ToString();
          }
        }
      }
    }

    public override UIElement LastChildOfControl
    {
      // Null when the grid has no children yet.
      get { return figure.Grid.Children.Cast<UIElement>().LastOrDefault(); }
    }
  }
}
