/*
 * Extends the combo box so that a click on a non-editable box toggles its drop-down, and routes
 * binding validation errors and focus changes to a validation strategy. The strategy is created in
 * the constructor and receives Validation.Error events and each got- and lost-focus call. The
 * ValidationState property goes the other way, asking the box to take the focus when it reaches
 * ValidationFocus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// The combo box of the style guide: a click anywhere on it toggles the drop-down, and binding
    /// validation errors are shown in a callout while it has the focus.
    /// </summary>
    public class TelvimexComboBox : ComboBox
    {
        public static readonly DependencyProperty ValidationStateProperty =
            DependencyProperty.Register("ValidationState", typeof(ValidationState), typeof(TelvimexComboBox),
                                        new PropertyMetadata(ValidationState.ValidationSuppressed, (d, e) => ((TelvimexComboBox)d).ValidationStateChanged(e)));

        static TelvimexComboBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexComboBox), new FrameworkPropertyMetadata(typeof(TelvimexComboBox)));
        }

        public TelvimexComboBox()
        {
            ValidationStrategy = new DefaultValidationStrategy(this);
            // Validation.Error is raised only by bindings that set NotifyOnValidationError, so
            // only those errors reach the strategy.
            Validation.AddErrorHandler(this, ValidationStrategy.OnBindingValidationError);
        }

        public ValidationState ValidationState
        {
            get { return (ValidationState)GetValue(ValidationStateProperty); }
            set { SetValue(ValidationStateProperty, value); }
        }

        internal IValidationStrategy ValidationStrategy { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            AttachToMouseClickToToggleDropDown();
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            ValidationStrategy.OnGotFocus();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            ValidationStrategy.OnLostFocus();
            UITools.TrackFocus(this);
            base.OnLostFocus(e);
        }

        /// <summary>Lets a click anywhere on the box open or close the drop-down.</summary>
        protected virtual void AttachToMouseClickToToggleDropDown()
        {
            // Removing the handler before adding it keeps a single subscription when the template
            // is applied more than once.
            PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
            PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
        }

        /// <summary>
        /// Runs in the preview (tunnelling) phase, so the toggle and the Handled flag take effect
        /// before the combo box's own mouse handling sees the click.
        /// </summary>
        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks inside the open drop-down select an item; they are left to the item.
            if (IsDropDownOpen && !ReferenceEquals(e.OriginalSource, this) && ItemsControl.ContainerFromElement(this, (DependencyObject)e.OriginalSource) != null)
            {
                return;
            }
            // Editable boxes keep the default behaviour, so a click can still place the caret in
            // their text; disabled boxes are left alone.
            if (IsEnabled && !IsEditable)
            {
                IsDropDownOpen = !IsDropDownOpen;
                Focus();
                e.Handled = true;
            }
        }

        private void ValidationStateChanged(DependencyPropertyChangedEventArgs e)
        {
            if ((ValidationState)e.NewValue == ValidationState.ValidationFocus)
            {
                if (IsEnabled && Visibility == Visibility.Visible)
                {
                    UITools.Focus(this);
                }
                else
                {
                    // A box that cannot take the focus falls back to ValidationRequired instead of
                    // staying in ValidationFocus.
                    SetCurrentValue(ValidationStateProperty, ValidationState.ValidationRequired);
                }
            }
        }
    }
}
