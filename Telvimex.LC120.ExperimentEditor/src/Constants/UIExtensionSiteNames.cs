/*
 * Extends the shared UI extension site names with nothing of its own.
 */
namespace Telvimex.LC120.ExperimentEditor.Constants
{
    public class UIExtensionSiteNames : Interface.Constants.UIExtensionSiteNames
    {
   }
}
