namespace Telvimex.LC120.Reports.Interface.Constants
{
    /// <summary>
    /// This class stores all UI extension site names, which are used to
    /// specify where in the Shell extensions provided by this module
    /// should appear
    /// </summary>
    public class UIExtensionSiteNames :Infrastructure.Interface.Constants.UIExtensionSiteNames
    {

    }

}
