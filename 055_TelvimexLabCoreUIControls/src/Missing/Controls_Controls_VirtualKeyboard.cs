namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard
{
    public interface IKeyboardLayoutDescriptor
    {
    }

    public interface ISupportedKeyboardLayouts
    {
    }

}
