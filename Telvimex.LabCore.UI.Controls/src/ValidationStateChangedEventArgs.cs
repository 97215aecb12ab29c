/*
 * Carries a property name and its new validation state; the constructor rejects a null or empty
 * name.
 */
using System;
using Telvimex.LabCore;

namespace Telvimex.LabCore.UI.Controls {
  public class ValidationStateChangedEventArgs:EventArgs {
    public ValidationStateChangedEventArgs(string propertyName, ValidationState state) {
      Guard.ArgumentIsNotNullOrEmpty(propertyName, () => propertyName);
      PropertyName = propertyName;
      State = state;
    }

    public ValidationState State { get; private set; }
    public string PropertyName { get; private set; }
  }
}
