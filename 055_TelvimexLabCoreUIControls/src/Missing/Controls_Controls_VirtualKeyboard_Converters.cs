namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Converters
{
    public enum MechanicalLayout
    {
        Abnt2,
        Ansi,
        InstallOnDemand,
        Iso,
        Jis,
        KoreanDubeolsik
    }

}
