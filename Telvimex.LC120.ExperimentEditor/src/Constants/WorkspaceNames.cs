/*
 * Extends the shared workspace names with nothing of its own.
 */
namespace Telvimex.LC120.ExperimentEditor.Constants
{
    public class WorkspaceNames : Interface.Constants.WorkspaceNames
    {
   }
}
