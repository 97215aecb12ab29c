using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

using Telvimex.LabCore.UI.Navigation;

namespace Telvimex.LabCore.UI.Renderer.NavigationMenu
{
    /// <summary>
    ///     The navigation menu root item.
    /// </summary>
    public class NavigationMenuRootItem : NavigationMenuItem
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="NavigationMenuRootItem" /> class.
        /// </summary>
        /// <param name="navigationRequest">
        ///     The navigation request.
        /// </param>
        public NavigationMenuRootItem(RequestData navigationRequest)
            : base(navigationRequest)
        {
            var menuItems = new MenuItemCollection();
            menuItems.CollectionChanged += this.MenuItemsCollectionChanged;

            this.SecondaryItems = menuItems;
        }

        /// <summary>
        ///     Menu items collection changed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void MenuItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset carries no OldItems, so a Reset would leave removed children still pointing at
            // this root; Clear() removes items one by one, and a Reset is refused.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                throw new InvalidOperationException("Reset operation not supported.");
            }

            if (e.NewItems != null)
            {
                foreach (var newItem in e.NewItems.Cast<NavigationMenuItem>())
                {
                    // An item may belong to one root only; adding it to a second root, or twice to
                    // this one, throws instead of overwriting the first owner.
                    if (newItem.Parent != null)
                    {
                        throw new ArgumentException(
                            "A navigation menu item cannot be assigned to multiple root menu items.");
                    }

                    newItem.Parent = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (var oldItem in e.OldItems.Cast<NavigationMenuItem>())
                {
                    // Only clears the link when this root still owns the item, so a stale removal
                    // cannot detach an item from another owner.
                    if (ReferenceEquals(oldItem.Parent, this))
                    {
                        oldItem.Parent = null;
                    }
                }
            }
        }

        /// <summary>
        ///     Gets the secondary items.
        /// </summary>
        public Collection<NavigationMenuItem> SecondaryItems { get; private set; }

        /// <summary>
        ///     Menu items collection whose Clear() raises one Remove notification per item.
        /// </summary>
        private sealed class MenuItemCollection : ObservableCollection<NavigationMenuItem>
        {
            protected override void ClearItems()
            {
                while (this.Count > 0)
                {
                    this.RemoveAt(this.Count - 1);
                }
            }
        }
    }
}
