/*
 * Makes the interface's base UI extension site names class available under this namespace, adding
 * no members.
 */
using Telvimex.LC120.Analysis.Interface.Constants;

namespace Telvimex.LC120.Analysis.Constants
{
    public class UIExtensionSiteNames : Telvimex.LC120.Analysis.Interface.Constants.UIExtensionSiteNames
    {
    }
}
