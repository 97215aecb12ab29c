/*
 * Inherits the infrastructure UIExtensionSiteNames members unchanged and declares none of its own.
 */
namespace Telvimex.LC120.RunEditor.Interface.Constants
{
    public class UIExtensionSiteNames : Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
    }
}
