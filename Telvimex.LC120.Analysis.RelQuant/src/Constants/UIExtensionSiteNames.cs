/*
 * Empty subclass that exposes the inherited UIExtensionSiteNames members under this module's
 * namespace.
 */
namespace Telvimex.LC120.Analysis.RelQuant.Constants
{
    public class UIExtensionSiteNames : Telvimex.LC120.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
    }
}
