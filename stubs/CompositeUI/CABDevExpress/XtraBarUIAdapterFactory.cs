// Stand-in for CABDevExpress.UIElements.XtraBarUIAdapterFactory (CAB extension for DevExpress
// controls), written for this project: UI element adapters for bars and sub menus.
using System;
using DevExpress.XtraBars;
using Microsoft.Practices.CompositeUI.UIElements;

namespace CABDevExpress.UIElements
{
    /// <summary>Serves bars (tool bars, menus) and container items (sub menus) as UI sites.</summary>
    public class XtraBarUIAdapterFactory : IUIElementAdapterFactory
    {
        public bool Supports(object uiElement)
        {
            return uiElement is Bar || uiElement is BarCustomContainerItem;
        }

        public IUIElementAdapter GetAdapter(object uiElement)
        {
            Bar bar = uiElement as Bar;
            if (bar != null)
            {
                return new BarItemLinksUIAdapter(bar.ItemLinks, bar.Manager);
            }
            BarCustomContainerItem container = uiElement as BarCustomContainerItem;
            if (container != null)
            {
                return new BarItemLinksUIAdapter(container.ItemLinks, container.Manager);
            }
            throw new ArgumentException("The element is neither a bar nor a container item.", "uiElement");
        }

        /// <summary>Adds bar items as links of the site (and to its bar manager).</summary>
        private sealed class BarItemLinksUIAdapter : IUIElementAdapter
        {
            private readonly BarItemLinkCollection links;
            private readonly BarManager manager;

            public BarItemLinksUIAdapter(BarItemLinkCollection links, BarManager manager)
            {
                this.links = links;
                this.manager = manager;
            }

            public object Add(object uiElement)
            {
                BarItem item = uiElement as BarItem;
                if (item == null)
                {
                    throw new ArgumentException("Only bar items can be added to a bar.", "uiElement");
                }
                if (manager != null)
                {
                    manager.Items.Add(item);
                }
                links.Add(item);
                return item;
            }

            public void Remove(object uiElement)
            {
                BarItem item = uiElement as BarItem;
                if (item != null)
                {
                    links.Remove(item);
                }
            }
        }
    }
}
