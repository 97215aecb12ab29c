using Telvimex.LC120.RunEditor.Interface.Constants;

namespace Telvimex.LC120.RunEditor.Constants
{
    /// <summary>
    /// Definition of workspace names.
    /// </summary>
    public class WorkspaceNames : Telvimex.LC120.RunEditor.Interface.Constants.WorkspaceNames
    {
    }
}
