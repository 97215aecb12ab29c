/*
 * An ItemsControl for breadcrumbs that wraps each item in a BreadcrumbItemsControlItem container.
 * It keeps one activated item in sync between the ActivatedItem property and the IsActivated flags
 * of the containers. When a container is prepared, it gets an automation id from the item or from
 * the item's content. A container that is already activated reports its item to the control;
 * otherwise it takes its activation from ActivatedItem.
 */
namespace Telvimex.LabCore.UI.Renderer.Controls.Breadcrumb
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public class BreadcrumbItemsControl : ItemsControl
    {
        /// <summary>
        /// The change callback passes old and new values to ActivatedItemChanged, which moves the
        /// IsActivated flag between containers.
        /// </summary>
        public static readonly DependencyProperty ActivatedItemProperty = DependencyProperty.Register(
            "ActivatedItem",
            typeof(object),
            typeof(BreadcrumbItemsControl),
            new PropertyMetadata(
                null,
                (o, args) => ((BreadcrumbItemsControl)o).ActivatedItemChanged(args)));

        public object ActivatedItem
        {
            get { return this.GetValue(ActivatedItemProperty); }
            set { this.SetValue(ActivatedItemProperty, value); }
        }

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command",
            typeof(ICommand),
            typeof(BreadcrumbItemsControl),
            new PropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand) this.GetValue(CommandProperty); }
            set { this.SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Items that are already BreadcrumbItemsControlItem instances are used directly; all other
        /// items get a new container from GetContainerForItemOverride.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is BreadcrumbItemsControlItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new BreadcrumbItemsControlItem();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            var container = (BreadcrumbItemsControlItem)element;

            //is item supporting breadcrumb details
            var automationInfo = GetAutomationInfo(item);
            if (automationInfo != null)
            {
                container.BreadcrumbAutomationId = automationInfo.BreadcrumbAutomationId;
            }

            // A pre-activated container takes precedence and sets ActivatedItem, whose callback
            // then deactivates the previous item's container. Otherwise the item is compared with
            // ActivatedItem by reference.
            if (container.IsActivated)
            {
                this.ActivatedItem = item;
            }
            else
            {
                container.IsActivated = item == this.ActivatedItem;
            }

            base.PrepareContainerForItemOverride(element, item);
        }

        /// <summary>
        /// Checks the item itself first, then the content of a container item, and returns null
        /// when neither provides automation info.
        /// </summary>
        private static IBreadcrumbAutomationInfo GetAutomationInfo(object item)
        {
            var automationInfo = item as IBreadcrumbAutomationInfo;
            if (automationInfo != null)
            {
                return automationInfo;
            }

            var breadcrumbItem = item as BreadcrumbItemsControlItem;
            if (breadcrumbItem != null)
            {
                return breadcrumbItem.Content as IBreadcrumbAutomationInfo;
            }

            return null;
        }

        private void ActivatedItemChanged(DependencyPropertyChangedEventArgs args)
        {
            if (args.OldValue != null)
            {
                // ContainerFromItem returns null when no container has been generated yet. In that
                // case the flag is applied later, when PrepareContainerForItemOverride compares
                // the item with ActivatedItem.
                var oldContainer = this.ItemContainerGenerator.ContainerFromItem(args.OldValue) as BreadcrumbItemsControlItem;
                if (oldContainer != null)
                {
                    oldContainer.IsActivated = false;
                }
            }

            if (args.NewValue != null)
            {
                var newContainer = this.ItemContainerGenerator.ContainerFromItem(args.NewValue) as BreadcrumbItemsControlItem;
                if (newContainer != null)
                {
                    newContainer.IsActivated = true;
                }
            }
        }
    }
}
