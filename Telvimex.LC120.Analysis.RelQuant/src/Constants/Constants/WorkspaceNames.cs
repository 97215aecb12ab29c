/*
 * Empty subclass that exposes the inherited WorkspaceNames members under this module's namespace.
 */
namespace Telvimex.LC120.Analysis.RelQuant.Constants.Constants
{
    public class WorkspaceNames : Telvimex.LC120.Infrastructure.Interface.Constants.WorkspaceNames
    {
    }
}
