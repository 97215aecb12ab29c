/*
 * Holds the elements registered under one hotspot ID in insertion order, starting with one, so the
 * manager can add, remove, test for emptiness and read the newest.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Telvimex.LabCore.UI.Controls.Hotspots
{
    public class TargetElements
    {
        private Collection<FrameworkElement> items = new Collection<FrameworkElement>();

        public TargetElements(FrameworkElement item)
        {
            this.items.Add(item);
        }
        
        public void Add(FrameworkElement item)
        {
            items.Add(item);
        }


        public bool Remove(FrameworkElement item)
        {
            return items.Remove(item);
        }

        public FrameworkElement GetLast()
        {
            // Enumerable.Last throws on an empty collection; the manager deletes entries once they
            // empty, so its calls here find an item.
            return items.Last();
        }

        public bool IsEmpty()
        {
            return items.Count == 0;
        }
    }
}
