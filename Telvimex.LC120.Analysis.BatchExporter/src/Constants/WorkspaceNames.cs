using Telvimex.LC120.Analysis.BatchExporter.Interface.Constants;

namespace Telvimex.LC120.Analysis.BatchExporter.Constants
{
  /// <summary>
  /// Workspace Names
  /// </summary>
  public class WorkspaceNames : Interface.Constants.WorkspaceNames
  {
  }
}
