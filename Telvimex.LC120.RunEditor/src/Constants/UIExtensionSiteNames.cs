using Telvimex.LC120.RunEditor.Interface.Constants;

namespace Telvimex.LC120.RunEditor.Constants
{
    /// <summary>
    /// Definition of ui extension sites.
    /// </summary>
    public class UIExtensionSiteNames : Telvimex.LC120.RunEditor.Interface.Constants.UIExtensionSiteNames
    {
    }
}
