/*
 * Holds a grid's layout as an XML string. ContainsChanges returns false regardless of the original
 * passed in.
 */
namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids
{
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;

    public class GridUserSettings : ViewUserSettingsBase
    {
        public string XmlSettings { get; set; }

        public override bool ContainsChanges(ViewUserSettingsBase original)
        {
            return false;
        }
    }
}
