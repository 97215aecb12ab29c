using System.Windows;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.Extensions;

namespace Telvimex.LabCore.UI.Controls
{
    /// <summary>
    /// The keyboard of the machine as an <see cref="IKeyboard"/> (used when no other is registered).
    /// The static members hand on to <see cref="System.Windows.Input.Keyboard"/>, so the controls of
    /// these namespaces read the keyboard through this class as well.
    /// </summary>
    public class Keyboard : IKeyboard
    {
        public static ModifierKeys Modifiers
        {
            get { return System.Windows.Input.Keyboard.Modifiers; }
        }

        public static IInputElement FocusedElement
        {
            get { return System.Windows.Input.Keyboard.FocusedElement; }
        }

        public static IInputElement Focus(IInputElement element)
        {
            return System.Windows.Input.Keyboard.Focus(element);
        }

        ModifierKeys IKeyboard.Modifiers
        {
            get { return System.Windows.Input.Keyboard.Modifiers; }
        }
    }
}
