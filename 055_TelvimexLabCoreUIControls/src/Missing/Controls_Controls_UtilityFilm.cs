namespace Telvimex.LabCore.UI.Controls.Controls.UtilityFilm
{
    public class MediaNodeType
    {
    }

}
