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
    ValidationFocus
  }
}
