/*
 * Forwards the style name and holds the action type that hardware-locator links raise.
 */
namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbHardwareLocatorBaseStyleMapper : RscbNamedStyleMapperBase
    {
        public RscbHardwareLocatorBaseStyleMapper(string styleName) : base(styleName)
        {
        }

        public const string ActivateHardwareLocatorContextIdentifier = "ActivateHardwareLocator";
    }
}
