/*
 * Lays out breadcrumb children in one row and fits them into the available width by shrinking and
 * collapsing them. Measuring first measures each child at unlimited width and copies the results
 * into a list of working Item records. It then runs a fixed sequence over that list: cap ordinary
 * items at their maximum width, collapse middle items behind the ellipsis item, shrink the rest
 * toward their minimum, and give the static item the leftover space. Only items marked modified
 * are measured again, at their working width, or at zero if collapsed. Arranging then places the
 * children left to right and hides and unfocuses any child whose width came out as zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telvimex.LabCore;
using Telvimex.LabCore.UI.Controls.Controls;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.Renderer.PanelManagement;

namespace Telvimex.LabCore.UI.Renderer.Controls.Breadcrumb
{
    /// <summary>
    /// Children are sorted by the attached IsStaticItem and IsEllipsisItem flags; a child with
    /// neither flag is an ordinary crumb and gets a width range of 60 to 200.
    /// </summary>
    public class BreadcrumbPanel : Panel
    {
        /// <summary>
        /// Ordinary items are capped at this width in the first shrinking pass; static and ellipsis
        /// items keep an unlimited maximum.
        /// </summary>
        private const double BreadcrumbMaxWidth = 200.0;
        /// <summary>
        /// This is the lowest width the second pass shrinks an item to; the Item constructor gives
        /// it to every item, static and ellipsis ones included.
        /// </summary>
        public const double BreadcrumbMinWidth = 60.0;

        /// <summary>
        /// Marks the child shown in place of collapsed items; it starts collapsed and becomes
        /// visible only when Collapse hides at least one item.
        /// </summary>
        public static readonly DependencyProperty IsEllipsisItemProperty =
            DependencyProperty.RegisterAttached("IsEllipsisItem", typeof(bool), typeof(BreadcrumbPanel),
                new PropertyMetadata(false));

        /// <summary>
        /// Static children are never collapsed and are left out of the proportional shrinking; the
        /// first one takes whatever width is left at the end.
        /// </summary>
        public static readonly DependencyProperty IsStaticItemProperty =
            DependencyProperty.RegisterAttached("IsStaticItem", typeof(bool), typeof(BreadcrumbPanel),
                new PropertyMetadata(false));

        /// <summary>
        /// Written by ArrangeOverride and not read in this class; it is true when the child was
        /// given a non-zero width.
        /// </summary>
        public static readonly DependencyProperty IsAvailableProperty =
            DependencyProperty.RegisterAttached("IsAvailable", typeof(bool), typeof(BreadcrumbPanel),
                new PropertyMetadata(false));

        /// <summary>
        /// Working copy of one child's layout state, kept in the same order as Children so that
        /// ReMeasureChildren can pair them by position.
        /// </summary>
        private class Item
        {
            public Item()
            {
                MinShrinkSize = BreadcrumbMinWidth;
                MaxWidth = double.PositiveInfinity;
            }

            public bool IsEllipsisItem { get; set; }
            public bool IsStaticItem { get; set; }
            /// <summary>
            /// Width being worked out during measure; it starts at the child's unconstrained
            /// desired width.
            /// </summary>
            public double Width { get; set; }
            public double MinShrinkSize { get; set; }
            public double MaxWidth { get; set; }
            public bool IsCollapsed { get; set; }
            /// <summary>
            /// Only children whose item is modified are measured a second time; the others keep
            /// their unconstrained measurement.
            /// </summary>
            public bool IsModified { get; set; }
            public double OriginalDesiredWidth { get; set; }
            public double OriginalDesiredHeight { get; set; }
        }

        public static void SetIsEllipsisItem(DependencyObject element, bool value)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(IsEllipsisItemProperty, value);
        }

        public static bool GetIsEllipsisItem(DependencyObject element)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            return (bool)element.GetValue(IsEllipsisItemProperty);
        }

        public static void SetIsStaticItem(DependencyObject element, bool value)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(IsStaticItemProperty, value);
        }

        public static bool GetIsStaticItem(DependencyObject element)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            return (bool)(element.GetValue(IsStaticItemProperty));
        }

        public static void SetIsAvailable(DependencyObject element, bool value)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(IsAvailableProperty, value);
        }

        public static bool GetIsAvailable(DependencyObject element)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            return (bool)element.GetValue(IsAvailableProperty);
        }

        public BreadcrumbPanel()
        {
            // Local tab navigation makes the TabIndex values set in MeasureOverride order focus
            // within this panel; SetCurrentValue leaves any style or binding on the property in
            // place.
            SetCurrentValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.Local);
        }

        protected override System.Windows.Size MeasureOverride(System.Windows.Size availableSize)
        {
            // An empty panel, or one holding a null child, reports no size and skips all
            // shrinking.
            if (!ValidChildren)
            {
                return new System.Windows.Size(0, 0);
            }

            for (var i = 0; i < Children.Count; i++)
            {
                var element = Children[i] as FrameworkElement;

                if (element != null)
                {
                    element.ApplyTemplate();
                    // Each breadcrumb button takes its first and last flags from the node it
                    // presents, and takes the child's position as its TabIndex, so all buttons
                    // inside one child share one index.
                    UITools.GetVisualDescendants<BreadcrumbButton>(element).ToList().ForEach(x =>
                    {
                        var presenter = x.Content as ContentPresenter;

                        if (presenter != null)
                        {
                            var node = presenter.Content as IBreadcrumbNode;

                            if (node != null)
                            {
                                x.IsFirst = node.IsFirst;
                                x.IsLast = node.IsLast;
                                x.TabIndex = i;
                            }
                        }
                    });

                    // Unlimited width yields each child's natural width, which becomes
                    // OriginalDesiredWidth and the starting point for shrinking.
                    element.Measure(new System.Windows.Size(Double.PositiveInfinity, availableSize.Height));
                }
            }

            var items = CreateTemporaryWorkingItems();

            // Pass one caps ordinary items at 200 and returns true when the widths that cannot be
            // reduced further still exceed the space. For example, widths 250 and 100 in 280
            // become 200 and 100, which total 300, so collapsing follows.
            if (ShrinkNonStaticItems(items, availableSize, i => i.MaxWidth))
            {
                // Collapse returns true if the row is still too wide after hiding the middle
                // items; items then shrink toward 60, and if that still overflows, the static item
                // takes the remainder.
                if (Collapse(items, availableSize))
                {
                    if (ShrinkNonStaticItems(items, availableSize, i => i.MinShrinkSize))
                    {
                        // The result is not used; ShrinkStaticItem leaves the static item at its
                        // measured width when no space is left for it.
                        if (ShrinkStaticItem(items, availableSize))
                        {
                        }
                    }
                }
                else
                {
                    // Collapsing freed some space. The capped widths were computed while every
                    // item was visible, so they are reset and computed again for only the items
                    // still visible.
                    RestoreOriginalWidth(items);
                    ShrinkNonStaticItems(items, availableSize, i => i.MaxWidth);
                }
            }

            ReMeasureChildren(availableSize, items);

            // The desired width is the sum of the child widths, which can exceed availableSize
            // when even the minimum widths do not fit.
            var desiredSize = new System.Windows.Size(Children.Cast<UIElement>().Sum(c => c.DesiredSize.Width),
                Children.Cast<UIElement>().Max(c => c.DesiredSize.Height));

            return desiredSize;
        }

        private List<Item> CreateTemporaryWorkingItems()
        {
            var items = Children.Cast<UIElement>()
                .Select(c => new Item
                {
                    IsStaticItem = GetIsStaticItem(c),
                    IsEllipsisItem = GetIsEllipsisItem(c),
                    Width = c.DesiredSize.Width,
                    OriginalDesiredWidth = c.DesiredSize.Width,
                    OriginalDesiredHeight = c.DesiredSize.Height
                }).ToList();

            foreach (var item in items)
            {
                // Only ordinary items get the 60 to 200 range; static and ellipsis items keep the
                // constructor's unlimited maximum.
                if (!item.IsStaticItem && !item.IsEllipsisItem)
                {
                    item.MinShrinkSize = BreadcrumbMinWidth;
                    item.MaxWidth = BreadcrumbMaxWidth;
                }

                // The ellipsis starts hidden and modified, so unless Collapse reveals it, it is
                // measured at zero width.
                if (item.IsEllipsisItem)
                {
                    item.IsCollapsed = true;
                    item.IsModified = true;
                }
            }

            return items;
        }

        private static void RestoreOriginalWidth(IEnumerable<Item> items)
        {
            // Collapsed items are reset as well, but VisibleBreadcrumb keeps them out of later
            // shrinking and they stay collapsed.
            foreach (var item in items)
            {
                if (!item.IsStaticItem && !item.IsEllipsisItem)
                {
                    item.Width = item.OriginalDesiredWidth;
                }
            }
        }

        private void ReMeasureChildren(System.Windows.Size availableSize, List<Item> items)
        {
            // Relies on items having been built from Children in the same order and count.
            for (var i = 0; i < Children.Count; i++)
            {
                if (items[i].IsModified)
                {
                    // A zero-width constraint makes a collapsed child report zero desired width,
                    // which ArrangeOverride treats as unavailable.
                    Children[i].Measure(new System.Windows.Size(items[i].IsCollapsed ? 0 : items[i].Width, availableSize.Height));
                }
            }
        }

        protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize)
        {
            if (!ValidChildren)
            {
                return new System.Windows.Size(finalSize.Width, finalSize.Height);
            }

            // The row takes up the sum of the desired widths; any difference from finalSize goes
            // to the last child.
            var totDesiredWidth = Children.Cast<UIElement>().Sum(c => c.DesiredSize.Width);
            double offset = 0;

            foreach (UIElement element in Children)
            {
                if (element == Children.Cast<UIElement>().Last())
                {
                    // Example: with final width 500, a desired total of 420 and a last child
                    // wanting 80, the last child gets 160. When the final width is smaller, the
                    // last child shrinks, but not below 0.
                    element.Arrange(new Rect(offset, 0, Math.Max(0, element.DesiredSize.Width + finalSize.Width - totDesiredWidth), finalSize.Height));
                }
                else
                {
                    element.Arrange(new Rect(offset, 0, element.DesiredSize.Width, finalSize.Height));
                }

                if (element is Control)
                {
                    // A child measured to zero width is hidden through its opacity and flagged as
                    // unavailable.
                    var isAvailable = element.DesiredSize.Width > 0;
                    var control = (Control)element;
                    control.Opacity = isAvailable ? 1 : 0;
                    SetIsAvailable(control, isAvailable);

                    if (!isAvailable)
                    {
                        // If keyboard focus is inside the hidden control, focus moves on to the
                        // next control.
                        var focusedElement = new FocusManagerForwarder().GetFocusedElement() as Control;

                        if (focusedElement.GetFirstParentOfType<Control>(p => p == control) != null)
                        {
                            control.FocusNextControl();
                        }
                    }
                }

                // Offsets advance by desired width, so the extra width given to the last child
                // does not shift any other child.
                offset += element.DesiredSize.Width;
            }

            return new System.Windows.Size(finalSize.Width, finalSize.Height);
        }

        /// <summary>
        /// False for an empty panel or when any child is null; both layout overrides then skip
        /// their work.
        /// </summary>
        private bool ValidChildren
        {
            get
            {
                if (Children.Count > 0)
                {
                    return Children.Cast<object>().All(item => item != null);
                }

                return false;
            }
        }

        /// <summary>
        /// Hides items from left to right, sparing the first and last ordinary items, the ellipsis
        /// and the static items, until the non-ellipsis total fits. The first item hidden also adds
        /// the ellipsis width. Example: spared widths totalling 250, two hideable items of 100
        /// each, an ellipsis of 30 and 300 available give a total of 450. Hiding one item gives
        /// 380, and hiding the second gives 280, where the loop stops.
        /// </summary>
        private static bool Collapse(List<Item> items, System.Windows.Size available)
        {
            var secondItemVisible = false;

            var normalLeft = items.FirstOrDefault(s => !s.IsEllipsisItem && !s.IsStaticItem);
            var normalRight = items.LastOrDefault(s => !s.IsEllipsisItem && !s.IsStaticItem);
            var ellipsisItem = items.FirstOrDefault(s => s.IsEllipsisItem);
            var staticItems = items.Where(s => s.IsStaticItem);

            // The ellipsis width is left out at first because the ellipsis starts hidden.
            var totWidth = items.Where(s => !s.IsEllipsisItem).Sum(s => s.Width);

            // FirstOrDefault can put null in this list; a null entry matches no item, so it spares
            // nothing.
            var fixedItems = new[] { normalLeft, normalRight, ellipsisItem }.Union(staticItems).ToList();

            foreach (var item in items)
            {
                if (totWidth <= available.Width)
                {
                    break;
                }

                if (!fixedItems.Contains(item))
                {
                    totWidth -= item.Width;
                    item.IsModified = true;
                    item.IsCollapsed = true;

                    if (ellipsisItem != null && !secondItemVisible)
                    {
                        totWidth += ellipsisItem.Width;
                        ellipsisItem.IsModified = true;
                        ellipsisItem.IsCollapsed = false;
                        secondItemVisible = true;
                    }
                }
            };

            // True means every hideable item has been passed and the row is still too wide.
            return totWidth > available.Width;
        }

        /// <summary>
        /// Searches for the widest common threshold at which the row fits. The candidate thresholds
        /// are the distinct visible widths and minimums, largest first. At each candidate, items at
        /// or below it keep their width, items above it whose minimum exceeds it count at that
        /// minimum, and the rest count at the threshold. Example with minimum 60: two items of 200
        /// in 300 fit at threshold 60, so each gets (300-0)/2 = 150.
        /// </summary>
        private static bool ShrinkNonStaticItems(List<Item> items, System.Windows.Size availableSize, Func<Item, double> minShrinkSize)
        {
            var minWidths = items.Where(VisibleBreadcrumb).Select(minShrinkSize);
            var uniqueWidthThresholds = items.Where(VisibleBreadcrumb).Select(item => item.Width).Union(minWidths).Distinct().OrderByDescending(w => w).ToList();

            // Static items are not shrunk here; their width is only reserved.
            var totalStaticItemsWidth = items.Where(item => item.IsStaticItem).Sum(item => item.Width);

            if (!uniqueWidthThresholds.Any())
            {
                // maybe there were items, but they're all collapsed; just return
                return true;
            }

            var currentThresholdIndex = 0;
            var currentThreshold = uniqueWidthThresholds[currentThresholdIndex];

            int numberOfPartiallyResizedItems;
            double itemsNotRequiringResizingWidth;
            double completelyResizedItemWidth;
            double totalNonStaticItemWidth;

            // Stops at the first threshold that fits, or at the smallest one if none fits; the
            // sums from that last round are used below.
            while (true)
            {
                numberOfPartiallyResizedItems = GetPartiallyResizedItemCount(items, minShrinkSize, currentThreshold);
                itemsNotRequiringResizingWidth = GetItemsNotRequiringResizingWidth(items, currentThreshold);
                completelyResizedItemWidth = GetCompletelyResizedItemWidth(items, minShrinkSize, currentThreshold);

                var resizableWidth = currentThreshold * numberOfPartiallyResizedItems;
                totalNonStaticItemWidth = completelyResizedItemWidth + itemsNotRequiringResizingWidth;
                var totalComponentWidth = resizableWidth + totalNonStaticItemWidth + totalStaticItemsWidth;

                if (totalComponentWidth <= availableSize.Width)
                {
                    break;
                }

                currentThresholdIndex++;
                if (currentThresholdIndex >= uniqueWidthThresholds.Count)
                {
                    break;
                }

                currentThreshold = uniqueWidthThresholds[currentThresholdIndex];
            }

            // True when the items that cannot go lower, together with the static and unshrunk
            // items, already exceed the space, which leaves nothing for the partly resized items.
            var didResize = (availableSize.Width - totalStaticItemsWidth - totalNonStaticItemWidth) < 0;
            // The space left after those fixed widths is split evenly among the items above the
            // threshold that can go that low; a negative remainder gives 0.
            var reducedWidth = Math.Max((availableSize.Width - totalStaticItemsWidth - totalNonStaticItemWidth) / numberOfPartiallyResizedItems, 0);

            SetItemWidths(items, minShrinkSize, currentThreshold, reducedWidth);

            return didResize;
        }

        /// <summary>
        /// Items above the threshold whose minimum is higher than it are set to that minimum, or
        /// kept if already smaller. Other items above it get the shared reduced width, and items at
        /// or below it are not touched.
        /// </summary>
        private static void SetItemWidths(IEnumerable<Item> items, Func<Item, double> minShrinkSize, double currentThreshold, double reducedWidth)
        {
            foreach (var item in items.Where(VisibleBreadcrumb))
            {
                if (ItemIsTooLarge(item, currentThreshold))
                {
                    if (AlreadyAtMinimum(item, currentThreshold, minShrinkSize))
                    {
                        item.Width = Math.Min(item.Width, minShrinkSize(item));
                        item.IsModified = true;
                    }
                    else
                    {
                        item.Width = reducedWidth;
                        item.IsModified = true;
                    }
                }
            }
        }

        /// <summary>
        /// Items that would go below their minimum at this threshold count at the minimum.
        /// </summary>
        private static double GetCompletelyResizedItemWidth(IEnumerable<Item> items, Func<Item, double> minShrinkSize, double currentThreshold)
        {
            return items
                .Where(VisibleBreadcrumb)
                .Where(item => ItemIsTooLarge(item, currentThreshold) && AlreadyAtMinimum(item, currentThreshold, minShrinkSize))
                .Sum(minShrinkSize);
        }

        /// <summary>
        /// Items already at or below the threshold keep their current width.
        /// </summary>
        private static double GetItemsNotRequiringResizingWidth(IEnumerable<Item> items, double currentThreshold)
        {
            return items.Where(VisibleBreadcrumb)
                .Where(item => !ItemIsTooLarge(item, currentThreshold))
                .Sum(item => item.Width);
        }

        /// <summary>
        /// Counts the items that will share the space left over at this threshold.
        /// </summary>
        private static int GetPartiallyResizedItemCount(IEnumerable<Item> items, Func<Item, double> minShrinkSize, double currentThreshold)
        {
            return items.Where(VisibleBreadcrumb)
                .Where(item => ItemIsTooLarge(item, currentThreshold))
                .Count(item => !AlreadyAtMinimum(item, currentThreshold, minShrinkSize));
        }

        private static bool AlreadyAtMinimum(Item item, double currentThreshold, Func<Item, double> minShrinkSize)
        {
            // True when the threshold is below the item's minimum, so the item cannot shrink all
            // the way to the threshold and stops at its minimum.
            return currentThreshold < minShrinkSize(item);
        }

        private static bool ItemIsTooLarge(Item item, double currentThreshold)
        {
            return item.Width > currentThreshold;
        }

        /// <summary>
        /// Gives the first static item whatever the visible non-static items leave over. If they
        /// already overflow, its width stays as measured and true is returned.
        /// </summary>
        private static bool ShrinkStaticItem(List<Item> items, System.Windows.Size availableSize)
        {
            var shrank = false;
            var staticItem = items.FirstOrDefault(w => w.IsStaticItem);

            if (staticItem != null)
            {
                var staticItemWidth = availableSize.Width - items.Where(w => !w.IsCollapsed && !w.IsStaticItem).Sum(w => w.Width);

                if (staticItemWidth >= 0)
                {
                    staticItem.Width = staticItemWidth;
                    staticItem.IsModified = true;
                }
                else
                {
                    shrank = true;
                }
            }

            return shrank;
        }

        /// <summary>
        /// Static and collapsed items take no part in proportional shrinking; an ellipsis that has
        /// been revealed does.
        /// </summary>
        private static bool VisibleBreadcrumb(Item item)
        {
            return !item.IsStaticItem && !item.IsCollapsed;
        }
    }
}
