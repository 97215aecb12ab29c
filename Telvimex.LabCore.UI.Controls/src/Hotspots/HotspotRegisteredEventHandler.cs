using System.Windows;

namespace Telvimex.LabCore.UI.Controls.Hotspots
{
    /// <summary>Tells an element was registered as target of the hotspot with the given id.</summary>
    public delegate void HotspotRegisteredEventHandler(string hotspotId, FrameworkElement targetElement);
}
