namespace Telvimex.LabCore.UI.Controls.Tools {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using Telvimex.LabCore.UI.Controls.Controls;

    /// <summary>
    ///     Defines the scope where the default buttons can be invoked.
    /// </summary>
    internal class DefaultButtonHandlerScope : IDefaultButtonHandlerScope {
        /// <summary>
        ///     The control in scope.
        /// </summary>
        private readonly Control control;

        /// <summary>
        ///     <see cref="IDefaultButtonHandlerScope.KeyDown" />.
        /// </summary>
        private EventHandler<TelvimexKeyEventArgs> keyDown;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DefaultButtonHandlerScope" /> class using the specified control.
        /// </summary>
        /// <param name="control">
        ///     Control to scope.
        /// </param>
        public DefaultButtonHandlerScope(Control control) {
            Guard.ArgumentIsNotNull(control, () => control);
            this.control = control;
        }

        /// <summary>
        ///     <see cref="IDefaultButtonHandlerScope.GotFocus" />
        /// </summary>
        event RoutedEventHandler IDefaultButtonHandlerScope.GotFocus {
            add { this.control.GotFocus += value; }
            remove { this.control.GotFocus -= value; }
        }

        /// <summary>
        ///     <see cref="IDefaultButtonHandlerScope.LostFocus" />
        /// </summary>
        event RoutedEventHandler IDefaultButtonHandlerScope.LostFocus {
            add { this.control.LostFocus += value; }
            remove { this.control.LostFocus -= value; }
        }

        /// <summary>
        ///     <see cref="IDefaultButtonHandlerScope.KeyDown" />
        /// </summary>
        event EventHandler<TelvimexKeyEventArgs> IDefaultButtonHandlerScope.KeyDown {
            add {
                // The control's KeyDown is hooked only when the first subscriber arrives and
                // unhooked when the last one leaves, so an idle scope keeps no handler on the
                // control.
                if (this.keyDown == null) {
                    this.control.KeyDown += this.ControlKeyDown;
                }

                this.keyDown += value;
            }

            remove {
                this.keyDown -= value;

                if (this.keyDown == null) {
                    this.control.KeyDown -= this.ControlKeyDown;
                }
            }
        }

        /// <summary>
        ///     Checks if there is a focused element and is in the given scope.
        ///     If there is no focused element defaults to true.
        /// </summary>
        /// <param name="scope">
        ///     The control defining the scope.
        /// </param>
        /// <returns>
        ///     True is has focus in the scope; otherwise false.
        /// </returns>
        private static bool IsFocusedElementInScope(Control scope) {
            // Keyboard.FocusedElement is application-wide, so this test looks at where keyboard
            // focus really is, not only at the logical focus within the scope.
            DependencyObject inputElement = Keyboard.FocusedElement as DependencyObject;

            if (inputElement != null) {
                DependencyObject focusScope = FocusManager.GetFocusScope(inputElement);
                // The focus scope of the focused element must sit inside this control, which is
                // why the arguments are in the order focus scope, then control.
                return IsChildOf(focusScope, scope);
            }

            // With no keyboard focus at all the scope counts as focused, so a default button can
            // still be shown.
            return true;
        }

        /// <summary>
        ///     Method for <see cref="KeyEventHandler" />.
        /// </summary>
        /// <param name="sender">
        ///     Sender of the event.
        /// </param>
        /// <param name="e">
        ///     Event arguments.
        /// </param>
        private void ControlKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            EventHandler<TelvimexKeyEventArgs> handler = this.keyDown;

            if (handler != null) {
                // Handled is copied in and back out, so a handled state set by either side
                // survives the wrapping into TelvimexKeyEventArgs.
                TelvimexKeyEventArgs args = new TelvimexKeyEventArgs(e.Key) { Handled = e.Handled };
                handler(this, args);
                e.Handled = args.Handled;
            }
        }

        /// <summary>
        ///     <see cref="IDefaultButtonHandlerScope.FocusedButton" />.
        /// </summary>
        public ITelvimexDefaultableButton FocusedButton {
            get { return GetFocusedElementInScope(this.control); }
        }

        /// <summary>
        ///     <see cref="IDefaultButtonHandlerScope.IsFocusInScope" />.
        /// </summary>
        public bool IsFocusInScope {
            get { return GetIsFocusedElementInScope(this.control); }
        }

        /// <summary>
        ///     Gets the focused element in the scope.
        /// </summary>
        /// <param name="scope">
        ///     The control defining the scope.
        /// </param>
        /// <returns>
        ///     Gets the <see cref="ITelvimexDefaultableButton" />; otherwise null .
        /// </returns>
        private static ITelvimexDefaultableButton GetFocusedElementInScope(Control scope) {
            DependencyObject focusedElement = UIApplication.Current.GetFocusedElement(scope) as DependencyObject;
            ITelvimexDefaultableButton result = null;

            // Only a focused element inside the control counts; a focused button elsewhere gives
            // null.
            if (IsChildOf(scope, focusedElement)) {
                result = focusedElement as ITelvimexDefaultableButton;
            }

            return result;
        }

        /// <summary>
        ///     Gets if the focused element is in the scope.
        /// </summary>
        /// <param name="scope">
        ///     The control defining the scope.
        /// </param>
        /// <returns>
        ///     True is has focus in the scope; otherwise false.
        /// </returns>
        private static bool GetIsFocusedElementInScope(Control scope) {
            DependencyObject focusedElement = UIApplication.Current.GetFocusedElement(scope) as DependencyObject;
            // Both checks must pass: keyboard focus must be in this control's focus scope, and the
            // logical focused element must be a descendant of the control.
            return IsFocusedElementInScope(scope) && IsChildOf(scope, focusedElement);
        }

        /// <summary>
        ///     Returns true if parent is the parent of child.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="child">The child.</param>
        /// <returns>True if parent is the parent of child.</returns>
        private static bool IsChildOf(DependencyObject parent, DependencyObject child) {
            while (child != null) {
                if (parent == child) {
                    return true;
                }

                // The visual parent is tried first and the logical parent is used when there is
                // none; the cast throws for a child that is not a FrameworkElement and has no
                // visual parent.
                child = VisualTreeHelper.GetParent(child) ?? ((FrameworkElement)child).Parent;
            }

            return false;
        }
    }
}
