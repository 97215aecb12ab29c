using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Telvimex.LabCore.UI.ActionRequesters;
using Telvimex.LabCore.UI.Renderer.PanelConduction;
using System.Collections.Generic;
using System.Diagnostics;
using Telvimex.LabCore.UI.Controls;
using Telvimex.LabCore.UI.Renderer.Validators;

namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
    /// <summary>
    /// An abstract <see cref="ViewModelBase"/> which capable of editing and validation.
    /// </summary>
    public abstract class EditableValidatingViewModelBase : EditableViewModelBase, INotifyDataErrorInfo
    {
        private readonly DelegateValidator validator;
        private readonly object syncObj = new object();
        private EventHandler<DataErrorsChangedEventArgs> errorsChanged;

        /// <summary>
        /// Creates new instance. 
        /// </summary>
        protected EditableValidatingViewModelBase()
        {
            // The validator is given this instance plus callbacks rather than a fixed list, so
            // ValidationProperties is read through the lambda when the validator asks, not once at
            // construction.
            validator = new DelegateValidator(this, ValidateProperty, () => ValidationProperties);
            // The subscription keeps the validator and this view model tied for their shared
            // lifetime; it is never removed here.
            validator.ValidationStateChanged += ErrorInfoRevalidating;
        }

        /// <summary>
        /// Forwards the validator's revalidation notice to the OnRevalidate hook, passing only the
        /// property name.
        /// </summary>
        private void ErrorInfoRevalidating(object sender, RevalidatingEventArgs e)
        {
            OnRevalidate(e.PropertyName);
        }

        /// <summary>
        /// Template for subclasses to have custom validate actions.
        /// </summary>
        /// <param name="propertyName">The property to revalidate.</param>
        protected virtual void OnRevalidate(string propertyName)
        {
            // Nothing to do
        }

        /// <summary>
        /// When implemented by subclasses, this method is responsible for validation.
        /// </summary>
        /// <param name="propertyName">The property to validate.</param>
        /// <returns>Validation errors of this property.</returns>
        protected abstract IEnumerable ValidateProperty(string propertyName);

        /// <summary>
        /// When implemeted by subclasses, this property returns list of properties to validate.
        /// </summary>
        protected abstract IEnumerable<string> ValidationProperties { get; }

        /// <summary>
        /// Gets the <see cref="ValidationStates"/> reflecting the overall validation state of the page.
        /// </summary>
        public ValidationStates ValidationStates
        {
            get { return validator.ValidationStates; }
        }

        /// <summary>
        /// Returns a value that indicates whether this instance has errors.
        /// </summary>
        public virtual bool HasErrors
        {
            get { return validator.HasErrors; }
        }


        /// <summary>
        /// returns the validation errors for the specified property or object.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        public IEnumerable GetErrors(string propertyName)
        {
            return validator.GetErrors(propertyName);
        }

        /// <summary>
        /// Occurs when the validation errors have changed for a property or for the entire object.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            add
            {
                // We need to guard the local ErrorsChanged variable to avoid entering our validator registering state more than once
                lock (syncObj)
                {
                    // Only the first subscriber hooks this instance to the validator, so the
                    // validator holds at most one InternalErrorsChanged handler however many
                    // bindings subscribe.
                    if (errorsChanged == null)
                    {
                        validator.ErrorsChanged += InternalErrorsChanged;
                    }
                    // Adding after the check keeps the null test meaning "no subscribers yet".
                    errorsChanged += value;
                }
            }

            remove
            {
                lock (syncObj)
                {
                    // Removing first lets the null test below detect that the last subscriber has
                    // gone.
                    errorsChanged -= value;
                    if (errorsChanged == null)
                    {
                        // With no subscribers left the validator link is dropped, so the validator
                        // no longer raises events into this instance.
                        validator.ErrorsChanged -= InternalErrorsChanged;
                    }
                }
            }
        }

        private void InternalErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            // Copying to a local means a concurrent unsubscribe cannot turn the delegate null
            // between the check and the call.
            var handler = errorsChanged;
            if (handler != null)
            {
                // The sender is replaced with this view model, so bindings see the object they
                // bound to rather than the validator.
                handler(this, e);
            }
        }

        /// <summary>
        /// Clear <see cref="LabCore.UI.Renderer.Validators.ValidationState.ShowValidationErrors"/> state so that no error tip is displayed on the view.
        /// </summary>
        protected void ResetValidationAll()
        {
            validator.SuppressValidationAll();
        }

        /// <summary>
        /// Call this method to show the validation error tips on the view.
        /// </summary>
        protected void SetValidationAll()
        {
            validator.RequireValidationAll();
        }

        /// <summary>
        /// Switch focus to the first invalid element on the view and show its validation error tip.
        /// </summary>
        protected void FocusFirstInvalidField()
        {
            validator.FocusFirstInvalid();
        }

        /// <summary>
        /// Call this method to validate all fields manually.
        /// </summary>
        /// <returns><c>True</c> if valid, otherwise <c>False</c>.</returns>
        protected bool ShowValidationError()
        {
            return validator.ShowValidationError();
        }

        /// <summary>
        /// Calls this method to invalidate a proeprty and let WPF to refresh it.
        /// </summary>
        /// <param name="propertyName">The property to refresh</param>
        protected void OnErrorsChanged(string propertyName)
        {
            validator.OnErrorsChanged(propertyName);
        }
    }
}
