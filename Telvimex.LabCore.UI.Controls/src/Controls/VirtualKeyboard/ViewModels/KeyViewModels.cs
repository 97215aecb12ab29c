/*
 * Builds the view models of the on-screen keys and turns taps and holds into calls on their key
 * models. Each KeyViewModel wraps one IKeyModel: it picks a static or a character label, runs a
 * tap through InvokePress and a hold through Press and Release, and uses a dispatcher timer to
 * repeat a held key. It also turns the model's IsPressedChanged into property change notices.
 * KeyViewModels creates every key through the factory and reuses the modifier and Backspace
 * instances where a key appears twice. It keeps all keys in one list, forwards each IsPressed
 * notice as AnyKeyViewModelPressedChanged, and unsubscribes and disposes them in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Models;

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels
{
    /// <summary>
    /// A key of the on-screen keyboard. A sticky key (Shift, Ctrl, Alt) latches on a tap and is
    /// released by the next action key; a toggle key (Caps Lock) shows the toggle of its key; any
    /// other key is sent as a press and release, and repeats while it is held.
    /// </summary>
    public class KeyViewModel : ObservableObject, IKeyViewModel, IDisposable
    {
        /// <summary>
        /// A held key repeats first after 500 ms and then every 50 ms. Held for one second, it is
        /// pressed at 0, 500, 550 and so on up to 1000 ms, about 12 presses in all.
        /// </summary>
        private static readonly TimeSpan RepeatDelay = TimeSpan.FromMilliseconds(500);
        private static readonly TimeSpan RepeatInterval = TimeSpan.FromMilliseconds(50);

        private readonly IKeyModel keyModel;
        private readonly IDispatcherTimer repeatTimer;
        private readonly bool isSticky;
        private readonly bool isToggle;
        private IKeyViewModel shadowKeyViewModel;
        /// <summary>
        /// True only between a Press of an action key and its Release; it gates Release and the
        /// repeat ticks.
        /// </summary>
        private bool isHeld;

        public KeyViewModel(IKeyboardDependencyFactory factory, IKeyModel keyModel, IDispatcherTimer dispatcherTimer, bool isSticky, bool isToggle)
        {
            Guard.ArgumentIsNotNull(factory, () => factory);
            Guard.ArgumentIsNotNull(keyModel, () => keyModel);
            Guard.ArgumentIsNotNull(dispatcherTimer, () => dispatcherTimer);
            this.keyModel = keyModel;
            this.repeatTimer = dispatcherTimer;
            this.isSticky = isSticky;
            this.isToggle = isToggle;
            // A key gets a static label when it is sticky or a toggle, or when its model gives no
            // text without modifiers, such as Tab or the keypad keys. A key whose model gives
            // text, such as 0x1E giving a, gets a character label. The choice between the two is
            // made only here.
            Label = isSticky || isToggle || string.IsNullOrEmpty(keyModel.GetLabel(new ModifierState()))
                        ? (object)factory.CreateStaticKeyLabelViewModel(keyModel)
                        : factory.CreateCharacterKeyLabelViewModel(keyModel);
            PressCommand = new DelegateCommand(InvokePress);
            // Removed again in Dispose; without that, the model would keep this view model alive
            // and keep notifying it.
            keyModel.IsPressedChanged += KeyModelIsPressedChanged;
        }

        public event CancelEventHandler KeyPressing;

        public KeyId KeyId
        {
            get { return keyModel.KeyId; }
        }

        public object Label { get; private set; }

        public bool IsPressed
        {
            get { return keyModel.IsPressed; }
        }

        public bool IsToggled
        {
            get { return keyModel.IsToggled; }
        }

        public bool IsSticky
        {
            get { return isSticky; }
        }

        public bool IsActionButton
        {
            get { return !isSticky && !isToggle; }
        }

        public IKeyViewModel ShadowKeyViewModel
        {
            get { return shadowKeyViewModel; }
            set { shadowKeyViewModel = value; }
        }

        /// <summary>
        /// Read on each access; no change notice is raised for this property here.
        /// </summary>
        public bool IsShadowPressed
        {
            get { return shadowKeyViewModel != null && shadowKeyViewModel.IsPressed; }
        }

        public ICommand PressCommand { get; private set; }

        /// <summary>
        /// A cancel from KeyPressing stops the tap before the model sees it. Sticky keys flip their
        /// latch based on the model's current state. All other keys, Caps Lock included, get Press
        /// then Release; with the KeyModel in this document, that flips Caps Lock once and sends an
        /// action key once.
        /// </summary>
        public void InvokePress()
        {
            if (!OnKeyPressing())
            {
                return;
            }
            if (isSticky)
            {
                if (keyModel.IsPressed)
                {
                    keyModel.Release();
                }
                else
                {
                    keyModel.Press();
                }
            }
            else
            {
                keyModel.Press();
                keyModel.Release();
            }
        }

        public void Press()
        {
            // Sticky and toggle keys never repeat; a hold is treated as one tap.
            if (isSticky || isToggle)
            {
                InvokePress();
                return;
            }
            if (!OnKeyPressing())
            {
                return;
            }
            isHeld = true;
            keyModel.Press();
            // Removing the handler before adding it keeps a single subscription when Press is
            // called twice without a Release. The interval is reset to the first delay each time.
            repeatTimer.Tick -= RepeatTimerTick;
            repeatTimer.Tick += RepeatTimerTick;
            repeatTimer.Interval = RepeatDelay;
            repeatTimer.Start();
        }

        public void Release()
        {
            // A Release without a matching held Press, such as after a sticky tap, does nothing.
            if (!isHeld)
            {
                return;
            }
            isHeld = false;
            repeatTimer.Stop();
            repeatTimer.Tick -= RepeatTimerTick;
            keyModel.Release();
        }

        public void Dispose()
        {
            // Release stops the timer first, so a held key sends no more repeats after disposal.
            Release();
            keyModel.IsPressedChanged -= KeyModelIsPressedChanged;
            // The factory-made label is disposed only when it implements IDisposable.
            var disposable = Label as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Returns true when nobody listens. All subscribers receive the same args, so the Cancel
        /// value left by the last one decides.
        /// </summary>
        private bool OnKeyPressing()
        {
            var handler = KeyPressing;
            if (handler != null)
            {
                var args = new CancelEventArgs();
                handler(this, args);
                return !args.Cancel;
            }
            return true;
        }

        private void RepeatTimerTick(object sender, EventArgs e)
        {
            // A tick that arrives when the key is no longer held is ignored. The first tick
            // switches the timer from the 500 ms delay to the 50 ms rate.
            if (isHeld)
            {
                repeatTimer.Interval = RepeatInterval;
                keyModel.Press();
            }
        }

        private void KeyModelIsPressedChanged(object sender, EventArgs e)
        {
            // The model has one event for both states, so both properties are announced on every
            // change.
            OnPropertyChanged("IsPressed", "IsToggled");
        }
    }

    /// <summary>The keys of the on-screen keyboard: the main block in rows and the numeric keypad.</summary>
    public class KeyViewModels : IKeyViewModels
    {
        // The main block by scan code (set 1), row by row.
        private static readonly int[][] MainRows =
        {
            new[] { 0x29, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E },
            new[] { 0x0F, 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18, 0x19, 0x1A, 0x1B, 0x2B },
            new[] { 0x3A, 0x1E, 0x1F, 0x20, 0x21, 0x22, 0x23, 0x24, 0x25, 0x26, 0x27, 0x28, 0x1C },
            new[] { 0x2A, 0x56, 0x2C, 0x2D, 0x2E, 0x2F, 0x30, 0x31, 0x32, 0x33, 0x34, 0x35, 0x36 },
        };

        /// <summary>
        /// Keypad keys are not extended, so they are distinct from KeyId.Home, KeyId.Left and the
        /// other E0 keys. The fourth row gets Backspace added in the constructor.
        /// </summary>
        private static readonly int[][] NumericKeypadRows =
        {
            new[] { 0x47, 0x48, 0x49 },
            new[] { 0x4B, 0x4C, 0x4D },
            new[] { 0x4F, 0x50, 0x51 },
            new[] { 0x52, 0x53 },
        };

        /// <summary>
        /// Every key created, in creation order; Find, StickyKeys and Dispose all read this list.
        /// </summary>
        private readonly List<IKeyViewModel> all = new List<IKeyViewModel>();

        public KeyViewModels(IKeyboardDependencyFactory factory)
        {
            Guard.ArgumentIsNotNull(factory, () => factory);
            // The modifiers are created before the rows so that Find returns these instances. As a
            // result, 0x3A in the third row and 0x2A and 0x36 in the fourth become CapsLock,
            // LeftShift and RightShift rather than new keys.
            LeftShift = Create(factory, KeyId.LeftShift, true, false);
            RightShift = Create(factory, KeyId.RightShift, true, false);
            LeftControl = Create(factory, KeyId.LeftControl, true, false);
            RightControl = Create(factory, KeyId.RightControl, true, false);
            LeftAlt = Create(factory, KeyId.LeftAlt, true, false);
            RightAlt = Create(factory, KeyId.RightAlt, true, false);
            CapsLock = Create(factory, KeyId.CapsLock, false, true);

            Rows = new List<IList<IKeyViewModel>>();
            foreach (var row in MainRows)
            {
                // Find or Create keeps one view model per key id within the rows. The 0x0E key
                // created in the first row is the Backspace the keypad reuses later.
                Rows.Add(row.Select(code => Find(new KeyId(code)) ?? Create(factory, new KeyId(code), false, false)).ToList());
            }
            // The bottom row holds the existing Ctrl and Alt instances around a new Space key,
            // plus new extended Left and Right arrows.
            Rows.Add(new List<IKeyViewModel>
            {
                LeftControl,
                LeftAlt,
                Create(factory, KeyId.Space, false, false),
                RightAlt,
                RightControl,
                Create(factory, KeyId.Left, false, false),
                Create(factory, KeyId.Right, false, false),
            });
            // Keypad keys are always created new and never looked up, so none is shared with the
            // main rows.
            NumericRows = NumericKeypadRows
                .Select(row => (IList<IKeyViewModel>)row.Select(code => Create(factory, new KeyId(code), false, false)).ToList())
                .ToList();
            // Index 3 is the row of 0x52 and 0x53. The Backspace found is the main-row instance,
            // so the same view model appears in both places.
            NumericRows[3].Add(Find(KeyId.Backspace));
        }

        public event EventHandler<KeyViewModelChangedEventArgs> AnyKeyViewModelPressedChanged;

        public IKeyViewModel LeftShift { get; private set; }

        public IKeyViewModel RightShift { get; private set; }

        public IKeyViewModel LeftControl { get; private set; }

        public IKeyViewModel RightControl { get; private set; }

        public IKeyViewModel LeftAlt { get; private set; }

        public IKeyViewModel RightAlt { get; private set; }

        public IKeyViewModel CapsLock { get; private set; }

        /// <summary>
        /// Evaluated on each enumeration, using the flags given to Create. With a factory that
        /// keeps those flags, it yields the two Shifts, Ctrls and Alts; Caps Lock is a toggle, not
        /// sticky. Empty after Dispose.
        /// </summary>
        public IEnumerable<IKeyViewModel> StickyKeys
        {
            get { return all.Where(k => k.IsSticky); }
        }

        public IList<IList<IKeyViewModel>> Rows { get; private set; }

        public IList<IList<IKeyViewModel>> NumericRows { get; private set; }

        /// <summary>
        /// Unsubscribes before disposing, so notices raised while a key is disposed, such as by its
        /// Release, are not forwarded. Clearing the list makes a second call do nothing.
        /// </summary>
        public void Dispose()
        {
            foreach (var key in all)
            {
                key.PropertyChanged -= KeyPropertyChanged;
                var disposable = key as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            all.Clear();
        }

        /// <summary>
        /// Linear search of the keys created so far; returns null when none has an equal id.
        /// </summary>
        private IKeyViewModel Find(KeyId keyId)
        {
            return all.FirstOrDefault(k => k.KeyId.Equals(keyId));
        }

        /// <summary>
        /// Every key goes through here, so each one is subscribed and listed exactly once.
        /// </summary>
        private IKeyViewModel Create(IKeyboardDependencyFactory factory, KeyId keyId, bool isSticky, bool isToggle)
        {
            var key = factory.CreateKeyViewModel(keyId, isSticky, isToggle);
            key.PropertyChanged += KeyPropertyChanged;
            all.Add(key);
            return key;
        }

        private void KeyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsPressed is forwarded. Because KeyViewModel announces IsPressed together with
            // IsToggled, a Caps Lock toggle is forwarded too.
            if (e.PropertyName == "IsPressed")
            {
                var handler = AnyKeyViewModelPressedChanged;
                if (handler != null)
                {
                    handler(this, new KeyViewModelChangedEventArgs((IKeyViewModel)sender));
                }
            }
        }
    }
}
