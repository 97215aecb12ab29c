/*
 * Read-only accessors that hand the button's other code the current values of the display-info
 * dependency properties. None has a setter, so the values change only through SetValue or bindings
 * on those properties. The bool and string getters cast the stored value directly.
 */
namespace Telvimex.LabCore.UI.Controls.Controls
{
    public partial class TelvimexDrilldownButton
    {
        // The values bound from the navigation display info of the target (see RequestChanged).

        internal bool DisplayInfoIsVisible
        {
            get { return (bool)GetValue(DisplayInfoIsVisibleProperty); }
        }

        internal bool DisplayInfoIsEnabled
        {
            get { return (bool)GetValue(DisplayInfoIsEnabledProperty); }
        }

        internal bool DisplayInfoIsRestricted
        {
            get { return (bool)GetValue(DisplayInfoIsRestrictedProperty); }
        }

        internal string DisplayInfoRestrictedMessage
        {
            get { return (string)GetValue(DisplayInfoRestrictedMessageProperty); }
        }

        internal string DisplayInfoTitle
        {
            get { return (string)GetValue(DisplayInfoTitleProperty); }
        }

        internal bool DisplayInfoIsSelected
        {
            get { return (bool)GetValue(DisplayInfoIsSelectedProperty); }
        }

        internal object DisplayInfoIcon
        {
            // The icon is returned uncast, so any content object stored in the property passes
            // through unchanged.
            get { return GetValue(DisplayInfoIconProperty); }
        }
    }
}
