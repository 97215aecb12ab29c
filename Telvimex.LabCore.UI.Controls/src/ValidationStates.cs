/*
 * Keeps a validation state per property name and reports each change. Names never set read as
 * ValidationSuppressed. Each write raises PropertyChanged for "Item[]", so indexer bindings
 * refresh, then ValidationStateChanged.
 */
using System;
using System.Collections.Generic;
using Telvimex.LabCore;
using Telvimex.LabCore.ComponentModel;

namespace Telvimex.LabCore.UI.Controls {
  public class ValidationStates : ObservableObject {
    public ValidationState this[string propertyName] {
      get {
        Guard.ArgumentIsNotNullOrEmpty(propertyName, () => propertyName);
        ValidationState state;
        if (validationStates.TryGetValue(propertyName, out state))
          return state;
        return ValidationState.ValidationSuppressed;
      }
      set {
        Guard.ArgumentIsNotNullOrEmpty(propertyName, () => propertyName);
        validationStates[propertyName] = value;
        OnPropertyChanged("Item[]");
        OnValidationStateChanged(propertyName, value);
      }
    }


    public bool NeedsValidation(string propertyName) {
      Guard.ArgumentIsNotNullOrEmpty(propertyName, () => propertyName);
      ValidationState state = this[propertyName];
      // Only Required and Focus count, so a property never set does not need validation.
      return state == ValidationState.ValidationRequired || state == ValidationState.ValidationFocus;
    }

    public event EventHandler<ValidationStateChangedEventArgs> ValidationStateChanged;

    private void OnValidationStateChanged(string propertyName, ValidationState newState) {
      // Copying to a local means the null check and the call use the same delegate even if
      // subscribers change between them.
      EventHandler<ValidationStateChangedEventArgs> handler = ValidationStateChanged;
      if (handler != null)
        handler(this, new ValidationStateChangedEventArgs(propertyName, newState));
    }
    private readonly Dictionary<string, ValidationState> validationStates = new Dictionary<string, ValidationState>();
  }
}
