/*
 * Adds no members and makes the Infrastructure extension site names reachable under RawData.
 */
namespace Telvimex.LC120.RawData.Interface.Constants {
    public class UIExtensionSiteNames : Telvimex.LC120.Infrastructure.Interface.Constants.UIExtensionSiteNames {
    }
}
