namespace Telvimex.LabCore.UI.Controls
{
  /// <summary>
  /// defines the possible state that the view is in regarding data validation
  /// </summary>
  public enum ValidationState
  {
    /// <summary>
    /// perform validation on user action
    /// </summary>
    ValidationSuppressed,

    /// <summary>
    /// validation error; disable save button
    /// </summary>
    ValidationRequired,

    /// <summary>
    /// put the focus on the first invalid element in the hierarchy
    /// </summary>
    ValidationFocus,

    /// <summary>
    /// validation suppressed (ValidationSuppressed)
    /// </summary>
    Suppressed = ValidationSuppressed,

    /// <summary>
    /// validation required (ValidationRequired)
    /// </summary>
    Required = ValidationRequired,

    /// <summary>
    /// validation active, the invalid element gets the focus (ValidationFocus)
    /// </summary>
    Active = ValidationFocus
  }
}
