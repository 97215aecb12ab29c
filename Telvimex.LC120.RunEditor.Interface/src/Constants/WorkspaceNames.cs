/*
 * Inherits the infrastructure WorkspaceNames members unchanged and declares none of its own.
 */
namespace Telvimex.LC120.RunEditor.Interface.Constants
{
    public class WorkspaceNames : Infrastructure.Interface.Constants.WorkspaceNames
    {
    }
}
