/*
 * Context around a Grid given at construction, with settable row and column positions that both
 * start at 0.
 */
using System.Windows.Controls;

#pragma warning disable 1591

namespace Telvimex.LabCore.UI.Controls.Controls.Contexts
{
  public class RscbTableContext : RscbContextBase
  {
    public RscbTableContext(Grid grid)
    {
      Grid = grid;
    }

    public Grid Grid { get; private set; }
    public int RowIndex { get; set; }
    public int ColumnIndex { get; set; }
  }
}

#pragma warning restore 1591
