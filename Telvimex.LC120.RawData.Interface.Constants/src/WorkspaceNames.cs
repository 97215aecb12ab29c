/*
 * Adds no members and makes the Infrastructure workspace names reachable under the RawData
 * namespace.
 */
namespace Telvimex.LC120.RawData.Interface.Constants {
    public class WorkspaceNames : Telvimex.LC120.Infrastructure.Interface.Constants.WorkspaceNames {
    }
}
