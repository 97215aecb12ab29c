namespace Telvimex.LC120.Analysis.Interface.Constants
{
    /// <summary>
    /// The analysis modules' UIExtensionSiteNames; derives from the infrastructure's.
    /// </summary>
    public class UIExtensionSiteNames : Telvimex.LC120.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
    }
}
