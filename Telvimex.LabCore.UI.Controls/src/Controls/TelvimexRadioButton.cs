using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Telvimex Radio Button supporting WPFs ValidationState hookup.
    /// </summary>
    public class TelvimexRadioButton : RadioButton
    {

        /// <summary>
        /// One static callback serves every instance and routes the change to the instance it
        /// belongs to. The property starts as ValidationSuppressed, so this callback does not run
        /// for a fresh button.
        /// </summary>
        private static PropertyChangedCallback validationStateChanged = (d, e) => ((TelvimexRadioButton)d).ValidationStateChanged(e);

        /// <summary>
        /// Identifies the <see cref="ValidationState"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValidationStateProperty =
            DependencyProperty.Register(
                "ValidationState",
                typeof(ValidationState),
                typeof(TelvimexRadioButton),
                new PropertyMetadata(ValidationState.ValidationSuppressed, validationStateChanged));


        /// <summary>
        /// Gets or sets the state of the active validation.
        /// </summary>
        /// <value>
        /// The state of the active validation.
        /// </value>
        public ValidationState ValidationState
        {
            get
            {
                return (ValidationState)GetValue(ValidationStateProperty);
            }
            set
            {
                SetValue(ValidationStateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the validation strategy.
        /// </summary>
        /// <value>
        /// The validation strategy.
        /// </value>
        internal IValidationStrategy ValidationStrategy
        {
            get;
            set;
        }

        /// <summary>
        /// Static constructor override default style.
        /// </summary>
        static TelvimexRadioButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(TelvimexRadioButton),
                new FrameworkPropertyMetadata(typeof(TelvimexRadioButton)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexRadioButton" /> class and hook up validation.
        /// </summary>
        public TelvimexRadioButton()
        {
            // The strategy has to exist before BindToValidationError, because that call takes its
            // handler from the strategy. Reversing the two lines would throw on a null strategy.
            ValidationStrategy = new DefaultValidationStrategy(this);
            BindToValidationError();
        }

        /// <summary>
        /// Called before the GotFocus event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            ValidationStrategy.OnGotFocus();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Called before the LostFocus event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            ValidationStrategy.OnLostFocus();
            UITools.TrackFocus(this);
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Called before the MouseEnter event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            // Hovering is routed to the same strategy calls as keyboard focus, so mouse enter and
            // leave act as focus gain and loss for validation.
            ValidationStrategy.OnGotFocus();
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Called before the MouseLeave event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            ValidationStrategy.OnLostFocus();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Binds to the validation of the radio button.
        /// </summary>
        private void BindToValidationError()
        {
            Validation.AddErrorHandler(this, ValidationStrategy.OnBindingValidationError);
        }

        private void ValidationStateChanged(DependencyPropertyChangedEventArgs e)
        {
            // Only ValidationFocus triggers anything. Every other state is simply stored.
            if ((ValidationState)e.NewValue == ValidationState.ValidationFocus)
            {
                // A disabled button, or one that is hidden or collapsed, is not focused.
                // SetCurrentValue leaves any binding on ValidationState in place, and the nested
                // callback with ValidationRequired is ignored by the check above.
                if (IsEnabled && Visibility == Visibility.Visible)
                {
                    UITools.Focus(this);
                }
                else
                {
                    // if shift has not been possible, reset focus validation
                    SetCurrentValue(ValidationStateProperty, ValidationState.ValidationRequired);
                }
            }
        }
    }
}
