namespace Telvimex.LabCore.UI.Controls
{
  /// <summary>
  /// Defines how the filter criteria have changed.
  /// </summary>
  public enum FilterCriteriaChangedAction
  {
    /// <summary>
    /// A criterion was added.
    /// </summary>
    Added,

    /// <summary>
    /// A criterion was removed.
    /// </summary>
    Removed,

    /// <summary>
    /// A criterion was updated.
    /// </summary>
    Updated
  }
}
