using System;

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Models
{
    /// <summary>A state of the modifier keys.</summary>
    public class ModifierState
    {
        public bool IsShiftPressed { get; set; }

        public bool IsAltGrPressed { get; set; }

        public bool IsCapsLockToggled { get; set; }
    }

    /// <summary>The state of the modifier keys of the on-screen keyboard, changeable.</summary>
    public interface IReadWriteModifierStateModel : ViewModels.IReadOnlyModifierStateModel
    {
        new bool IsShiftPressed { get; set; }

        new bool IsAltGraphPressed { get; set; }

        new bool IsCapsLockToggled { get; set; }
    }
}

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels
{
    /// <summary>The state of the modifier keys of the on-screen keyboard.</summary>
    public interface IReadOnlyModifierStateModel
    {
        event EventHandler ModifiedStateChanged;

        bool IsShiftPressed { get; }

        bool IsAltGraphPressed { get; }

        bool IsCapsLockToggled { get; }
    }

    /// <summary>The quadrants of a key cap that can show a label.</summary>
    [Flags]
    public enum LabelQuadrants
    {
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 4,
        BottomRight = 8
    }

    /// <summary>Decides the labels of a key and which of them are active for the current modifiers.</summary>
    public interface IKeyLabeler
    {
        LabelQuadrants ActiveLabelQuadrants { get; }

        string TopLeftText { get; }

        string TopRightText { get; }

        string BottomLeftText { get; }

        string BottomRightText { get; }

        void Refresh();
    }
}
