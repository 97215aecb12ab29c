/*
 * Content control that exposes the Grid named PART_Grid from its template.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace Telvimex.LabCore.UI.Controls.Controls
{
  public class RscbFigure : ContentControl
  {
    private Grid grid;

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      grid = GetTemplateChild("PART_Grid") as Grid;
    }

    /// <summary>
    /// Applies the template if the grid has not been found yet; the result is still null if there
    /// is no template or it has no Grid named PART_Grid.
    /// </summary>
    public Grid Grid
    {
      get
      {
        if (grid == null)
          ApplyTemplate();
        return grid;
      }
    }
  }
}
