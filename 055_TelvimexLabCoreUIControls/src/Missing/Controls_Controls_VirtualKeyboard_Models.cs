namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Models
{
    public interface IReadWriteModifierStateModel
    {
    }

    public class ModifierState
    {
    }

}
