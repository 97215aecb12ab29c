namespace Telvimex.LC120.ExperimentEditor.Interface.Constants
{
    /// <summary>
    /// This class is that one place to look to understand what regions this modular supports and the views it provides.
    /// </summary>
    public class WorkspaceNames : Telvimex.LC120.Infrastructure.Interface.Constants.WorkspaceNames
    {
    }
}
