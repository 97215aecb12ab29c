/*
 * Marker content control with no behaviour; RscbTroubleshooterSteps looks for it to find step
 * title text.
 */
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class RscbTroubleshooterTitle : ContentControl
    {
      public RscbTroubleshooterTitle()
      {
      }
    }
}
