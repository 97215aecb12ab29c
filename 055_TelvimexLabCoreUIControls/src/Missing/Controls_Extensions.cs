namespace Telvimex.LabCore.UI.Controls.Extensions
{
    public interface IKeyboard
    {
    }

}
