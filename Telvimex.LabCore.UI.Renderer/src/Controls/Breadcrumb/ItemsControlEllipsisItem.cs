/*
 * A breadcrumb item that the breadcrumbs control inserts after the first crumb as its ellipsis
 * entry. It uses its own type as the default style key, and each instance carries the automation
 * id Ellipsis.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Renderer.Controls.Breadcrumb
{
    public class ItemsControlEllipsisItem : BreadcrumbItemsControlItem
    {
        static ItemsControlEllipsisItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ItemsControlEllipsisItem), new FrameworkPropertyMetadata(typeof(ItemsControlEllipsisItem)));
        }

        public ItemsControlEllipsisItem()
        {
            BreadcrumbAutomationId = "Ellipsis";
        }
    }
}
