/*
 * Makes the infrastructure workspace name constants available under this module's namespace,
 * adding none of its own.
 */
using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.SampleEditor.Interface.Constants
{
    public class WorkspaceNames : global::Telvimex.LC120.Infrastructure.Interface.Constants.WorkspaceNames
    {
    }
}
