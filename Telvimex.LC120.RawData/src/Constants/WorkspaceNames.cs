namespace Telvimex.LC120.RawData.Constants
{
    /// <summary>
    /// Lists the workspace names of the module.
    /// </summary>
    public class WorkspaceNames : Telvimex.LC120.RawData.Interface.Constants.WorkspaceNames
    {
    }
}
