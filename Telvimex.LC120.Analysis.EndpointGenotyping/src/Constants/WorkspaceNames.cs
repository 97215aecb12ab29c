/*
 * Module-local workspace name constants, inherited unchanged from the shared infrastructure
 * WorkspaceNames class.
 */
namespace Telvimex.LC120.Analysis.EndpointGenotyping.Constants
{
    public class WorkspaceNames : Telvimex.LC120.Infrastructure.Interface.Constants.WorkspaceNames
    {
    }
}
