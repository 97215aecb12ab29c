/*
 * Keyboard navigation for a single TelvimexTreeViewItem. Up and Down move focus to the previous or
 * next enabled item that is visible in the tree, Left and Right collapse and expand, Space updates
 * the tree's selection and Enter raises the item's drilldown click. Keys are acted on only when
 * the item's DataContext equals the tree's FocusedItem. A search that crosses branches moves from
 * handler to handler through each item's KeyboardHandler and continues there, so each handler
 * reads only its own item, that item's parent items control and its child containers.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class TelvimexTreeViewItemKeyboardHandler
    {
        private readonly TelvimexTreeViewItem treeViewItem;

        public TelvimexTreeViewItemKeyboardHandler(TelvimexTreeViewItem treeViewItem)
        {
            Guard.ArgumentIsNotNull(treeViewItem, () => treeViewItem);

            this.treeViewItem = treeViewItem;
        }

        /// <summary>
        /// Finds the deepest, last visible descendant. An enabled item that is collapsed or has no
        /// children is the answer. An expanded item is remembered, and the walk descends into its
        /// last child container, stepping back to earlier children while they are disabled. For
        /// example, an expanded item whose three children are an enabled leaf, an enabled leaf and
        /// a disabled item tries index 2, finds it disabled, moves to index 1 and returns that
        /// leaf. A disabled starting item returns null.
        /// </summary>
        public TreeViewItem FindLastFocusableItem()
        {
            TreeViewItem item = this.treeViewItem;
            TreeViewItem lastEnabledItem = null;
            int childIndex = -1;
            while (item != null)
            {
                if (item.IsEnabled)
                {
                    if (!item.IsExpanded || !item.HasItems)
                    {
                        return item;
                    }
                    lastEnabledItem = item;
                    childIndex = item.Items.Count - 1;
                }
                else
                {
                    if (childIndex <= 0)
                    {
                        break;
                    }
                    childIndex--;
                    if (lastEnabledItem == null)
                    {
                        break;
                    }
                }
                // A container that is not realized yields null and ends the loop, returning lastEnabledItem.
                item = lastEnabledItem.ItemContainerGenerator.ContainerFromIndex(childIndex) as TreeViewItem;
            }
            return lastEnabledItem;
        }

        public void HandleOnKeyDown(KeyEventArgs e)
        {
            if (e == null) throw new ArgumentNullException("e");

            if (this.treeViewItem.DataContext.Equals(this.treeViewItem.TreeView.FocusedItem))
            {
                switch (e.Key)
                {
                    // Paging, End and Home are left unhandled, so e.Handled stays false for them.
                    case Key.Prior:
                    case Key.Next:
                    case Key.End:
                    case Key.Home:
                        break;
                    case Key.Space:
                        this.treeViewItem.TreeView.UpdateSelection(this.treeViewItem, false);
                        break;
                    case Key.Enter:
                        this.treeViewItem.RaiseDrilldownButtonClick();
                        break;
                    case Key.Left:
                        // The first Left press on an expanded item that does not have focus only
                        // focuses it; a later press collapses it.
                        if (!IsControlKeyDown() && this.CanExpandOnInput && this.treeViewItem.IsExpanded)
                        {
                            if (!this.treeViewItem.IsFocused)
                            {
                                this.treeViewItem.Focus();
                            }
                            else
                            {
                                this.treeViewItem.IsExpanded = false;
                            }
                            e.Handled = true;
                        }
                        break;
                    case Key.Up:
                        if (!IsControlKeyDown() &&
                            this.HandleUpKey())
                        {
                            e.Handled = true;
                        }
                        break;
                    // Right expands a collapsed item. On an item that is already expanded it moves
                    // focus the same way Down does, which starts with the item's first child.
                    case Key.Right:
                        if(!IsControlKeyDown() && this.CanExpandOnInput)
                        {
                            if (!this.treeViewItem.IsExpanded)
                            {
                                this.treeViewItem.IsExpanded = true;
                                e.Handled = true;
                            }
                            else if (this.HandleDownKey())
                            {
                                e.Handled = true;
                            }
                        }
                        break;
                    case Key.Down:
                        if (!IsControlKeyDown() && this.HandleDownKey())
                        {
                            e.Handled = true;
                        }
                        break;
                }
            }
        }

        private bool CanExpandOnInput
        {
            get { return this.treeViewItem.HasItems && this.treeViewItem.IsEnabled; }
        }

        private static bool IsControlKeyDown()
        {
            return ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control);
        }

        private bool HandleUpKey()
        {
            if (AllowKeyHandleEvent())
            {
                ItemsControl control = this.FindPreviousFocusableItem();
                if (control != null)
                {
                    // When the previous item is the tree view itself, the key counts as handled
                    // without moving focus; otherwise the result is whether Focus succeeded.
                    return control == this.treeViewItem.GetParentTreeView() || control.Focus();
                }
            }
            return false;
        }

        private ItemsControl FindPreviousFocusableItem()
        {
            // Earlier siblings are searched from nearest to farthest, and the last visible
            // descendant of the first enabled one that has one is returned. If none is found, the
            // parent items control, which is either a tree item or the tree view, becomes the
            // previous item.
            ItemsControl parentItemsControl = this.treeViewItem.GetParentItemsControl();
            if (parentItemsControl == null)
            {
                return null;
            }
            int siblingIndex = parentItemsControl.ItemContainerGenerator.IndexFromContainer(this.treeViewItem);
            while (siblingIndex-- > 0)
            {
                TelvimexTreeViewItem item = parentItemsControl.ItemContainerGenerator.ContainerFromIndex(siblingIndex) as TelvimexTreeViewItem;
                if (item != null && item.IsEnabled)
                {
                    TreeViewItem lastFocusableItem = item.KeyboardHandler.FindLastFocusableItem();
                    if (lastFocusableItem != null)
                    {
                        return lastFocusableItem;
                    }
                }
            }
            return parentItemsControl;
        }

        private static bool AllowKeyHandleEvent()
        {
            return true;
        }

        private bool HandleDownKey()
        {
            return (AllowKeyHandleEvent() && this.FocusDown());
        }

        private bool FocusDown()
        {
            TreeViewItem item = this.FindNextFocusableItem(true);
            return (item != null && item.Focus());
        }

        /// <summary>
        /// With recurse set, an expanded item looks first at its first child, and a disabled first
        /// child makes it skip its whole subtree. Otherwise the next enabled sibling wins. When no
        /// siblings are left, the search moves to the parent item's handler with recurse false, so
        /// it continues among the parent's later siblings without reentering the branch it just
        /// left.
        /// </summary>
        private TreeViewItem FindNextFocusableItem(bool recurse)
        {
            int siblingIndex;
            if ((recurse && this.treeViewItem.IsExpanded) && this.treeViewItem.HasItems)
            {
                var item = this.treeViewItem.ItemContainerGenerator.ContainerFromIndex(0) as TelvimexTreeViewItem;
                if (item != null)
                {
                    if (!item.IsEnabled)
                    {
                        return this.FindNextFocusableItem(false);
                    }
                    return item;
                }
            }
            ItemsControl control = this.treeViewItem.GetParentItemsControl();
            if (control != null)
            {
                siblingIndex = control.ItemContainerGenerator.IndexFromContainer(this.treeViewItem);
                int siblingCount = control.Items.Count;
                while (siblingIndex++ < siblingCount)
                {
                    var item = control.ItemContainerGenerator.ContainerFromIndex(siblingIndex) as TreeViewItem;
                    if (item != null && item.IsEnabled)
                    {
                        return item;
                    }
                }
                TelvimexTreeViewItem parentTreeViewItem = this.treeViewItem.GetParentTreeViewItem();
                if (parentTreeViewItem != null)
                {
                    return parentTreeViewItem.KeyboardHandler.FindNextFocusableItem(false);
                }
            }
            return null;
        }
    }
}
