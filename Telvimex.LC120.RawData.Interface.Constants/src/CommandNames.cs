/*
 * Adds no members and makes the Infrastructure command names reachable under the RawData
 * namespace.
 */
namespace Telvimex.LC120.RawData.Interface.Constants {
    public class CommandNames : Telvimex.LC120.Infrastructure.Interface.Constants.CommandNames {
    }
}
