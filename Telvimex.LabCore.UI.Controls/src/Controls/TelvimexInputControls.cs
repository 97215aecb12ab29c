/*
 * Style-guide input controls. The text box and the check box each give their binding validation
 * errors to a validation strategy and tell it when they gain or lose focus. Setting their
 * ValidationState to ValidationFocus pulls the focus onto the control, or falls back to
 * ValidationRequired when the control cannot take it. The filter bar links its view model to a
 * table by pointing the view model's Columns at the table's column collection whenever either
 * property changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// The text box of the style guide: a watermark while it is empty, and binding validation
    /// errors shown in a callout while it has the focus.
    /// </summary>
    public class TelvimexTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register("Watermark", typeof(string), typeof(TelvimexTextBox), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to ValidationSuppressed, and every change goes through ValidationStateChanged
        /// on the instance.
        /// </summary>
        public static readonly DependencyProperty ValidationStateProperty =
            DependencyProperty.Register("ValidationState", typeof(ValidationState), typeof(TelvimexTextBox),
                                        new PropertyMetadata(ValidationState.ValidationSuppressed, (d, e) => ((TelvimexTextBox)d).ValidationStateChanged(e)));

        static TelvimexTextBox()
        {
            // Without this override the theme style for TextBox would apply instead of the one
            // keyed by this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexTextBox), new FrameworkPropertyMetadata(typeof(TelvimexTextBox)));
        }

        public TelvimexTextBox()
        {
            // The strategy must exist before the next line, because the error handler delegate is
            // bound to this instance. Assigning ValidationStrategy later changes the focus calls
            // but not the handler that receives binding errors.
            ValidationStrategy = new DefaultValidationStrategy(this);
            Validation.AddErrorHandler(this, ValidationStrategy.OnBindingValidationError);
        }

        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        public ValidationState ValidationState
        {
            get { return (ValidationState)GetValue(ValidationStateProperty); }
            set { SetValue(ValidationStateProperty, value); }
        }

        internal IValidationStrategy ValidationStrategy { get; set; }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            ValidationStrategy.OnGotFocus();
            base.OnGotKeyboardFocus(e);
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            ValidationStrategy.OnLostFocus();
            UITools.TrackFocus(this);
            base.OnLostKeyboardFocus(e);
        }

        private void ValidationStateChanged(DependencyPropertyChangedEventArgs e)
        {
            // Only ValidationFocus triggers anything; every other value is just stored.
            if ((ValidationState)e.NewValue == ValidationState.ValidationFocus)
            {
                // The check looks only at this control's own Visibility, not at its ancestors', so
                // a visible control inside a collapsed parent still takes this branch.
                if (IsEnabled && Visibility == Visibility.Visible)
                {
                    UITools.Focus(this);
                }
                else
                {
                    // SetCurrentValue keeps any binding on ValidationState in place. For example,
                    // a disabled box set to ValidationFocus becomes ValidationRequired, and the
                    // callback that re-enters with ValidationRequired does nothing.
                    SetCurrentValue(ValidationStateProperty, ValidationState.ValidationRequired);
                }
            }
        }
    }

    /// <summary>The check box of the style guide; binding validation errors are shown in a callout while it has the focus.</summary>
    public class TelvimexCheckBox : CheckBox
    {
        public static readonly DependencyProperty ValidationStateProperty =
            DependencyProperty.Register("ValidationState", typeof(ValidationState), typeof(TelvimexCheckBox),
                                        new PropertyMetadata(ValidationState.ValidationSuppressed, (d, e) => ((TelvimexCheckBox)d).ValidationStateChanged(e)));

        static TelvimexCheckBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexCheckBox), new FrameworkPropertyMetadata(typeof(TelvimexCheckBox)));
        }

        public TelvimexCheckBox()
        {
            ValidationStrategy = new DefaultValidationStrategy(this);
            // As in the text box, the handler stays bound to the strategy created on the line
            // above.
            Validation.AddErrorHandler(this, ValidationStrategy.OnBindingValidationError);
        }

        public ValidationState ValidationState
        {
            get { return (ValidationState)GetValue(ValidationStateProperty); }
            set { SetValue(ValidationStateProperty, value); }
        }

        internal IValidationStrategy ValidationStrategy { get; set; }

        /// <summary>
        /// Unlike the text box, which reacts to keyboard focus changes, this reacts to the GotFocus
        /// and LostFocus routed events.
        /// </summary>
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
                    // Same fallback as in the text box, which leaves a binding on the property
                    // intact.
                    SetCurrentValue(ValidationStateProperty, ValidationState.ValidationRequired);
                }
            }
        }
    }

    /// <summary>
    /// The filter bar of a table: the filter views, the search and the filter criteria of its
    /// <see cref="ViewModel"/>, applied to the data of <see cref="TelvimexTable"/>.
    /// </summary>
    public class TelvimexFilter : Control
    {
        /// <summary>
        /// Both properties run Connect on change, so they can be set in either order; the second
        /// assignment completes the link.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.Register("ViewModel", typeof(ViewModels.TelvimexFilterViewModel), typeof(TelvimexFilter), new PropertyMetadata(null, (d, e) => ((TelvimexFilter)d).Connect()));

        public static readonly DependencyProperty TelvimexTableProperty =
            DependencyProperty.Register("TelvimexTable", typeof(TelvimexTable), typeof(TelvimexFilter), new PropertyMetadata(null, (d, e) => ((TelvimexFilter)d).Connect()));

        static TelvimexFilter()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexFilter), new FrameworkPropertyMetadata(typeof(TelvimexFilter)));
        }

        public ViewModels.TelvimexFilterViewModel ViewModel
        {
            get { return (ViewModels.TelvimexFilterViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        /// <summary>The table whose data the filter filters; its columns are the ones the filter configures.</summary>
        public TelvimexTable TelvimexTable
        {
            get { return (TelvimexTable)GetValue(TelvimexTableProperty); }
            set { SetValue(TelvimexTableProperty, value); }
        }

        private void Connect()
        {
            var viewModel = ViewModel;
            var table = TelvimexTable;
            // When either value is null nothing happens. Clearing a property therefore leaves the
            // view model pointing at the columns it had. The reference check skips assigning the
            // same collection again.
            if (viewModel != null && table != null && !ReferenceEquals(viewModel.Columns, table.Columns))
            {
                // The view model takes the table's collection object itself. For example, with
                // table T and view model V, V.Columns and T.Columns then refer to the same
                // collection.
                viewModel.Columns = table.Columns;
            }
        }
    }
}
