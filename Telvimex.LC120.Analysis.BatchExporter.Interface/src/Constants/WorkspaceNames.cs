namespace Telvimex.LC120.Analysis.BatchExporter.Interface.Constants
{
    /// <summary>
    /// Workspace names
    /// </summary>
    public class WorkspaceNames : Telvimex.LC120.Infrastructure.Interface.Constants.WorkspaceNames
    {
    }
}
