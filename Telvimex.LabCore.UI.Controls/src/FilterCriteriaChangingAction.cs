namespace Telvimex.LabCore.UI.Controls
{
  /// <summary>
  /// Defines how the filter criteria are about to change.
  /// </summary>
  public enum FilterCriteriaChangingAction
  {
    /// <summary>
    /// A criterion is being added.
    /// </summary>
    Adding,

    /// <summary>
    /// A criterion is being removed.
    /// </summary>
    Removing
  }
}
