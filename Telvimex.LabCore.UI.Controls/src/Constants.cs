namespace Telvimex.LabCore.UI.Controls
{
  /// <summary>
  /// Global constants.
  /// </summary>
  public static class Constants
  {
    /// <summary>
    /// The controls asssembly name.
    /// </summary>
    public const string ControlsAssemblyName = "Telvimex.LabCore.UI.Controls.WPF";
  }
}
