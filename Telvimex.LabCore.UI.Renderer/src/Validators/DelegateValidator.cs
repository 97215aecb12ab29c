using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Telvimex.LabCore.UI.Controls;

namespace Telvimex.LabCore.UI.Renderer.Validators
{
    /// <summary>
    ///     Defines a <see cref="IViewModelValidator" /> that given to a methods/functions for
    ///     validating properties.
    /// </summary>
    public class DelegateValidator : IViewModelValidator, INotifyDataErrorInfo
    {
        private readonly ValidationStates validationStates;
        private readonly Func<string, IEnumerable> validatorFunc;
        private readonly Func<IEnumerable<string>> validatorPropertiesFunc;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DelegateValidator" /> class.
        /// </summary>
        /// <param name="validatedData">
        ///     The object which contains the validated properties.
        /// </param>
        /// <param name="validatorFunc">
        ///     The validator function. It identifies a named property and returns the errors/mistake
        ///     info by the passed property.
        /// </param>
        /// <param name="validationPropertiesFunc">
        ///     The validation properties function.
        /// </param>
        public DelegateValidator(object validatedData, Func<string, IEnumerable> validatorFunc, Func<IEnumerable<string>> validationPropertiesFunc)
        {
            Guard.ArgumentIsNotNull(validatedData, () => validatedData);
            Guard.ArgumentIsNotNull(validatorFunc, () => validatorFunc);
            Guard.ArgumentIsNotNull(validationPropertiesFunc, () => validationPropertiesFunc);

            this.validationStates = new ValidationStates();
            // Subscribing before any state is set means changes made through ValidationStates from
            // here on are routed to the handler below.
            this.ValidationStates.ValidationStateChanged += this.ValidationStatesValidationStateChanged;

            this.validatorFunc = validatorFunc;
            this.validatorPropertiesFunc = validationPropertiesFunc;
            this.ValidatedData = validatedData;
        }

        /// <summary>
        ///     Gets the validated data.
        /// </summary>
        /// <value>
        ///     The validated data.
        /// </value>
        public object ValidatedData { get; private set; }

        /// <summary>
        ///     Handles the ValidationStateChanged event of the ValidationStates object.
        /// </summary>
        /// <param name="sender">
        ///     The source of the event.
        /// </param>
        /// <param name="e">
        ///     The <see cref="ValidationStateChangedEventArgs" /> instance containing the event data.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        ///     The exception that is thrown when the value of an argument is outside the allowable range
        ///     of values as defined by the invoked method.
        /// </exception>
        private void ValidationStatesValidationStateChanged(object sender, ValidationStateChangedEventArgs e)
        {
            // Listeners of ValidationStateChanged hear about the property before its errors are
            // re-evaluated.
            this.OnValidationStateChanged(e.PropertyName);

            // Suppressed only refreshes bindings, so they re-query GetErrors and get nothing back;
            // Required and Active re-run the validator and raise ErrorsChanged. Any other state
            // throws.
            switch (e.State)
            {
                case ValidationState.Suppressed:
                    this.OnErrorsChanged(e.PropertyName);
                    break;
                case ValidationState.Required:
                case ValidationState.Active:
                    this.ValidateProperty(e.PropertyName, true);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(string.Format(CultureInfo.InvariantCulture, "{0} is not supported.", e.State));
            }
        }

        /// <summary>
        ///     Called when [validation state changed].
        /// </summary>
        /// <param name="propertyName">
        ///     Name of the property.
        /// </param>
        protected virtual void OnValidationStateChanged(string propertyName)
        {
            var handler = this.ValidationStateChanged;
            if (handler != null)
            {
                handler.Invoke(this, new RevalidatingEventArgs(propertyName));
            }
        }

        /// <summary>
        ///     Occurs when [validation state changed].
        /// </summary>
        public event EventHandler<RevalidatingEventArgs> ValidationStateChanged;

        /// <summary>
        ///     Gets the validation state of the properties.
        /// </summary>
        /// <value>
        ///     The validation states.
        /// </value>
        public ValidationStates ValidationStates
        {
            get { return this.validationStates; }
        }

        #region INotifyDataErrorInfo members

        /// <summary>
        ///     Gets a value indicating whether this instance has errors.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance has errors; otherwise, <c>false</c>.
        /// </value>
        public virtual bool HasErrors
        {
            // Runs every validation function without raising ErrorsChanged, so reading HasErrors
            // from a binding cannot set off a loop of change notifications.
            get { return this.GetValidationErrors(false).Any(); }
        }

        /// <summary>
        ///     Gets the errors associated with the given property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>The errors of the specified property</returns>
        /// <remarks>This method does not raise ErrorsChanged.</remarks>
        public IEnumerable GetErrors(string propertyName)
        {
            // A null or empty name asks for entity-level errors, which this validator never
            // reports, so the result is an empty sequence.
            if (string.IsNullOrEmpty(propertyName))
            {
                return Enumerable.Empty<object>();
            }

            // Passing false keeps GetErrors from raising ErrorsChanged, since the binding engine
            // calls it while handling that very event.
            return this.ValidateProperty(propertyName, false);
        }

        /// <summary>
        ///     Occurs when the validation errors have changed for a property or for the entire entity.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        #endregion

        #region IValidationContext implementations

        /// <summary>
        ///     Suppresses the validation all.
        /// </summary>
        public void SuppressValidationAll()
        {
            var validationProperties = this.ValidationProperties;
            if (validationProperties == null)
            {
                return;
            }

            foreach (var validationProperty in validationProperties)
            {
                this.ValidationStates[validationProperty] = ValidationState.Suppressed;
            }
        }

        /// <summary>
        ///     Requires the validation all.
        /// </summary>
        public void RequireValidationAll()
        {
            var validationProperties = this.ValidationProperties;
            if (validationProperties == null)
            {
                return;
            }

            foreach (var validationProperty in validationProperties)
            {
                this.ValidationStates[validationProperty] = ValidationState.Required;
            }
        }

        /// <summary>
        ///     Focus the first invalid.
        /// </summary>
        public void FocusFirstInvalid()
        {
            // Only the first property that has errors becomes Active; the loop stops there, so at
            // most one property changes state per call.
            foreach (var validationProperty in this.ValidationProperties)
            {
                // The cast assumes the validator function yields strings; any other error object
                // makes this throw an InvalidCastException.
                if (this.GetErrors(validationProperty).Cast<string>().Any())
                {
                    this.ValidationStates[validationProperty] = ValidationState.Active;
                    break;
                }
            }
        }

        /// <summary>
        ///     Shows the validation error.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if there is any invalid property, otherwise <c>false</c>.
        /// </returns>
        public bool ShowValidationError()
        {
            // Required has to be set first, because NeedsValidation gates ValidateProperty and a
            // suppressed property always yields no errors here.
            this.RequireValidationAll();
            this.FocusFirstInvalid();

            // The result is true only when FocusFirstInvalid marked a property Active, that is,
            // when at least one property has errors.
            return this.ValidationProperties.Any(s => this.ValidationStates[s] == ValidationState.Active);
        }

        /// <summary>
        ///     Gets the validation properties.
        /// </summary>
        /// <value>
        ///     The validation properties.
        /// </value>
        public IEnumerable<string> ValidationProperties
        {
            // A null result from the supplied function is treated as having no properties, so
            // callers can enumerate without a null check.
            get { return this.validatorPropertiesFunc() ?? Enumerable.Empty<string>(); }
        }

        #endregion

        /// <summary>
        ///     Raises the <see cref="ErrorsChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected internal void OnErrorsChanged(string propertyName)
        {
            var handler = this.ErrorsChanged;
            if (handler != null)
            {
                // The validated data, not this validator, is the sender, so handlers see the
                // object the bindings point at; this is used as a fallback.
                handler(this.ValidatedData ?? this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        private IEnumerable<object> GetValidationErrors(bool raise)
        {
            var list = new List<object>();
            foreach (var validationProperty in this.ValidationProperties)
            {
                // With raise set, ErrorsChanged fires once for every property, including
                // properties that have no errors.
                list.AddRange(this.ValidateProperty(validationProperty, raise).Cast<object>().ToList());
            }

            return list;
        }

        private IList ValidateProperty(string propertyName, bool raise)
        {
            var errors = new List<object>();
            // A property that does not need validation, for example a suppressed one, yields an
            // empty list without calling the validator function.
            if (this.validationStates.NeedsValidation(propertyName))
            {
                // gather the errors
                var validatorResult = this.validatorFunc(propertyName);
                if (validatorResult != null)
                {
                    foreach (var error in validatorResult)
                    {
                        // Null entries are dropped, so a returned list is never null and holds no
                        // nulls.
                        if (error != null)
                        {
                            errors.Add(error);
                        }
                    }
                }
            }

            // raise event
            if (raise)
            {
                OnErrorsChanged(propertyName);
            }

            return errors;
        }
    }
}
