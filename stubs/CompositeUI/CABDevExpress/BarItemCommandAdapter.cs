// Stand-in for CABDevExpress.Commands.BarItemCommandAdapter (CAB extension for DevExpress
// controls), written for this project: bar items as command invokers.
using DevExpress.XtraBars;
using Microsoft.Practices.CompositeUI.Commands;

namespace CABDevExpress.Commands
{
    /// <summary>
    /// Runs the command on the bar item's event (ItemClick); an enabled command enables the item,
    /// a disabled one disables it, an unavailable one hides it.
    /// </summary>
    public class BarItemCommandAdapter : EventCommandAdapter<BarItem>
    {
        protected override void OnCommandChanged(Command command)
        {
            foreach (BarItem item in InvokerObjects)
            {
                item.Enabled = command.Status == CommandStatus.Enabled;
                item.Visibility = command.Status == CommandStatus.Unavailable ? BarItemVisibility.Never : BarItemVisibility.Always;
            }
        }
    }
}
