/*
 * Helpers for tree views: a depth-first search from any items control to the realized container of
 * a data item, expansion of every top-level branch through that search, and lookups of the
 * enclosing tree item, items control or tree view through TelvimexVisualTreeWalker.FindParent. The
 * search only sees containers the ItemContainerGenerator has already created, so an item in a
 * branch with no generated containers is not found and null is returned.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public static class TelvimexTreeViewExtensions
    {
        public static TreeViewItem GetContainerFromItem(this ItemsControl itemsControl, object item)
        {
            Guard.ArgumentIsNotNull(itemsControl, () => itemsControl);

            // The search is depth-first and pre-order. Each realized child container is compared
            // with item by reference, then its own subtree is searched before the next sibling. A
            // null container skips that child and everything beneath it.
            foreach (object shared in itemsControl.Items)
            {
                // The cast assumes every container is a TelvimexTreeViewItem; any other container
                // type throws InvalidCastException.
                var content = (TelvimexTreeViewItem)itemsControl.ItemContainerGenerator.ContainerFromItem(shared);
                if (content != null)
                {
                    if (shared == item)
                    {
                        return content;
                    }
                    var reference = GetContainerFromItem(content, item);
                    if (reference != null)
                    {
                        return reference;
                    }
                }
            }
            return null;
        }

        public static void ExpandAll(this TreeView treeView)
        {
            ExpandAllRecursive(treeView, treeView);
        }

        private static void ExpandAllRecursive(TreeView treeView, ItemsControl itemsControl)
        {
            foreach (object shared in itemsControl.Items)
            {
                TreeViewItem containerFromItem = GetContainerFromItem(treeView, shared);
                if (containerFromItem != null)
                {
                    // The handler is attached only while the item expands, so it sees just the
                    // bring-into-view requests raised by that expansion. Removing it with a new
                    // delegate works because delegates for the same static method compare equal.
                    containerFromItem.RequestBringIntoView += new RequestBringIntoViewEventHandler(TelvimexTreeViewItem.PreventBringIntoView);
                    containerFromItem.IsExpanded = true;
                    containerFromItem.ExpandSubtree();
                    containerFromItem.RequestBringIntoView -= new RequestBringIntoViewEventHandler(TelvimexTreeViewItem.PreventBringIntoView);
                }
            }
        }

        public static TelvimexTreeViewItem GetParentTreeViewItem(this TreeViewItem item)
        {
            if (item == null) throw new ArgumentNullException("item");
            // The predicate excludes item itself, so the search returns an ancestor and never the
            // starting item.
            return (TelvimexTreeViewItem)TelvimexVisualTreeWalker.FindParent(item, (FrameworkElement i) => i is TelvimexTreeViewItem && i != item);
        }

        public static ItemsControl GetParentItemsControl(this TreeViewItem item)
        {
            if (item == null) throw new ArgumentNullException("item");
            return (ItemsControl)TelvimexVisualTreeWalker.FindParent(item, (FrameworkElement i) => i is ItemsControl && i != item);
        }

        public static TreeView GetParentTreeView(this TreeViewItem item)
        {
            if (item == null) throw new ArgumentNullException("item");
            return (TreeView)TelvimexVisualTreeWalker.FindParent(item, (FrameworkElement i) => i is TreeView);
        }
    }
}
