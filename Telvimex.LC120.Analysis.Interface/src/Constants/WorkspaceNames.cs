namespace Telvimex.LC120.Analysis.Interface.Constants
{
    /// <summary>
    /// The analysis modules' WorkspaceNames; derives from the infrastructure's.
    /// </summary>
    public class WorkspaceNames : Telvimex.LC120.Infrastructure.Interface.Constants.WorkspaceNames
    {
    }
}
