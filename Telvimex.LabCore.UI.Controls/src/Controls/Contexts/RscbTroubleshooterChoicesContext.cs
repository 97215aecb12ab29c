/*
 * Context carrying a troubleshooter choices object in a settable property that starts null.
 */
#pragma warning disable 1591

namespace Telvimex.LabCore.UI.Controls.Controls.Contexts
{
  public class RscbTroubleshooterChoicesContext : RscbContextBase
  {
    public RscbTroubleshooterChoices TroubleshooterChoices { get; set; }
  }
}

#pragma warning restore 1591
