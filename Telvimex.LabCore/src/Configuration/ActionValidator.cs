using System;
using System.Configuration;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Represents an action validator.
    /// </summary>
    public class ActionValidator : ConfigurationValidatorBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActionValidator"/> class.
        /// </summary>
        /// <param name="validationAction">The validation action.</param>
        public ActionValidator(Action validationAction)
        {
            Guard.ArgumentIsNotNull(validationAction, "validationAction");

            ValidationAction = validationAction;
        }

        /// <summary>
        /// Gets the validation action.
        /// </summary>
        /// <value>The validation action.</value>
        public Action ValidationAction
        {
            get;
            private set;
        }

        /// <summary>
        /// Determines whether the type can be validated.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>True if the type can be validated, otherwise false.</returns>
        /// <remarks>This method always returns true.</remarks>
        public override bool CanValidate(Type type)
        {
            // Claims every type, so this validator is consulted whatever the property's type is.
            return true;
        }

        /// <summary>
        /// Executes the <see cref="ActionValidator.ValidationAction"/> delegate.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <remarks>This method ignores the value.</remarks>
        public override void Validate(object value)
        {
            // The value is ignored; the action validates against state it captured itself, such as
            // the owning collection.
            ValidationAction();
        }
    }

    /// <summary>
    /// Represents a generic action validator.
    /// </summary>
    public class ActionValidator<T> : ConfigurationValidatorBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActionValidator{T}"/> class.
        /// </summary>
        /// <param name="validationAction">The validation action.</param>
        public ActionValidator(Action<T> validationAction)
        {
            Guard.ArgumentIsNotNull(validationAction, "validationAction");

            ValidationAction = validationAction;
        }

        /// <summary>
        /// Gets the validation action.
        /// </summary>
        /// <value>The validation action.</value>
        public Action<T> ValidationAction
        {
            get;
            private set;
        }

        /// <summary>
        /// Determines whether the type can be validated.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns><true>True</true> if the type is narrowed or the same as <typeparamref name="T"/>, otherwise false.</returns>
        public override bool CanValidate(Type type)
        {
            // Example: with T as object, any type passes; with T as string, an int property is
            // rejected.
            return typeof(T).IsAssignableFrom(type);
        }

        /// <summary>
        /// Executes the <see cref="ActionValidator{T}.ValidationAction"/> delegate using the
        /// provided value.
        /// </summary>
        /// <param name="value">The value to validate.</param>
        public override void Validate(object value)
        {
            // A null value passes through the cast for reference types, so the action must handle
            // null itself.
            ValidationAction((T) value);
        }
    }
}
