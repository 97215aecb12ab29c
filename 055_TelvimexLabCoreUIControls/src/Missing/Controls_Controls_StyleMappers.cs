namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbMediaPlayerBase : System.Windows.Controls.Control
    {
    }

    public class UtilityFilmInlineView : System.Windows.Controls.UserControl
    {
    }

}
