/*
 * Helper for property-changed callbacks. The object must implement ILogicalTreeManager, or the
 * cast throws. The old value leaves the logical tree before the new one is added, and null values
 * are skipped.
 */
using System.Windows;

namespace Telvimex.LabCore.UI.Controls.Controls.Internal
{
    internal static class LogicalTreeChildHelper
    {
        internal static void UpdateLogicalTree(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var logicalTreeManager = (ILogicalTreeManager)dependencyObject;

            if (args.OldValue != null)
            {
                logicalTreeManager.RemoveFromLogicalTree(args.OldValue);
            }

            if (args.NewValue != null)
            {
                logicalTreeManager.AddToLogicalTree(args.NewValue);
            }
        }
    }
}
