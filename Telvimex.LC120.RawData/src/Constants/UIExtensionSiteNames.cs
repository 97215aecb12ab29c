/*
 * Exposes the inherited extension site name constants under this module's namespace and adds none
 * of its own.
 */
namespace Telvimex.LC120.RawData.Constants
{
    public class UIExtensionSiteNames : Telvimex.LC120.RawData.Interface.Constants.UIExtensionSiteNames
    {
    }
}
