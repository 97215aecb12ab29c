using System.Windows;
using System.Windows.Interactivity;
using Telvimex.LabCore.UI.Controls.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls.Internal
{
    /// <summary>
    /// Sets the <see cref="ValidationState"/> to suppressed when the associated
    /// <see cref="TelvimexRadioButton"/> gets checked.
    /// </summary>
    public class SuppressValidationOnCheckBehavior : Behavior<TelvimexRadioButton>
    {
        /// <summary>
        /// Attaches to the checked event
        /// </summary>
        protected override void OnAttached()
        {
            // The handler is attached here and never detached in this class.
            base.OnAttached();
            AssociatedObject.Checked += AssociatedObjectChecked;
        }

        /// <summary>
        /// Identifies the <see cref="ValidationState"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValidationStateProperty =
            DependencyProperty.Register(
                "ValidationState", 
                typeof(ValidationState), 
                typeof(SuppressValidationOnCheckBehavior), 
                new PropertyMetadata(ValidationState.ValidationSuppressed));

        /// <summary>
        /// Gets or sets the validation state.
        /// </summary>
        /// <value>
        /// Value of the validation state.
        /// </value>
        public ValidationState ValidationState
        {
            get { return (ValidationState)GetValue(ValidationStateProperty); }
            set { SetValue(ValidationStateProperty, value); }
        }

        /// <summary>
        /// Event handler that get fired by the radio button checked event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguement.</param>
        internal void AssociatedObjectChecked(object sender, RoutedEventArgs e)
        {
            // The property default is already ValidationSuppressed, so this only matters after
            // something has set a different state.
            ValidationState = ValidationState.ValidationSuppressed;
        }
    }
}
