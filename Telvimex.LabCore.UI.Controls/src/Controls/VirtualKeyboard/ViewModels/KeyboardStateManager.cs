/*
 * Keeps a shared modifier state model in step with the on-screen Shift, Control, Alt and Caps Lock
 * key view models, and links each left modifier to its right counterpart. The constructor first
 * copies the current key states into the model, then sets the counterpart links, then attaches
 * PropertyChanged and KeyPressing handlers. Each handler recomputes one flag from the keys'
 * IsPressed or IsToggled values rather than from the event data. AltGraph is the OR of two private
 * sources, a real right Alt press and Control plus left Alt, and is tracked only when the layout
 * reports an AltGr key. Releasing an action button re-presses each sticky key still pressed, and
 * Dispose removes the handlers and links.
 */
namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels
{
    using System.ComponentModel;
    using System.Linq;
    using Telvimex.LabCore.Collections;
    using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Models;

    /// <summary>
    /// Coordinates interconnected states (shift, altgraph, caps lock, sticky keys).
    /// </summary>
    public class KeyboardStateManager : IKeyboardStateManager, System.IDisposable
    {
        /// <summary>
        /// Only HasAltGrKey is read from the layout. It decides whether AltGraph is tracked and
        /// whether the two Alt keys are linked as a pair, and it is read again on cleanup so the
        /// same links are cleared.
        /// </summary>
        private readonly IKeyboardLayoutDescriptor layoutDescriptor;

        /// <summary>
        /// Every handler writes its result here, and nothing in this class reads it back.
        /// </summary>
        private readonly IReadWriteModifierStateModel modifierStateModel;

        private readonly IKeyViewModels keyViewModels;

        /// <summary>
        /// True while either Control key and the left Alt key are held together; it is combined
        /// with isAltGraphPressed into the model's IsAltGraphPressed.
        /// </summary>
        private bool isAltGraphEmulationPressed;

        /// <summary>
        /// Mirrors the right Alt key on AltGr layouts. It is kept apart from the emulation flag so
        /// that releasing one source does not clear AltGraph while the other still holds it.
        /// </summary>
        private bool isAltGraphPressed;

        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyboardStateManager" /> class.
        /// </summary>
        /// <param name="modifierStateModel">
        /// A model that holds the state of modifier keys.
        /// </param>
        /// <param name="layoutDescriptor">The layout of the keyboard.</param>
        /// <param name="keyViewModels">The view models for keys.</param>
        public KeyboardStateManager(IReadWriteModifierStateModel modifierStateModel, IKeyboardLayoutDescriptor layoutDescriptor, IKeyViewModels keyViewModels)
        {
            Telvimex.LabCore.Guard.ArgumentIsNotNull(modifierStateModel, () => modifierStateModel);
            Telvimex.LabCore.Guard.ArgumentIsNotNull(keyViewModels, () => keyViewModels);
            this.layoutDescriptor = layoutDescriptor;
            this.modifierStateModel = modifierStateModel;
            this.keyViewModels = keyViewModels;
            // State is copied from the keys before handlers are attached, so the model starts
            // correct even though no change event has fired yet.
            InitializeState();
            SetupKeyShadowing();
            SubscribeEvents();
        }

        /// <summary>
        /// Recomputes every modifier flag from the keys' current values. It is also called after a
        /// redirected press, while handlers are detached, to catch up on changes those handlers
        /// missed.
        /// </summary>
        private void InitializeState()
        {
            this.modifierStateModel.IsShiftPressed = this.keyViewModels.LeftShift.IsPressed || this.keyViewModels.RightShift.IsPressed;
            this.modifierStateModel.IsCapsLockToggled = this.keyViewModels.CapsLock.IsToggled;
            if (this.layoutDescriptor.HasAltGrKey)
            {
                // Example: with left Control and left Alt pressed and right Alt not pressed,
                // emulation is true and direct is false, so the model reports AltGraph pressed.
                this.isAltGraphEmulationPressed = (this.keyViewModels.LeftControl.IsPressed || this.keyViewModels.RightControl.IsPressed) && this.keyViewModels.LeftAlt.IsPressed;
                this.isAltGraphPressed = this.keyViewModels.RightAlt.IsPressed;
                UpdateModifierStateModelAltGraphPressed();
            }
            else
            {
                // Without an AltGr key, AltGraph is forced off and stays off, because the handlers
                // check the same layout flag before touching it.
                this.modifierStateModel.IsAltGraphPressed = false;
            }
        }

        /// <summary>
        /// Links each left modifier to its right counterpart and back; RedirectionHandler uses the
        /// link to send a press to the other key of the pair.
        /// </summary>
        private void SetupKeyShadowing()
        {
            this.keyViewModels.LeftShift.ShadowKeyViewModel = this.keyViewModels.RightShift;
            this.keyViewModels.RightShift.ShadowKeyViewModel = this.keyViewModels.LeftShift;
            this.keyViewModels.LeftControl.ShadowKeyViewModel = this.keyViewModels.RightControl;
            this.keyViewModels.RightControl.ShadowKeyViewModel = this.keyViewModels.LeftControl;
            // On AltGr layouts the right Alt produces AltGraph, so it is not paired with the left
            // Alt.
            if (!this.layoutDescriptor.HasAltGrKey)
            {
                this.keyViewModels.LeftAlt.ShadowKeyViewModel = this.keyViewModels.RightAlt;
                this.keyViewModels.RightAlt.ShadowKeyViewModel = this.keyViewModels.LeftAlt;
            }
        }

        /// <summary>
        /// Clears exactly the links SetupKeyShadowing created, using the same layout test.
        /// </summary>
        private void CleanupKeyShadowing()
        {
            this.keyViewModels.LeftShift.ShadowKeyViewModel = null;
            this.keyViewModels.RightShift.ShadowKeyViewModel = null;
            this.keyViewModels.LeftControl.ShadowKeyViewModel = null;
            this.keyViewModels.RightControl.ShadowKeyViewModel = null;
            if (!this.layoutDescriptor.HasAltGrKey)
            {
                this.keyViewModels.LeftAlt.ShadowKeyViewModel = null;
                this.keyViewModels.RightAlt.ShadowKeyViewModel = null;
            }
        }

        /// <summary>
        /// Runs before a paired modifier is pressed. When the key reports IsShadowPressed, the
        /// press is sent to its counterpart instead, the model is rebuilt, and the original press
        /// is cancelled unless the key itself ended up pressed.
        /// </summary>
        private void RedirectionHandler(IKeyViewModel model, CancelEventArgs args)
        {
            // Detaching all handlers stops the counterpart's InvokePress from raising KeyPressing
            // back into this method and from updating the model halfway; InitializeState then
            // resyncs everything at once.
            UnsubscribeEvents();
            try
            {
                if (model.IsShadowPressed)
                {
                    model.ShadowKeyViewModel.InvokePress();
                    InitializeState();
                    if (!model.IsPressed)
                    {
                        // Cancelling through the CancelEventArgs keeps the key that started the
                        // press from changing state.
                        args.Cancel = true;
                    }
                }
            }
            finally
            {
                // This runs in finally so that an exception from InvokePress does not leave the
                // manager permanently detached.
                SubscribeEvents();
            }
        }

        private void RightShiftKeyPressing(object sender, CancelEventArgs e)
        {
            RedirectionHandler(this.keyViewModels.RightShift, e);
        }

        private void LeftShiftKeyPressing(object sender, CancelEventArgs e)
        {
            RedirectionHandler(this.keyViewModels.LeftShift, e);
        }

        private void RightControlKeyPressing(object sender, CancelEventArgs e)
        {
            RedirectionHandler(this.keyViewModels.RightControl, e);
        }

        private void LeftControlKeyPressing(object sender, CancelEventArgs e)
        {
            RedirectionHandler(this.keyViewModels.LeftControl, e);
        }

        private void RightAltKeyPressing(object sender, CancelEventArgs e)
        {
            RedirectionHandler(this.keyViewModels.RightAlt, e);
        }

        private void LeftAltKeyPressing(object sender, CancelEventArgs e)
        {
            RedirectionHandler(this.keyViewModels.LeftAlt, e);
        }

        /// <summary>
        /// Must attach exactly the handlers UnsubscribeEvents removes; a handler missing from
        /// either list would be left attached or attached twice after a redirected press.
        /// </summary>
        private void SubscribeEvents()
        {
            this.keyViewModels.LeftShift.PropertyChanged += UpdateLeftShiftState;
            this.keyViewModels.RightShift.PropertyChanged += UpdateRightShiftState;
            this.keyViewModels.LeftControl.PropertyChanged += UpdateLeftControlShiftState;
            this.keyViewModels.RightControl.PropertyChanged += UpdateRightControlShiftState;
            this.keyViewModels.LeftAlt.PropertyChanged += UpdateLeftAltState;
            this.keyViewModels.RightAlt.PropertyChanged += UpdateRightAltState;
            this.keyViewModels.CapsLock.PropertyChanged += UpdateCapsLockState;
            this.keyViewModels.AnyKeyViewModelPressedChanged += AnyKeyViewModelPressedChanged;
            this.keyViewModels.LeftShift.KeyPressing += LeftShiftKeyPressing;
            this.keyViewModels.RightShift.KeyPressing += RightShiftKeyPressing;
            this.keyViewModels.LeftControl.KeyPressing += LeftControlKeyPressing;
            this.keyViewModels.RightControl.KeyPressing += RightControlKeyPressing;
            this.keyViewModels.LeftAlt.KeyPressing += LeftAltKeyPressing;
            this.keyViewModels.RightAlt.KeyPressing += RightAltKeyPressing;
        }

        private void UnsubscribeEvents()
        {
            this.keyViewModels.LeftShift.PropertyChanged -= UpdateLeftShiftState;
            this.keyViewModels.RightShift.PropertyChanged -= UpdateRightShiftState;
            this.keyViewModels.LeftControl.PropertyChanged -= UpdateLeftControlShiftState;
            this.keyViewModels.RightControl.PropertyChanged -= UpdateRightControlShiftState;
            this.keyViewModels.LeftAlt.PropertyChanged -= UpdateLeftAltState;
            this.keyViewModels.RightAlt.PropertyChanged -= UpdateRightAltState;
            this.keyViewModels.CapsLock.PropertyChanged -= UpdateCapsLockState;
            this.keyViewModels.AnyKeyViewModelPressedChanged -= AnyKeyViewModelPressedChanged;
            this.keyViewModels.LeftShift.KeyPressing -= LeftShiftKeyPressing;
            this.keyViewModels.RightShift.KeyPressing -= RightShiftKeyPressing;
            this.keyViewModels.LeftControl.KeyPressing -= LeftControlKeyPressing;
            this.keyViewModels.RightControl.KeyPressing -= RightControlKeyPressing;
            this.keyViewModels.LeftAlt.KeyPressing -= LeftAltKeyPressing;
            this.keyViewModels.RightAlt.KeyPressing -= RightAltKeyPressing;
        }

        /// <summary>
        /// The Control and left Alt handlers react to any property change and recompute the
        /// emulation flag from IsPressed, so the property name is ignored.
        /// </summary>
        private void UpdateLeftControlShiftState(object sender, PropertyChangedEventArgs e)
        {
            UpdateAltGraphEmulationIfNecessary();
        }

        private void UpdateRightControlShiftState(object sender, PropertyChangedEventArgs e)
        {
            UpdateAltGraphEmulationIfNecessary();
        }

        private void UpdateLeftAltState(object sender, PropertyChangedEventArgs e)
        {
            UpdateAltGraphEmulationIfNecessary();
        }

        /// <summary>
        /// Does nothing on layouts without an AltGr key, which keeps the model's AltGraph at the
        /// false value set by InitializeState.
        /// </summary>
        private void UpdateAltGraphEmulationIfNecessary()
        {
            if (this.layoutDescriptor.HasAltGrKey)
            {
                IsAltGraphEmulationPressed = IsLeftOrRightControlPressed && this.keyViewModels.LeftAlt.IsPressed;
            }
        }

        private bool IsLeftOrRightControlPressed
        {
            get
            {
                return this.keyViewModels.LeftControl.IsPressed || this.keyViewModels.RightControl.IsPressed;
            }
        }

        /// <summary>
        /// Right Alt feeds AltGraph only on AltGr layouts; otherwise it is linked with the left Alt
        /// instead.
        /// </summary>
        private void UpdateRightAltState(object sender, PropertyChangedEventArgs e)
        {
            if (this.layoutDescriptor.HasAltGrKey)
            {
                IsAltGraphPressed = this.keyViewModels.RightAlt.IsPressed;
            }
        }

        /// <summary>
        /// Shift counts as pressed while either Shift key is. Both handlers compute the same value,
        /// so a change on either key keeps it current.
        /// </summary>
        private void UpdateLeftShiftState(object sender, PropertyChangedEventArgs e)
        {
            this.modifierStateModel.IsShiftPressed = this.keyViewModels.LeftShift.IsPressed || this.keyViewModels.RightShift.IsPressed;
        }

        private void UpdateRightShiftState(object sender, PropertyChangedEventArgs e)
        {
            this.modifierStateModel.IsShiftPressed = this.keyViewModels.LeftShift.IsPressed || this.keyViewModels.RightShift.IsPressed;
        }

        /// <summary>
        /// When an action button changes to released, InvokePress is called on each sticky key
        /// still pressed, the same step as KeyboardViewModel.ReleaseStickyKeys.
        /// </summary>
        private void AnyKeyViewModelPressedChanged(object sender, KeyViewModelChangedEventArgs e)
        {
            if (!e.KeyViewModel.IsPressed && e.KeyViewModel.IsActionButton)
            {
                // Any action button is released
                this.keyViewModels.StickyKeys.Where(s => s.IsPressed).ForEach(key => key.InvokePress());
            }
        }

        /// <summary>
        /// Each setter stores its flag and then recomputes the combined AltGraph value, so the
        /// model is written on every assignment even when the value did not change.
        /// </summary>
        private bool IsAltGraphEmulationPressed
        {
            get
            {
                return this.isAltGraphEmulationPressed;
            }

            set
            {
                this.isAltGraphEmulationPressed = value;
                UpdateModifierStateModelAltGraphPressed();
            }
        }

        private bool IsAltGraphPressed
        {
            get
            {
                return this.isAltGraphPressed;
            }

            set
            {
                this.isAltGraphPressed = value;
                UpdateModifierStateModelAltGraphPressed();
            }
        }

        /// <summary>
        /// AltGraph is pressed while either source holds it; for example, emulation false and
        /// direct true gives true.
        /// </summary>
        private void UpdateModifierStateModelAltGraphPressed()
        {
            this.modifierStateModel.IsAltGraphPressed = IsAltGraphEmulationPressed || IsAltGraphPressed;
        }

        private void UpdateCapsLockState(object sender, PropertyChangedEventArgs e)
        {
            this.modifierStateModel.IsCapsLockToggled = this.keyViewModels.CapsLock.IsToggled;
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        ~KeyboardStateManager()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only the disposing path touches the key view models; the finalizer path just marks the
        /// instance disposed. The flag makes repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    UnsubscribeEvents();
                    CleanupKeyShadowing();
                }

                this.disposed = true;
            }
        }
    }
}
