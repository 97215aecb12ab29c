using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Models;

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels
{
    /// <summary>
    /// A key of the keyboard, by its scan code (set 1); extended keys (right Ctrl, arrows...) have
    /// the E0 prefix. Key ids are equal when scan code and extension are equal.
    /// </summary>
    public sealed class KeyId : IEquatable<KeyId>
    {
        public static readonly KeyId Escape = new KeyId(0x01);
        public static readonly KeyId Backspace = new KeyId(0x0E);
        public static readonly KeyId Tab = new KeyId(0x0F);
        public static readonly KeyId Enter = new KeyId(0x1C);
        public static readonly KeyId LeftControl = new KeyId(0x1D);
        public static readonly KeyId LeftShift = new KeyId(0x2A);
        public static readonly KeyId RightShift = new KeyId(0x36);
        public static readonly KeyId LeftAlt = new KeyId(0x38);
        public static readonly KeyId Space = new KeyId(0x39);
        public static readonly KeyId CapsLock = new KeyId(0x3A);
        public static readonly KeyId RightControl = new KeyId(0x1D, true);
        public static readonly KeyId RightAlt = new KeyId(0x38, true);
        public static readonly KeyId Home = new KeyId(0x47, true);
        public static readonly KeyId Up = new KeyId(0x48, true);
        public static readonly KeyId Left = new KeyId(0x4B, true);
        public static readonly KeyId Right = new KeyId(0x4D, true);
        public static readonly KeyId End = new KeyId(0x4F, true);
        public static readonly KeyId Down = new KeyId(0x50, true);
        public static readonly KeyId Delete = new KeyId(0x53, true);

        public KeyId(int scanCodeNumber, bool isExtended = false)
        {
            ScanCodeNumber = scanCodeNumber;
            IsExtended = isExtended;
        }

        public int ScanCodeNumber { get; private set; }

        public bool IsExtended { get; private set; }

        public bool Equals(KeyId other)
        {
            return other != null && other.ScanCodeNumber == ScanCodeNumber && other.IsExtended == IsExtended;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as KeyId);
        }

        public override int GetHashCode()
        {
            return ScanCodeNumber ^ (IsExtended ? 0x10000 : 0);
        }

        public override string ToString()
        {
            return (IsExtended ? "E0" : string.Empty) + ScanCodeNumber.ToString("X2", System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Tells the keyboard layout changed.</summary>
    public class KeyboardLayoutChangedEventArgs : EventArgs
    {
        public KeyboardLayoutChangedEventArgs(IKeyboardLayoutDescriptor keyboardLayout)
        {
            Guard.ArgumentIsNotNull(keyboardLayout, () => keyboardLayout);
            KeyboardLayout = keyboardLayout;
        }

        public IKeyboardLayoutDescriptor KeyboardLayout { get; private set; }
    }

    /// <summary>A key of the input system: sends its presses and tells the character it gives.</summary>
    public interface IKeyModel
    {
        event EventHandler IsPressedChanged;

        KeyId KeyId { get; }

        bool IsPressed { get; }

        /// <summary>For keys that toggle (Caps Lock): whether the toggle is on.</summary>
        bool IsToggled { get; }

        /// <summary>The text the key gives in the given modifier state; empty for keys that give none.</summary>
        string GetLabel(ModifierState modifierState);

        void Press();

        void Release();
    }

    /// <summary>The keys of the input system, with the keyboard layout they follow.</summary>
    public interface IKeyModels
    {
        event EventHandler<KeyboardLayoutChangedEventArgs> LayoutChanged;

        IKeyModel this[KeyId keyId] { get; }

        IKeyboardLayoutDescriptor KeyboardLayout { get; set; }

        /// <summary>Reads the pressed and toggled states again from the system.</summary>
        void RefreshKeyStates();
    }

    /// <summary>The input system the on-screen keyboard sends its keys to.</summary>
    public interface IKeyboardInputSystem
    {
        IKeyModels KeyModels { get; }
    }

    /// <summary>A timer running on the dispatcher (key repetition).</summary>
    public interface IDispatcherTimer
    {
        event EventHandler Tick;

        TimeSpan Interval { get; set; }

        bool IsEnabled { get; }

        void Start();

        void Stop();
    }

    /// <summary>The dispatcher timer of WPF as <see cref="IDispatcherTimer"/>.</summary>
    public class WpfDispatcherTimer : IDispatcherTimer
    {
        private readonly DispatcherTimer timer = new DispatcherTimer();

        public event EventHandler Tick
        {
            add { timer.Tick += value; }
            remove { timer.Tick -= value; }
        }

        public TimeSpan Interval
        {
            get { return timer.Interval; }
            set { timer.Interval = value; }
        }

        public bool IsEnabled
        {
            get { return timer.IsEnabled; }
        }

        public void Start()
        {
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
        }
    }

    /// <summary>The label of a character key: up to four texts, one per quadrant.</summary>
    public interface ICharacterKeyLabelViewModel
    {
        KeyId KeyId { get; }

        bool IsPressed { get; }

        CharacterKeyLabelPartViewModel TopLeft { get; }

        CharacterKeyLabelPartViewModel TopRight { get; }

        CharacterKeyLabelPartViewModel BottomLeft { get; }

        CharacterKeyLabelPartViewModel BottomRight { get; }
    }

    /// <summary>A label that does not change with the modifiers.</summary>
    public interface IStaticKeyLabelViewModel
    {
        string Text { get; }
    }

    /// <summary>A key of the on-screen keyboard.</summary>
    public interface IKeyViewModel : INotifyPropertyChanged
    {
        /// <summary>Raised before a press is sent; setting Cancel stops it.</summary>
        event CancelEventHandler KeyPressing;

        KeyId KeyId { get; }

        /// <summary>The label (a character key label or a static label).</summary>
        object Label { get; }

        bool IsPressed { get; }

        bool IsToggled { get; }

        bool IsSticky { get; }

        /// <summary>Whether the key acts (a character or command key rather than a modifier).</summary>
        bool IsActionButton { get; }

        /// <summary>The same key on the other side (left and right Shift...), pressed together with this one.</summary>
        IKeyViewModel ShadowKeyViewModel { get; set; }

        bool IsShadowPressed { get; }

        ICommand PressCommand { get; }

        /// <summary>A tap: sticky keys latch or unlatch, others are pressed and released.</summary>
        void InvokePress();

        /// <summary>The key goes down (held, e.g. by the mouse); it repeats while held.</summary>
        void Press();

        /// <summary>A held key comes up.</summary>
        void Release();
    }

    /// <summary>The keys of the on-screen keyboard.</summary>
    public interface IKeyViewModels : IDisposable
    {
        event EventHandler<KeyViewModelChangedEventArgs> AnyKeyViewModelPressedChanged;

        IKeyViewModel LeftShift { get; }

        IKeyViewModel RightShift { get; }

        IKeyViewModel LeftControl { get; }

        IKeyViewModel RightControl { get; }

        IKeyViewModel LeftAlt { get; }

        IKeyViewModel RightAlt { get; }

        IKeyViewModel CapsLock { get; }

        IEnumerable<IKeyViewModel> StickyKeys { get; }

        /// <summary>The key rows, top to bottom, as the keyboard shows them.</summary>
        IList<IList<IKeyViewModel>> Rows { get; }

        /// <summary>The rows of the numeric keypad.</summary>
        IList<IList<IKeyViewModel>> NumericRows { get; }
    }

    /// <summary>Keeps the modifier state in line with the modifier keys.</summary>
    public interface IKeyboardStateManager : IDisposable
    {
    }

    /// <summary>The on-screen keyboard.</summary>
    public interface IKeyboardViewModel
    {
        IKeyViewModels KeyViewModels { get; }

        IKeyboardLayoutDescriptor KeyboardDescriptor { get; }

        object SpecialKeyLabels { get; }

        bool IsNumericKeypadShown { get; set; }

        bool IsKeyboardSwitchAvailable { get; set; }

        ICommand CloseCommand { get; }

        ICommand ToggleKeyboardCommand { get; }

        void ReleaseStickyKeys();
    }

    /// <summary>Creates the parts of the on-screen keyboard.</summary>
    public interface IKeyboardDependencyFactory
    {
        IKeyboardViewModel CreateKeyboardViewModel();

        IKeyViewModels CreateKeyViewModels();

        IKeyViewModel CreateKeyViewModel(KeyId keyId, bool isSticky, bool isToggle);

        ICharacterKeyLabelViewModel CreateCharacterKeyLabelViewModel(IKeyModel keyModel);

        IStaticKeyLabelViewModel CreateStaticKeyLabelViewModel(IKeyModel keyModel);

        IKeyLabeler CreateKeyboardLabeler(KeyId keyId);

        IKeyboardStateManager CreateKeyboardStateManager(IKeyboardLayoutDescriptor layoutDescriptor, IKeyViewModels keyViewModels);
    }
}
