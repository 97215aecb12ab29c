/*
 * Provides a button whose look (text only or icon only) is resolved from its content and icon,
 * whose click can be diverted to a separate command while restricted, and which registers itself
 * as the default button with the nearest handler above it. Changes of Icon, DefaultStyle or
 * Content, and the first layout pass, all go through UpdateDefaultStyle, which resolves Auto and
 * hands the result to the overridable DefaultStyleChanged. Registration follows IsDefault and the
 * loaded state: it is refreshed on Loaded and on every IsDefault change, and dropped on Unloaded.
 * The handler found is kept in a field so that the same handler is unregistered later. CanInvoke
 * and its change event let callers see whether Invoke can take effect.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// The button of the style guide: text, icon or both (<see cref="DefaultStyle"/>), restricted
    /// state with its own command, and the default-button role within the nearest
    /// <see cref="IDefaultButtonHandler"/> (see <see cref="IsDefault"/>).
    /// </summary>
    public class TelvimexButton : Button, ITelvimexDefaultableButton
    {
        /// <summary>
        /// Changing the icon can switch an Auto button between icon only and text only, hence the
        /// callback.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(Style), typeof(TelvimexButton), new PropertyMetadata(null, (d, e) => ((TelvimexButton)d).UpdateDefaultStyle()));

        public static readonly DependencyProperty IconForegroundProperty =
            DependencyProperty.Register("IconForeground", typeof(Brush), typeof(TelvimexButton), new PropertyMetadata(null));

        public static readonly DependencyProperty DefaultStyleProperty =
            DependencyProperty.Register("DefaultStyle", typeof(DefaultButtonStyle), typeof(TelvimexButton), new PropertyMetadata(DefaultButtonStyle.Auto, (d, e) => ((TelvimexButton)d).UpdateDefaultStyle()));

        /// <summary>
        /// Written only through the private setter by DefaultStyleChanged; until the first
        /// resolution it reads TextOnly.
        /// </summary>
        public static readonly DependencyProperty ActualDefaultStyleProperty =
            DependencyProperty.Register("ActualDefaultStyle", typeof(DefaultButtonStyle), typeof(TelvimexButton), new PropertyMetadata(DefaultButtonStyle.TextOnly));

        public static readonly DependencyProperty IsRestrictedProperty =
            DependencyProperty.Register("IsRestricted", typeof(bool), typeof(TelvimexButton), new PropertyMetadata(false));

        public static readonly DependencyProperty RestrictedMessageProperty =
            DependencyProperty.Register("RestrictedMessage", typeof(string), typeof(TelvimexButton), new PropertyMetadata(null));

        public static readonly DependencyProperty RestrictedCommandProperty =
            DependencyProperty.Register("RestrictedCommand", typeof(ICommand), typeof(TelvimexButton), new PropertyMetadata(null));

        public static readonly DependencyProperty RestrictedCommandParameterProperty =
            DependencyProperty.Register("RestrictedCommandParameter", typeof(object), typeof(TelvimexButton), new PropertyMetadata(null));

        public static readonly DependencyProperty IsCurrentDefaultProperty =
            DependencyProperty.Register("IsCurrentDefault", typeof(bool), typeof(TelvimexButton), new PropertyMetadata(false));

        /// <summary>
        /// The handler the button is registered with, or null; kept so that Unregister reaches that
        /// same handler even after the button has moved or IsDefault has changed.
        /// </summary>
        private IDefaultButtonHandler defaultButtonHandler;
        private bool layoutUpdatedOnce;

        static TelvimexButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexButton), new FrameworkPropertyMetadata(typeof(TelvimexButton)));
            // IsDefault changes re-run registration, so setting or clearing it at run time joins
            // or leaves the handler without a reload.
            IsDefaultProperty.OverrideMetadata(typeof(TelvimexButton), new FrameworkPropertyMetadata(false, (d, e) => ((TelvimexButton)d).UpdateDefaultButtonRegistration()));
        }

        public TelvimexButton()
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            LayoutUpdated += OnLayoutUpdated;
            // CanInvoke combines IsEnabled and IsVisible, so a change of either raises
            // CanInvokeChanged; the event fires even when the combined value stays the same, e.g.
            // a hidden button being disabled.
            IsEnabledChanged += (s, e) => OnCanInvokeChanged();
            IsVisibleChanged += (s, e) => OnCanInvokeChanged();
        }

        public event EventHandler CanInvokeChanged;

        public Style Icon
        {
            get { return (Style)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public Brush IconForeground
        {
            get { return (Brush)GetValue(IconForegroundProperty); }
            set { SetValue(IconForegroundProperty, value); }
        }

        /// <summary>Text only, icon only, or Auto: icon only when there is an icon and no content.</summary>
        public DefaultButtonStyle DefaultStyle
        {
            get { return (DefaultButtonStyle)GetValue(DefaultStyleProperty); }
            set { SetValue(DefaultStyleProperty, value); }
        }

        /// <summary>The look in use: <see cref="DefaultStyle"/> with Auto resolved.</summary>
        public DefaultButtonStyle ActualDefaultStyle
        {
            get { return (DefaultButtonStyle)GetValue(ActualDefaultStyleProperty); }
            private set { SetValue(ActualDefaultStyleProperty, value); }
        }

        public bool IsRestricted
        {
            get { return (bool)GetValue(IsRestrictedProperty); }
            set { SetValue(IsRestrictedProperty, value); }
        }

        public string RestrictedMessage
        {
            get { return (string)GetValue(RestrictedMessageProperty); }
            set { SetValue(RestrictedMessageProperty, value); }
        }

        public ICommand RestrictedCommand
        {
            get { return (ICommand)GetValue(RestrictedCommandProperty); }
            set { SetValue(RestrictedCommandProperty, value); }
        }

        public object RestrictedCommandParameter
        {
            get { return GetValue(RestrictedCommandParameterProperty); }
            set { SetValue(RestrictedCommandParameterProperty, value); }
        }

        /// <summary>Whether the button is the one Enter invokes in its scope right now.</summary>
        public bool IsCurrentDefault
        {
            get { return (bool)GetValue(IsCurrentDefaultProperty); }
            set { SetValue(IsCurrentDefaultProperty, value); }
        }

        /// <summary>Whether the button drops its minimum width while it shows only its icon.</summary>
        public bool AutoResizeOnIconOnly { get; set; }

        public bool CanInvoke
        {
            get { return IsEnabled && IsVisible; }
        }

        /// <summary>
        /// Goes through OnClick rather than raising Click directly, so a programmatic invoke meets
        /// the same restricted check as a mouse click.
        /// </summary>
        public void Invoke()
        {
            OnClick();
        }

        protected override void OnClick()
        {
            if (IsRestricted)
            {
                // A restricted button runs its restricted command (e.g. to tell why) instead of its own.
                var restrictedCommand = RestrictedCommand;
                // With no restricted command, or one that refuses to run, a restricted click does
                // nothing at all; the base handling, and with it the Click event and Command, is
                // skipped either way.
                if (restrictedCommand != null && restrictedCommand.CanExecute(RestrictedCommandParameter))
                {
                    restrictedCommand.Execute(RestrictedCommandParameter);
                }
                return;
            }
            base.OnClick();
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            // Auto depends on whether there is content, so new content can change the resolved
            // look.
            UpdateDefaultStyle();
        }

        /// <summary>Applies the look for the resolved default style.</summary>
        protected virtual void DefaultStyleChanged(DefaultButtonStyle styleToApply)
        {
            ActualDefaultStyle = styleToApply;
            if (AutoResizeOnIconOnly && styleToApply == DefaultButtonStyle.IconOnly)
            {
                MinWidth = 0;
            }
        }

        /// <summary>Called once, after the first layout pass of the button.</summary>
        protected virtual void LayoutUpdatedOnce()
        {
            // Re-resolves the look once the button has been laid out; an override that does not
            // call this base method skips that pass.
            UpdateDefaultStyle();
        }

        private void UpdateDefaultStyle()
        {
            var style = DefaultStyle;
            if (style == DefaultButtonStyle.Auto)
            {
                // Auto with Icon set and Content null gives IconOnly; with Content "OK", or with
                // no icon at all, it gives TextOnly, so an empty button without an icon still
                // counts as text only.
                style = Content == null && Icon != null ? DefaultButtonStyle.IconOnly : DefaultButtonStyle.TextOnly;
            }
            DefaultStyleChanged(style);
        }

        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            if (!layoutUpdatedOnce)
            {
                layoutUpdatedOnce = true;
                // LayoutUpdated fires for layout passes anywhere in the tree, so the handler
                // removes itself; the flag keeps the hook to a single call even if the handler is
                // reached again.
                LayoutUpdated -= OnLayoutUpdated;
                LayoutUpdatedOnce();
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateDefaultButtonRegistration();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            Unregister();
        }

        /// <summary>A button with IsDefault registers with the nearest default button handler above it.</summary>
        private void UpdateDefaultButtonRegistration()
        {
            // Leaving the current handler first means a reload, or a move under another handler,
            // never leaves the button registered with a stale handler.
            Unregister();
            // Before the button is loaded, registration is left to OnLoaded, which calls this
            // method again; an IsDefault set in markup is handled that way.
            if (IsDefault && IsLoaded)
            {
                // With no handler above the button, the field stays null and IsDefault does
                // nothing through this path.
                defaultButtonHandler = UITools.GetFirstParentOfType<IDefaultButtonHandler>(this);
                if (defaultButtonHandler != null)
                {
                    defaultButtonHandler.RegisterDefaultButton(this);
                }
            }
        }

        private void Unregister()
        {
            if (defaultButtonHandler != null)
            {
                defaultButtonHandler.UnregisterDefaultButton(this);
                // Clearing the field makes a second call harmless, so Unloaded after an IsDefault
                // change does not unregister twice.
                defaultButtonHandler = null;
            }
        }

        private void OnCanInvokeChanged()
        {
            var handler = CanInvokeChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A drill-down button that shows only its icon. Its <see cref="DrilldownCommand"/> is what a
    /// click drills down with (a table row binds it to the table's drill-down command).
    /// </summary>
    public class TelvimexIconOnlyDrilldownButton : TelvimexDrilldownButton
    {
        public static readonly DependencyProperty DrilldownCommandProperty =
            DependencyProperty.Register("DrilldownCommand", typeof(ICommand), typeof(TelvimexIconOnlyDrilldownButton), new PropertyMetadata(null));

        static TelvimexIconOnlyDrilldownButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexIconOnlyDrilldownButton), new FrameworkPropertyMetadata(typeof(TelvimexIconOnlyDrilldownButton)));
        }

        public ICommand DrilldownCommand
        {
            get { return (ICommand)GetValue(DrilldownCommandProperty); }
            set { SetValue(DrilldownCommandProperty, value); }
        }

        protected override void OnClick()
        {
            // The drill-down command runs with the button's CommandParameter; when it runs, the
            // base click handling is skipped, and only when it is missing or cannot execute does
            // the click fall back to the base behaviour.
            var command = DrilldownCommand;
            if (command != null && command.CanExecute(CommandParameter))
            {
                command.Execute(CommandParameter);
                return;
            }
            base.OnClick();
        }
    }
}
