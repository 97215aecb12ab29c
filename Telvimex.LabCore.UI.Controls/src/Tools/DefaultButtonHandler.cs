namespace Telvimex.LabCore.UI.Controls.Tools {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Telvimex.LabCore.UI.Controls.Controls;

    /// <summary>
    ///     Handles the default buttons for the scope.
    /// </summary>
    internal class DefaultButtonHandler : IDefaultButtonHandler {
        /// <summary>
        ///     <see cref="IDefaultButtonHandlerScope" />.
        /// </summary>
        private IDefaultButtonHandlerScope scope;

        /// <summary>
        ///     A weak reference to the currently flashing button.
        /// </summary>
        [CLSCompliant(false)]
        private Telvimex.LabCore.WeakReference<ITelvimexDefaultableButton> currentlyFlashingButton;

        /// <summary>
        ///     The list of default buttons.
        /// </summary>
        [CLSCompliant(false)]
        private List<Telvimex.LabCore.WeakReference<ITelvimexDefaultableButton>> defaultButtons;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DefaultButtonHandler" /> class using the given scope.
        /// </summary>
        /// <param name="scope">
        ///     <see cref="IDefaultButtonHandlerScope" />.
        /// </param>
        public DefaultButtonHandler(IDefaultButtonHandlerScope scope) {
            // A null scope is rejected here because every handler below dereferences it without a
            // check.
            Guard.ArgumentIsNotNull(scope, () => scope);
            this.defaultButtons = new List<Telvimex.LabCore.WeakReference<ITelvimexDefaultableButton>>();

            // The three subscriptions tie this handler's lifetime to the scope until Detach
            // removes them.
            this.scope = scope;
            this.scope.GotFocus += this.ScopeAnyGotFocus;
            this.scope.LostFocus += this.ScopeAnyLostFocus;
            this.scope.KeyDown += this.ScopeKeyDown;
        }

        /// <summary>
        ///     Detaches all events.
        /// </summary>
        public void Detach() {
            // Detach can be called more than once; the null check makes every call after the first
            // do nothing.
            if (this.scope != null) {
                this.scope.GotFocus -= this.ScopeAnyGotFocus;
                this.scope.LostFocus -= this.ScopeAnyLostFocus;
                this.scope.KeyDown -= this.ScopeKeyDown;

                foreach (Telvimex.LabCore.WeakReference<ITelvimexDefaultableButton> reference in this.defaultButtons) {
                    ITelvimexDefaultableButton button = reference.Target;
                    if (button != null) {
                        button.CanInvokeChanged -= this.ButtonCanInvokeChanged;
                    }
                }

                // Clearing the scope makes Detach idempotent, but UpdateDefaultButton reads the
                // scope without a check, so it must not run after Detach.
                this.scope = null;
            }
        }

        /// <summary>
        ///     Method for <see cref="IDefaultButtonHandlerScope.LostFocus" />.
        /// </summary>
        /// <param name="sender">
        ///     Sender.
        /// </param>
        /// <param name="e">
        ///     Event argument.
        /// </param>
        private void ScopeAnyLostFocus(object sender, EventArgs e) {
            this.UpdateDefaultButton();
        }

        /// <summary>
        ///     Method for <see cref="IDefaultButtonHandlerScope.GotFocus" />.
        /// </summary>
        /// <param name="sender">
        ///     Sender.
        /// </param>
        /// <param name="e">
        ///     Event args.
        /// </param>
        private void ScopeAnyGotFocus(object sender, EventArgs e) {
            this.UpdateDefaultButton();
        }

        /// <summary>
        ///     Method for <see cref="IDefaultButtonHandlerScope.KeyDown" />.
        /// </summary>
        /// <param name="sender">
        ///     Sender.
        /// </param>
        /// <param name="e">
        ///     Event args.
        /// </param>
        private void ScopeKeyDown(object sender, TelvimexKeyEventArgs e) {
            // Enter is ignored once another handler has marked it handled, so a control that
            // consumes Return keeps priority over the default button.
            if (e.Key == Key.Return && !e.Handled) {
                // The target comes from the weak reference, so a button that has been collected
                // gives null and Enter does nothing.
                ITelvimexDefaultableButton button = GetTargetOrDefault(this.currentlyFlashingButton);

                // CanInvoke is checked again at key time because it may have changed since the
                // button was chosen.
                if (button != null && button.CanInvoke) {
                    button.Invoke();

                    // Marking the key handled stops the same Enter press from also acting further
                    // along the route.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        ///     Register the button in the handler.
        /// </summary>
        /// <param name="button">
        ///     Button to register.
        /// </param>
        public void RegisterDefaultButton(ITelvimexDefaultableButton button) {
            Guard.ArgumentIsNotNull(button, () => button);

            // Only a weak reference is kept, so registering a button does not by itself keep it
            // alive; registering the same button twice adds it twice.
            this.defaultButtons.Add(new Telvimex.LabCore.WeakReference<ITelvimexDefaultableButton>(button));
            // CanInvokeChanged is subscribed so that enabling or disabling a button moves the
            // default at once.
            button.CanInvokeChanged += this.ButtonCanInvokeChanged;
            this.UpdateDefaultButton();
        }

        /// <summary>
        ///     Method for <see cref="ITelvimexDefaultableButton.CanInvokeChanged" />.
        /// </summary>
        /// <param name="sender">
        ///     Sender.
        /// </param>
        /// <param name="e">
        ///     Event args.
        /// </param>
        private void ButtonCanInvokeChanged(object sender, EventArgs e) {
            this.UpdateDefaultButton();
        }

        /// <summary>
        ///     Unregister the button from the handler.
        /// </summary>
        /// <param name="button">
        ///     Button to unregister.
        /// </param>
        public void UnregisterDefaultButton(ITelvimexDefaultableButton button) {
            Guard.ArgumentIsNotNull(button, () => button);

            button.CanInvokeChanged -= this.ButtonCanInvokeChanged;
            // Removing the button also drops every entry whose target has been collected, so the
            // list is pruned only on unregister.
            this.defaultButtons = this.defaultButtons.Where(b => b.IsAlive && (b.Target != button)).ToList();
            this.UpdateDefaultButton();
        }

        /// <summary>
        ///     Update the default button.
        /// </summary>
        internal void UpdateDefaultButton() {
            // The focused invokable button wins; otherwise the first invokable registered button
            // in registration order is used; with focus outside the scope there is no default at
            // all.
            ITelvimexDefaultableButton target = null;

            if (this.scope.IsFocusInScope) {
                target = this.GetInvokableFocusedButton() ?? this.FirstInvokableDefaultButton();
            }

            ITelvimexDefaultableButton currentlyFlashing = GetTargetOrDefault(this.currentlyFlashingButton);

            // IsCurrentDefault is changed only when the choice differs, so repeated focus events
            // do not flip the flag on the same button.
            if (target != currentlyFlashing) {
                if (currentlyFlashing != null) {
                    // The old button is cleared before the new one is set, so at most one button
                    // shows as default at a time.
                    currentlyFlashing.IsCurrentDefault = false;
                }

                if (target != null) {
                    target.IsCurrentDefault = true;
                }

                if (target != null) {
                    // A fresh weak reference is stored so the chosen button is not kept alive by
                    // the handler.
                    this.currentlyFlashingButton = new Telvimex.LabCore.WeakReference<ITelvimexDefaultableButton>(target);
                } else {
                    this.currentlyFlashingButton = null;
                }
            }
        }

        /// <summary>
        ///     Gets the default button that is focused and invokable.
        /// </summary>
        /// <returns>
        ///     The <see cref="ITelvimexDefaultableButton" />; otherwise null.
        /// </returns>
        private ITelvimexDefaultableButton GetInvokableFocusedButton() {
            ITelvimexDefaultableButton result = null;
            ITelvimexDefaultableButton focusedButton = this.scope.FocusedButton;

            if (focusedButton != null && focusedButton.CanInvoke) {
                result = focusedButton;
            }

            return result;
        }

        /// <summary>
        ///     Gets the first invokable default button focused and invokable.
        /// </summary>
        /// <returns>
        ///     The <see cref="ITelvimexDefaultableButton" />; otherwise null.
        /// </returns>
        private ITelvimexDefaultableButton FirstInvokableDefaultButton() {
            ITelvimexDefaultableButton result;

            // The focus check repeats the caller's test, so this method also returns null when
            // called on its own outside focus.
            if (this.scope.IsFocusInScope) {
                // FirstOrDefault gives null when the list is empty, and GetTargetOrDefault turns
                // that null into a null button.
                result = GetTargetOrDefault(this.defaultButtons.FirstOrDefault(CanInvoke));
            } else {
                result = null;
            }

            return result;
        }

        /// <summary>
        ///     Check if the default button can be invoked.
        /// </summary>
        /// <param name="button">
        ///     The button to check.
        /// </param>
        /// <returns>
        ///     True if can invoke; otherwise false.
        /// </returns>
        private static bool CanInvoke(Telvimex.LabCore.WeakReference<ITelvimexDefaultableButton> button) {
            // Target is read once into a local so the null test and the CanInvoke call see the
            // same object even if it is collected in between.
            ITelvimexDefaultableButton target = button.Target;
            return target != null && target.CanInvoke;
        }

        /// <summary>
        ///     Gets the target or the default if the weak reference is dead.
        /// </summary>
        /// <param name="button">
        ///     <see cref="Telvimex.LabCore.WeakReference{T}" />.
        /// </param>
        /// <typeparam name="T">
        ///     A class.
        /// </typeparam>
        /// <returns>
        ///     The target or null.
        /// </returns>
        private static T GetTargetOrDefault<T>(Telvimex.LabCore.WeakReference<T> button) where T : class {
            // A null reference, meaning nothing is flashing yet, gives default(T), which is null
            // for the class constraint.
            return button != null ? button.Target : default(T);
        }
    }
}
