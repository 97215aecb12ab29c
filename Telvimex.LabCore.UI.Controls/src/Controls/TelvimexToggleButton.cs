using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Telvimex.LabCore;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// A <see cref="T:System.Windows.Controls.ToggleButton"/> implementation that used the native <see cref="T:System.Windows.Controls.Style"/>
    /// if no style is set as described in specifications.
    /// </summary>
    public class TelvimexToggleButton : ToggleButton
    {
        /// <summary>
        /// Private backing delegate, so RaiseCheckedChangingCommandAndEvent can call the
        /// subscribers one at a time and stop at the first cancel.
        /// </summary>
        private event EventHandler<CheckedChangingEventArgs> checkedChanging;
        /// <summary>
        /// Non-null while a restriction callout is open; this prevents a second callout on repeated
        /// clicks.
        /// </summary>
        private ICallout callout;

        /// <summary>
        /// Identifies the <see cref="P:Telvimex.Common.UI.Controls.TelvimexToggleButton.IconForeground" /> dependency property
        /// </summary>
        public static readonly DependencyProperty IconForegroundProperty =
            DependencyProperty.Register(
                "IconForeground",
                typeof(Brush),
                typeof(TelvimexToggleButton),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="P:Telvimex.Common.UI.Controls.TelvimexToggleButton.Icon" /> dependency property
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(
                "Icon",
                typeof(Style),
                typeof(TelvimexToggleButton),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="P:Telvimex.Common.UI.Controls.TelvimexToggleButton.RestrictedMessage" /> dependency property
        /// </summary>
        public static readonly DependencyProperty RestrictedMessageProperty =
            DependencyProperty.Register(
                "RestrictedMessage",
                typeof(string),
                typeof(TelvimexToggleButton),
                null);

        /// <summary>
        /// Identifies the <see cref="P:Telvimex.Common.UI.Controls.TelvimexToggleButton.IsRestricted" /> dependency property
        /// </summary>
        public static readonly DependencyProperty IsRestrictedProperty =
            DependencyProperty.Register(
                "IsRestricted",
                typeof(bool),
                typeof(TelvimexToggleButton),
                new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="P:Telvimex.Common.UI.Controls.TelvimexToggleButton.AllowMultipleClicks" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowMultipleClicksProperty =
            DependencyProperty.Register(
                "AllowMultipleClicks",
                typeof(bool),
                typeof(TelvimexToggleButton),
                new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="P:Telvimex.Common.UI.Controls.TelvimexToggleButton.CheckedChangingCommand" /> dependency property
        /// </summary>
        public static readonly DependencyProperty CheckedChangingCommandProperty =
            DependencyProperty.Register(
                "CheckedChangingCommand",
                typeof(ICommand),
                typeof(TelvimexToggleButton),
                new PropertyMetadata(null));

        /// <summary>
        /// Set by TelvimexToggleBar to round only the outer corners of the end buttons. The
        /// template is expected to bind to it.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register(
                "CornerRadius",
                typeof(CornerRadius),
                typeof(TelvimexToggleButton),
                new PropertyMetadata(new CornerRadius()));
       
        /// <summary>
        /// Initializes static members of the <see cref="TelvimexToggleButton"/> class.
        /// </summary>
        static TelvimexToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(TelvimexToggleButton),
                new FrameworkPropertyMetadata(typeof(TelvimexToggleButton)));
        }

        public CornerRadius CornerRadius
        {
            get
            {
                return (CornerRadius)GetValue(CornerRadiusProperty);
            }
            set
            {
                SetValue(CornerRadiusProperty, value);
            }
        }

        /// <summary>
        /// Occurs when the value of the <see cref="P:System.Windows.Controls.Primitives.ToggleButton.IsChecked"/>
        /// property trying to changes.
        /// </summary>
        public event EventHandler<CheckedChangingEventArgs> CheckedChanging
        {
            add { checkedChanging += value; }
            remove { checkedChanging -= value; }
        }

        /// <summary>
        /// Gets or sets the foreground colour of the displayed icon.
        /// </summary>
        public Brush IconForeground
        {
            get { return (Brush)GetValue(IconForegroundProperty); }
            set { SetValue(IconForegroundProperty, value); }
        }
       
        /// <summary>
        /// Gets or sets the command that is invoked when the value of the <see cref="P:System.Windows.Controls.Primitives.ToggleButton.IsChecked"/>
        /// property trying to changes. If the command indicates to cancel the state change, the state change will be prevented.
        /// </summary>
        public ICommand CheckedChangingCommand
        {
            get { return (ICommand)GetValue(CheckedChangingCommandProperty); }
            set { SetValue(CheckedChangingCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether multiple clicks are allowed or just one. 
        /// 
        /// If this is set to false, double clicks and all following clicks (triple, etc.) will be suppressed. 
        /// If this property is set to true, all the clicks will be checked.
        /// </summary>
        public bool AllowMultipleClicks
        {
            get { return (bool)GetValue(AllowMultipleClicksProperty); }
            set { SetValue(AllowMultipleClicksProperty, value); }
        }

        /// <summary>
        /// Gets or sets the restriction message displayed to the user.
        /// </summary>
        public string RestrictedMessage
        {
            get { return (string)GetValue(RestrictedMessageProperty); }
            set { SetValue(RestrictedMessageProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this control may not be toggled by the user.
        /// </summary>
        public bool IsRestricted
        {
            get { return (bool)GetValue(IsRestrictedProperty); }
            set { SetValue(IsRestrictedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style used by the standard <see cref="T:System.Windows.Controls.ToggleButton"/>
        /// </summary>
        public Style Icon
        {
            get { return (Style)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Toggles the state this button.
        /// </summary>
        public void Toggle()
        {
            // Goes through OnClick, so restriction, CheckedChangingCommand and CheckedChanging all
            // apply. CanToggle is not checked.
            OnClick();
        }

        /// <summary>
        /// Gets a value indicating whether this button can be toggled by the user (or through code) at the moment.
        /// </summary>
        public bool CanToggle
        {
            // A button that is collapsed or hidden, disabled or restricted cannot be toggled.
            get { return Visibility == Visibility.Visible && IsEnabled && !IsRestricted; }
        }

        /// <summary>
        /// Allows a derived class to set the <see cref="P:System.Windows.Controls.Primitives.ToggleButton.IsPressed" /> property.
        /// </summary>
        /// <param name="value"></param>
        internal void SetIsPressed(bool value)
        {
            IsPressed = value;
        }

        /// <summary>
        /// Gets a value indicating whether this object has an empty content or not
        /// </summary>
        protected virtual bool IsEmptyContent
        {
            get { return Content == null || Content is string && string.IsNullOrEmpty((string) Content); }
        }

        /// <summary>
        /// Indicates that left mouse button was pressed.
        /// </summary>
        /// <param name="e">An instance of <see cref="T:System.Windows.Input.MouseButtonEventArgs"/>.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            Guard.ArgumentIsNotNull(e, () => e);

            // A suppressed click is marked handled and the base handler is skipped, so it neither
            // captures the mouse nor raises a click.
            if (IsClickSuppressionRequired(e.ClickCount))
            {
                e.Handled = true;
                return;
            }

            base.OnMouseLeftButtonDown(e);
        }

        /// <summary>
        /// Tracks the focus whenever this button loses it.
        /// </summary>
        /// <param name="e">An instance of <see cref="T:System.Windows.RoutedEventArgs"/>.</param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            UITools.TrackFocus(this);
        }

        /// <summary>
        /// Is being raised when a mouse button is clicked.
        /// </summary>
        protected override void OnClick()
        {
            // A restricted button never changes state. The click only shows the callout.
            if (IsRestricted)
            {
                ShowRestrictedMessage();
                return;
            }

            // The command runs first, then each CheckedChanging handler in order. The first cancel
            // stops the rest and keeps IsChecked unchanged.
            if (RaiseCheckedChangingCommandAndEvent(CheckedChangingCommand, checkedChanging))
            {
                base.OnClick();
            }
        }

        /// <summary>
        /// Predicts the state the base toggle will produce. true becomes null when IsThreeState,
        /// otherwise false. null becomes true and false becomes true, because HasValue is returned.
        /// For example, a false initial state returns true.
        /// </summary>
        internal bool? CalculateToggledState(bool? initialState)
        {
            bool? state;

            if (initialState == true)
            {
                state = IsThreeState ? null : (bool?) false;
            }
            else
            {
                state = initialState.HasValue;
            }

            return state;
        }

        private bool RaiseCheckedChangingCommandAndEvent(
            ICommand command,
            EventHandler<CheckedChangingEventArgs> eventHandler)
        {
            var initialState = IsChecked;
            // The command and handlers all share this one args instance, so a cancel set by any of
            // them is seen by the loop.
            var eventArgs = new CheckedChangingEventArgs(initialState, CalculateToggledState(initialState));

            if (command != null)
            {
                command.Execute(eventArgs);

                if (eventArgs.Cancel)
                {
                    return false;
                }
            }

            if (eventHandler != null)
            {
                // Each handler is invoked separately, rather than through the combined delegate,
                // so the loop can stop when Cancel becomes true.
                var delegates = eventHandler.GetInvocationList().Where(d => d != null);

                foreach (var del in delegates)
                {
                    del.DynamicInvoke(this, eventArgs);

                    if (eventArgs.Cancel)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private void ShowRestrictedMessage()
        {
            // Does nothing when there is no service locator or no callout service, so the click is
            // then swallowed silently.
            if (callout == null && ServiceLocator.Current != null)
            {
                ICalloutService service = ServiceLocator.Current.TryResolve<ICalloutService>();

                if (service != null)
                {
                    var message = RestrictedMessage;

                    // A null or empty message falls back to the default resource text.
                    if (string.IsNullOrEmpty(message))
                    {
                        message = UIResources.DefaultRestrictedMessage;
                    }

                    callout = service.ShowCallout(this, message, new CalloutConfiguration { StaysOpen = false });

                    EventHandler cleanup = null;
                    // The handler detaches itself and clears the field, so the next restricted
                    // click can open a new callout.
                    cleanup = (sender, e) =>
                    {
                        callout.Closed -= cleanup;
                        callout = null;
                    };

                    callout.Closed += cleanup;
                }
            }
        }

        /// <summary>
        /// Implements logic to specify if the click should be suppressed by derived controls.
        /// </summary>
        /// <param name="clickCount">The count of clicks that occurred in the current click.</param>
        /// <returns>True if the Click event should be suppressed (called by overrides); otherwise false.</returns>
        protected internal virtual bool IsClickSuppressionRequired(int clickCount)
        {
            // A ClickCount of 2 or more means a double or later click in a fast series. The first
            // click always passes.
            return !AllowMultipleClicks && clickCount > 1;
        }
    }
}
