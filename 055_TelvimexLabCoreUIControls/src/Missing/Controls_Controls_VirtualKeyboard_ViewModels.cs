namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels
{
    public interface ICharacterKeyLabelViewModel
    {
    }

    public interface IDispatcherTimer
    {
    }

    public interface IKeyLabeler
    {
    }

    public interface IKeyModel
    {
    }

    public interface IKeyModels
    {
    }

    public interface IKeyViewModel
    {
    }

    public interface IKeyViewModels
    {
    }

    public interface IKeyboardDependencyFactory
    {
    }

    public interface IKeyboardInputSystem
    {
    }

    public interface IKeyboardStateManager
    {
    }

    public interface IKeyboardViewModel
    {
    }

    public interface IReadOnlyModifierStateModel
    {
    }

    public interface IStaticKeyLabelViewModel
    {
    }

    public class KeyId
    {
    }

    public class KeyboardLayoutChangedEventArgs : System.EventArgs
    {
    }

    public enum LabelQuadrants
    {
        BottomLeft,
        BottomRight,
        None,
        TopLeft,
        TopRight
    }

}
