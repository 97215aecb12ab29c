/*
 * Empty payload type for the layout-updated event; carries no data.
 */
namespace Telvimex.LabCore.UI.Controls.Events
{
    public class LayoutUpdatedEventData
    {
    }
}
