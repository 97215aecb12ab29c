// Plain stand-in for the operating system's keyboard input (keystroke injection and the
// character a key gives in the active layout): keys are sent to the focused WPF element as key
// and text input, and the characters come from a US (ANSI) table. Layouts with an XML keyboard
// definition are labelled from that definition instead.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Models;
using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels;

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard
{
    /// <summary>The keyboard input of the WPF application: key presses go to the focused element.</summary>
    public class KeyboardInputSystem : IKeyboardInputSystem
    {
        /// <summary>
        /// Builds one KeyModels set for the start layout; later layout changes go through
        /// KeyModels.KeyboardLayout, the only place the layout is kept.
        /// </summary>
        public KeyboardInputSystem(IKeyboardLayoutDescriptor initialLayout)
        {
            KeyModels = new KeyModels(initialLayout);
        }

        public IKeyModels KeyModels { get; private set; }
    }

    /// <summary>The keys of the input system, created on first use.</summary>
    public class KeyModels : IKeyModels
    {
        /// <summary>
        /// Key models by id, filled on first lookup. KeyId compares by scan code and extension, so
        /// a newly constructed KeyId finds the instance created for an equal one.
        /// </summary>
        private readonly Dictionary<KeyId, KeyModel> keys = new Dictionary<KeyId, KeyModel>();
        /// <summary>
        /// Never null, because both the constructor and the setter reject null.
        /// </summary>
        private IKeyboardLayoutDescriptor keyboardLayout;

        public KeyModels(IKeyboardLayoutDescriptor keyboardLayout)
        {
            Guard.ArgumentIsNotNull(keyboardLayout, () => keyboardLayout);
            this.keyboardLayout = keyboardLayout;
        }

        public event EventHandler<KeyboardLayoutChangedEventArgs> LayoutChanged;

        /// <summary>
        /// A lookup with a non-null id always returns a model. An unknown id gets a new KeyModel
        /// that is stored, so every later lookup with an equal id returns that same object and its
        /// state.
        /// </summary>
        public IKeyModel this[KeyId keyId]
        {
            get
            {
                Guard.ArgumentIsNotNull(keyId, () => keyId);
                KeyModel key;
                if (!keys.TryGetValue(keyId, out key))
                {
                    key = new KeyModel(keyId);
                    keys.Add(keyId, key);
                }
                return key;
            }
        }

        public IKeyboardLayoutDescriptor KeyboardLayout
        {
            get { return keyboardLayout; }
            // Raises LayoutChanged only when a different instance is assigned. Assigning the
            // current instance again raises nothing, while an equal but separate descriptor still
            // raises it. The field is updated before the handlers run, so they read the new
            // layout.
            set
            {
                Guard.ArgumentIsNotNull(value, () => value);
                if (!ReferenceEquals(keyboardLayout, value))
                {
                    keyboardLayout = value;
                    // The delegate is copied before the null check, so a handler removed in
                    // between is not called through a null reference.
                    var handler = LayoutChanged;
                    if (handler != null)
                    {
                        handler(this, new KeyboardLayoutChangedEventArgs(value));
                    }
                }
            }
        }

        /// <summary>
        /// Only models the indexer has already created are refreshed, and of these only the Caps
        /// Lock model reads anything back from the system (see KeyModel.Refresh).
        /// </summary>
        public void RefreshKeyStates()
        {
            foreach (var key in keys.Values)
            {
                key.Refresh();
            }
        }
    }

    /// <summary>A key of the input system.</summary>
    public class KeyModel : IKeyModel
    {
        // Characters of the keys by scan code: unshifted and shifted (US layout).
        private static readonly Dictionary<int, string[]> Characters = new Dictionary<int, string[]>
        {
            { 0x29, new[] { "`", "~" } }, { 0x02, new[] { "1", "!" } }, { 0x03, new[] { "2", "@" } }, { 0x04, new[] { "3", "#" } },
            { 0x05, new[] { "4", "$" } }, { 0x06, new[] { "5", "%" } }, { 0x07, new[] { "6", "^" } }, { 0x08, new[] { "7", "&" } },
            { 0x09, new[] { "8", "*" } }, { 0x0A, new[] { "9", "(" } }, { 0x0B, new[] { "0", ")" } }, { 0x0C, new[] { "-", "_" } },
            { 0x0D, new[] { "=", "+" } }, { 0x10, new[] { "q", "Q" } }, { 0x11, new[] { "w", "W" } }, { 0x12, new[] { "e", "E" } },
            { 0x13, new[] { "r", "R" } }, { 0x14, new[] { "t", "T" } }, { 0x15, new[] { "y", "Y" } }, { 0x16, new[] { "u", "U" } },
            { 0x17, new[] { "i", "I" } }, { 0x18, new[] { "o", "O" } }, { 0x19, new[] { "p", "P" } }, { 0x1A, new[] { "[", "{" } },
            { 0x1B, new[] { "]", "}" } }, { 0x2B, new[] { "\\", "|" } }, { 0x1E, new[] { "a", "A" } }, { 0x1F, new[] { "s", "S" } },
            { 0x20, new[] { "d", "D" } }, { 0x21, new[] { "f", "F" } }, { 0x22, new[] { "g", "G" } }, { 0x23, new[] { "h", "H" } },
            { 0x24, new[] { "j", "J" } }, { 0x25, new[] { "k", "K" } }, { 0x26, new[] { "l", "L" } }, { 0x27, new[] { ";", ":" } },
            { 0x28, new[] { "'", "\"" } }, { 0x56, new[] { "\\", "|" } }, { 0x2C, new[] { "z", "Z" } }, { 0x2D, new[] { "x", "X" } },
            { 0x2E, new[] { "c", "C" } }, { 0x2F, new[] { "v", "V" } }, { 0x30, new[] { "b", "B" } }, { 0x31, new[] { "n", "N" } },
            { 0x32, new[] { "m", "M" } }, { 0x33, new[] { ",", "<" } }, { 0x34, new[] { ".", ">" } }, { 0x35, new[] { "/", "?" } },
            { 0x39, new[] { " ", " " } },
        };

        // Keys of the numeric keypad (without Num Lock) and other command keys by scan code.
        private static readonly Dictionary<int, Key> CommandKeys = new Dictionary<int, Key>
        {
            { 0x01, Key.Escape }, { 0x0E, Key.Back }, { 0x0F, Key.Tab }, { 0x1C, Key.Return }, { 0x1D, Key.LeftCtrl },
            { 0x2A, Key.LeftShift }, { 0x36, Key.RightShift }, { 0x38, Key.LeftAlt }, { 0x3A, Key.CapsLock },
            { 0x47, Key.Home }, { 0x48, Key.Up }, { 0x49, Key.PageUp }, { 0x4B, Key.Left }, { 0x4C, Key.Clear },
            { 0x4D, Key.Right }, { 0x4F, Key.End }, { 0x50, Key.Down }, { 0x51, Key.PageDown }, { 0x52, Key.Insert },
            { 0x53, Key.Delete },
        };

        /// <summary>
        /// Latched state of the six modifier keys. It stays false for every other key, because only
        /// SetPressed writes it.
        /// </summary>
        private bool isPressed;
        /// <summary>
        /// On-screen Caps Lock toggle, flipped by Press and overwritten by Refresh.
        /// </summary>
        private bool isToggled;

        public KeyModel(KeyId keyId)
        {
            Guard.ArgumentIsNotNull(keyId, () => keyId);
            KeyId = keyId;
        }

        public event EventHandler IsPressedChanged;

        public KeyId KeyId { get; private set; }

        public bool IsPressed
        {
            get { return isPressed; }
        }

        public bool IsToggled
        {
            get { return isToggled; }
        }

        /// <summary>
        /// Returns empty for extended keys, while AltGr is held, and for scan codes not in the
        /// character table. Caps Lock inverts Shift only for letters: for 0x1E with Caps Lock on,
        /// Shift off gives A and Shift on gives a; for 0x02, Caps Lock is ignored and Shift on
        /// gives !.
        /// </summary>
        public string GetLabel(ModifierState modifierState)
        {
            Guard.ArgumentIsNotNull(modifierState, () => modifierState);
            string[] characters;
            if (KeyId.IsExtended || modifierState.IsAltGrPressed || !Characters.TryGetValue(KeyId.ScanCodeNumber, out characters))
            {
                return string.Empty;
            }
            bool shifted = modifierState.IsShiftPressed;
            if (modifierState.IsCapsLockToggled && char.IsLetter(characters[0], 0))
            {
                shifted = !shifted;
            }
            return shifted ? characters[1] : characters[0];
        }

        /// <summary>
        /// Caps Lock flips the on-screen toggle and notifies, and the six modifiers latch down.
        /// Every other key is sent at once, so the press, not the release, delivers its input.
        /// </summary>
        public void Press()
        {
            if (KeyId.Equals(KeyId.CapsLock))
            {
                isToggled = !isToggled;
                OnIsPressedChanged();
                return;
            }
            if (IsModifier)
            {
                SetPressed(true);
                return;
            }
            SendKey();
        }

        /// <summary>
        /// Only modifiers react to a release. Character and command keys already sent their input
        /// in Press, and Caps Lock stays toggled.
        /// </summary>
        public void Release()
        {
            if (IsModifier)
            {
                SetPressed(false);
            }
        }

        /// <summary>
        /// Overwrites the on-screen Caps Lock toggle with the system's Caps Lock state, so a toggle
        /// made by Press alone lasts only until the next refresh. It notifies even when the value
        /// is unchanged.
        /// </summary>
        internal void Refresh()
        {
            if (KeyId.Equals(KeyId.CapsLock))
            {
                isToggled = System.Windows.Input.Keyboard.IsKeyToggled(Key.CapsLock);
                OnIsPressedChanged();
            }
        }

        /// <summary>
        /// Caps Lock is not included here, because Press handles it before this check.
        /// </summary>
        private bool IsModifier
        {
            get
            {
                return KeyId.Equals(KeyId.LeftShift) || KeyId.Equals(KeyId.RightShift) || KeyId.Equals(KeyId.LeftControl)
                       || KeyId.Equals(KeyId.RightControl) || KeyId.Equals(KeyId.LeftAlt) || KeyId.Equals(KeyId.RightAlt);
            }
        }

        /// <summary>
        /// Notifies only on a real change, so a second Press of an already latched modifier raises
        /// nothing.
        /// </summary>
        private void SetPressed(bool value)
        {
            if (isPressed != value)
            {
                isPressed = value;
                OnIsPressedChanged();
            }
        }

        /// <summary>Sends the key to the focused element: a key event and, for character keys, the text.</summary>
        private void SendKey()
        {
            // With no focused element, the key is dropped without any notice.
            var target = System.Windows.Input.Keyboard.FocusedElement;
            if (target == null)
            {
                return;
            }
            Key key;
            // The command table is looked up by scan code alone, ignoring the E0 flag: the
            // extended arrows (E0 4B, E0 4D) and the keypad keys 4B and 4D both map to Key.Left
            // and Key.Right. Only a KeyDown event is raised, with no KeyUp.
            if (CommandKeys.TryGetValue(KeyId.ScanCodeNumber, out key))
            {
                // A routed key event needs the target's presentation source; without one, the
                // command key is not sent.
                var source = PresentationSource.FromDependencyObject(target as DependencyObject);
                if (source != null)
                {
                    var args = new KeyEventArgs(System.Windows.Input.Keyboard.PrimaryDevice, source, Environment.TickCount, key) { RoutedEvent = System.Windows.Input.Keyboard.KeyDownEvent };
                    target.RaiseEvent(args);
                }
                return;
            }
            // Character keys use the shared on-screen Shift and Caps Lock and never AltGr. Their
            // text therefore follows the US table whatever layout is set on KeyModels.
            var text = GetLabel(new ModifierState { IsShiftPressed = SharedShift, IsCapsLockToggled = SharedCapsLock });
            if (!string.IsNullOrEmpty(text))
            {
                // Text goes through WPF text composition, so the target receives it as text input
                // rather than as a key event.
                TextCompositionManager.StartComposition(new TextComposition(InputManager.Current, target, text));
            }
        }

        // The on-screen modifier state applies to the characters sent.
        internal static bool SharedShift { get; set; }

        /// <summary>
        /// Static, so every KeyModel in the process shares one value, whichever KeyModels set
        /// created it.
        /// </summary>
        internal static bool SharedCapsLock { get; set; }

        /// <summary>
        /// Copies Shift and Caps Lock into the shared flags before the handlers run. Either Shift
        /// key writes SharedShift, so the last Shift to change decides its value.
        /// </summary>
        private void OnIsPressedChanged()
        {
            if (KeyId.Equals(KeyId.LeftShift) || KeyId.Equals(KeyId.RightShift))
            {
                SharedShift = isPressed;
            }
            if (KeyId.Equals(KeyId.CapsLock))
            {
                SharedCapsLock = isToggled;
            }
            var handler = IsPressedChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
