using System;
using Telvimex.LabCore;
namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Models
{
    /// <summary>
    ///     Provides the state of supported modifier keys, as a value
    ///     that can be read and written.
    /// </summary>
    public class ModifierStateModel : IReadWriteModifierStateModel
    {
        /// <summary>
        ///     Gets or sets a value indicating whether <see cref="ModifierKeys.Shift" />
        ///     has a non-zero value.
        /// </summary>
        /// <value>
        ///     <b>true</b> if a non-zero value is found; otherwise, <b>false</b>.
        /// </value>
        public bool IsShiftPressed
        {
            // Backed by the shared ModifierState, which this class owns and never replaces.
            get { return modifierState.IsShiftPressed; }

            set
            {
                // The change is raised only for a real transition, so setting the same value twice
                // does not notify again.
                if (modifierState.IsShiftPressed != value)
                {
                    modifierState.IsShiftPressed = value;
                    OnModifiedStateChanged();
                }
            }
        }
        
        /// <summary>
        ///     Gets or sets a value indicating whether <see cref="ModifierKeys.Alt" />
        ///     has a non-zero value.
        /// </summary>
        /// <value>
        ///     <b>true</b> if a non-zero value is found; otherwise, <b>false</b>.
        /// </value>
        public bool IsAltGraphPressed
        {
            get { return modifierState.IsAltGrPressed; }

            set
            {
                // The change is raised only for a real transition.
                if (modifierState.IsAltGrPressed != value)
                {
                    modifierState.IsAltGrPressed = value;
                    OnModifiedStateChanged();
                }
            }
        }
        
        /// <summary>
        ///     Gets or sets a value that designates MFD's internal replacement for
        ///     <see cref="ModifierKeys.CapsLock" />. It has been introduced because Windows'
        ///     CAPS LOCK status is not suitable when there are multiple keyboard to 
        ///     operate the IM.
        /// </summary>
        /// <value>
        ///     <b>true</b> if a non-zero value is found; otherwise, <b>false</b>.
        /// </value>
        public bool IsCapsLockToggled
        {
            get { return modifierState.IsCapsLockToggled; }

            set
            {
                // The change is raised only for a real transition.
                if (modifierState.IsCapsLockToggled != value)
                {
                    modifierState.IsCapsLockToggled = value;
                    OnModifiedStateChanged();
                }
            }
        }

        /// <summary>
        ///     Occurs when a new value has been assigned to one of the properties
        ///     <see cref="IReadWriteModifierStateModel.IsShiftPressed" />,
        ///     <see cref="IReadWriteModifierStateModel.IsAltGraphPressed" />, or
        ///     <see cref="IReadWriteModifierStateModel.IsCapsLockToggled" />.
        /// </summary>
        public event EventHandler ModifiedStateChanged;

        /// <summary>
        ///     Raises the <see cref="ModifiedStateChanged" /> event.
        /// </summary>
        /// <remarks>
        ///     The default implementation raises the event only if an event handler
        ///     has been subscribed.
        /// </remarks>
        protected virtual void OnModifiedStateChanged()
        {
            // The delegate is copied first so a handler that unsubscribes on another thread cannot
            // null it between the check and the call.
            EventHandler eventHandler = ModifiedStateChanged;
            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The backing store for all three properties, created once per model.
        /// </summary>
        private readonly ModifierState modifierState = new ModifierState();
    }
}
