/*
 * Adds every piece of content to a given Grid, which may be a different element from the Control
 * this result reports. The last child is the grid's last child, or null if it is empty.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults
{
  public class RscbGridStyleMapperResult : RscbStyleMapperResultBase
  {
    public RscbGridStyleMapperResult(FrameworkElement control, Grid grid) : base(control)
    {
      Grid = grid;
    }

    public Grid Grid { get; private set; }

    public override void AddContentToControl(UIElement content)
    {
      Grid.Children.Add(content);
    }

    public override UIElement LastChildOfControl
    {
      get
      {
        return Grid.Children.Cast<UIElement>().LastOrDefault();
      }
    }
  }
}
