/*
 * Context for building a list: a prefix template string fixed at construction, an item style that
 * can be swapped later, and a settable item index that starts at 0.
 */
using System.Windows;

#pragma warning disable 1591

namespace Telvimex.LabCore.UI.Controls.Controls.Contexts
{
  public class RscbListContext : RscbContextBase
  {
    public RscbListContext(string itemPrefixTemplate, Style itemStyle)
    {
      ItemPrefixTemplate = itemPrefixTemplate;
      ItemStyle = itemStyle;
    }

    public string ItemPrefixTemplate { get; private set; }
    public Style ItemStyle { get; set; }
    public int ItemIndex { get; set; }
  }
}

#pragma warning restore 1591
