namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Views
{
    public interface IMouseEventCapture
    {
    }

    public class KeyControl : System.Windows.Controls.ContentControl
    {
    }

}
