/*
 * Context that pairs an identifier with a UI element; both are settable and start null.
 */
using System.Windows;

#pragma warning disable 1591

namespace Telvimex.LabCore.UI.Controls.Controls.Contexts
{
  public class RscbPermanentContext : RscbContextBase
  {
    public string Identifier { get; set; }
    public UIElement AssociatedControl { get; set; }
  }
}

#pragma warning restore 1591
