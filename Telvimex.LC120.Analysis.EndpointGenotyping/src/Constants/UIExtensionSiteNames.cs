/*
 * Module-local UI extension site name constants, inherited unchanged from the shared
 * infrastructure class.
 */
namespace Telvimex.LC120.Analysis.EndpointGenotyping.Constants
{
    public class UIExtensionSiteNames : Telvimex.LC120.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
    }
}
