/*
 * UI extension site name constants, taken unchanged from the infrastructure base class.
 */
namespace Telvimex.LC120.Analysis.QualDetection.Constants
{
    public class UIExtensionSiteNames : Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
        #region Methods
        #endregion Methods       
    }
}
