namespace Telvimex.LC120.InstrumentManagerModule.Interface.Constants
{
  /// <summary>
  /// Regional workspace names of regions exposed by the Instrument Manager module
  /// </summary>
  public class WorkspaceNames : Telvimex.LC120.Infrastructure.Interface.Constants.WorkspaceNames
  {
    /// <summary>
    /// The window the Instrument Manager is shown in.
    /// </summary>
    public const string InstrumentManagerWorkspace = "InstrumentManagerWorkspace";
  }
}
