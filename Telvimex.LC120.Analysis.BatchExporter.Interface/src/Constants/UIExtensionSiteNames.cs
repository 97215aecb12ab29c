namespace Telvimex.LC120.Analysis.BatchExporter.Interface.Constants
{
    /// <summary>
    /// Display extension site names.
    /// </summary>
    public class UIExtensionSiteNames : Telvimex.LC120.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
    }
}
