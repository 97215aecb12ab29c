using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.SampleEditor.Interface.Constants
{
    /// <summary>
    /// Stores the UI Extension Site names.
    /// </summary>
    public class UIExtensionSiteNames : global::Telvimex.LC120.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
    }
}
