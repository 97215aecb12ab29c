namespace Telvimex.LabCore.UI.Controls.Controls.Contexts
{
    public class RscbTroubleshooterChoices
    {
    }

}
