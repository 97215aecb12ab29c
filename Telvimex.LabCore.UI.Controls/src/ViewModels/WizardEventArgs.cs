namespace Telvimex.LabCore.UI.Controls.ViewModels
{
  using System;

  /// <summary>
  /// Describes an event fired by the wizard.
  /// </summary>
  public class WizardEventArgs : EventArgs
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="WizardEventArgs"/> class.
    /// </summary>
    /// <param name="result">The result.</param>
    public WizardEventArgs(WizardReturnResult result)
    {
      // Result is settable, so a handler can overwrite it and later handlers see the changed
      // value.
      this.Result = result;
    }

    /// <summary>
    /// Gets or sets the result.
    /// </summary>
    /// <value>The result.</value>
    public WizardReturnResult Result { get; set; }
  }
}
