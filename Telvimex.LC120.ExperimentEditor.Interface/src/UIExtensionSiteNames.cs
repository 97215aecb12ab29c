namespace Telvimex.LC120.ExperimentEditor.Interface.Constants
{
    /// <summary>
    /// This class is that one place to look to understand what UI Extension Sites this module supports.
    /// </summary>
    public class UIExtensionSiteNames : Telvimex.LC120.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
    }
}
