/*
 * Extension methods that search a WPF visual tree with a predicate on FrameworkElement, either
 * downward from a node or upward through its ancestors. Downward searches read children through
 * GetChildren, which yields nothing for a null node; upward searches follow
 * VisualTreeHelper.GetParent until it returns null. Find stops at the first match, FindAll
 * collects every match, FindParent returns the nearest matching ancestor and FindParents lists all
 * of them lazily.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls
{
    public static class TelvimexVisualTreeWalker
    {
        public static FrameworkElement Find(this DependencyObject parent, Predicate<FrameworkElement> predicate)
        {
            Guard.ArgumentIsNotNull(predicate, "predicate");

            // Find tests the node and then its direct children only; grandchildren and deeper
            // descendants are never tested.
            if (parent is FrameworkElement && predicate((FrameworkElement) parent))
            {
                return ((FrameworkElement) parent);
            }
            foreach (var child in GetChildren(parent))
            {
                // An exception thrown while testing a child is caught, and that child counts as
                // not matching, so the scan goes on.
                try
                {
                    var childFrameworkElement = child as FrameworkElement;

                    if (childFrameworkElement != null && predicate(childFrameworkElement))
                    {
                        return childFrameworkElement;
                    }
                }
                catch
                {
                }
            }

            return null;
        }

        public static FrameworkElement[] FindAll(this DependencyObject parent, Predicate<FrameworkElement> predicate)
        {
            var results = new List<FrameworkElement>();

            // Results come in depth-first pre-order: a node precedes its children, and the whole
            // subtree of an earlier sibling precedes later siblings.
            FindAllHelper(parent, predicate, results);

            return results.ToArray();
        }


        public static FrameworkElement FindParent(this DependencyObject child, Predicate<FrameworkElement> predicate)
        {
            Guard.ArgumentIsNotNull(predicate, "predicate");

            // The starting node itself counts, so an element that matches returns itself rather
            // than an ancestor.
            if (child is FrameworkElement && predicate((FrameworkElement) child))
            {
                return (FrameworkElement) child;
            }

            var parent = VisualTreeHelper.GetParent(child);

            return parent != null ? parent.FindParent(predicate) : null;
        }


        public static IEnumerable<FrameworkElement> FindParents(this DependencyObject child, Predicate<FrameworkElement> predicate)
        {
            // As an iterator method, this check and the walk run only when the sequence is first
            // enumerated, not when FindParents is called.
            Guard.ArgumentIsNotNull(predicate, "predicate");

            if (child is FrameworkElement && predicate((FrameworkElement)child))
            {
                // Matches are yielded nearest first, from the node itself up to the root, each
                // level through a nested iterator.
                yield return (FrameworkElement)child;
            }

            var parent = VisualTreeHelper.GetParent(child);
            if (parent != null)
                foreach (var frameworkElement in parent.FindParents(predicate))
                {
                    yield return frameworkElement;
                }
        }

        private static void FindAllHelper(DependencyObject parent, Predicate<FrameworkElement> predicate, ICollection<FrameworkElement> results)
        {
            if (parent is FrameworkElement && predicate((FrameworkElement) parent))
            {
                results.Add((FrameworkElement) parent);
            }

            foreach (var child in GetChildren(parent))
            {
                if (child != null)
                {
                    FindAllHelper(child, predicate, results);
                }
            }
        }

        private static IEnumerable<DependencyObject> GetChildren(DependencyObject parent)
        {
            if (parent != null)
            {
                // The child count is read once, when enumeration starts.
                int childrenCount = VisualTreeHelper.GetChildrenCount(parent);

                for (int index = 0; index < childrenCount; index++)
                {
                    yield return VisualTreeHelper.GetChild(parent, index);
                }
            }
        }

        /// <summary>
        /// Gets the direct descendant children from a visual tree.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>The collection of direct children. Only direct children are fetched.</returns>
        public static IEnumerable<DependencyObject> GetDirectChildren(this DependencyObject parent)
        {
            return GetChildren(parent);
        }

        public static TControlType FindControlType<TControlType>(this DependencyObject target)
        {
            // Returns the first element of type TControlType in the sequence from
            // GetVisualDescendantsAndSelf, or the type's default when there is none.
            return target.GetVisualDescendantsAndSelf().OfType<TControlType>().FirstOrDefault();
        }
    }
}
