/*
 * Keeps a bound IList in step with those items of an ItemsControl whose containers are currently
 * on screen. Each LayoutUpdated schedules one pass on the UI dispatcher. isLoaded, set by Loaded
 * and cleared by Unloaded or detaching, makes a pass do nothing while the control is unloaded. A
 * pass asks ItemProvider for item-to-container pairs and drops list entries that have no
 * container. It then adds or removes each item by TestVisibility, which pairs a bounds check
 * against the control with hit tests near the container's corners.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using Telvimex.LabCore;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.UI.Controls.Tools;
using IItemsControlItemProvider = Telvimex.LabCore.UI.Controls.Behaviors.IItemsControlItemProvider;

namespace Telvimex.LabCore.UI.Controls.Behaviors
{
    /// <summary>
    /// Gets all the visible items of an <see cref="ItemsControl"/> and adds them to a Collection.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TelvimexVisibleItemsBehavior : Behavior<ItemsControl>
    {
        /// <summary>
        /// The tolerance dependency property
        /// </summary>
        public static readonly DependencyProperty ToleranceProperty = DependencyProperty.Register(
            "Tolerance", typeof(int), typeof(TelvimexVisibleItemsBehavior), new PropertyMetadata(1));

        /// <summary>
        /// The visible items dependency property
        /// </summary>
        public static readonly DependencyProperty VisibleItemsProperty = DependencyProperty.Register(
            "VisibleItems", typeof(IList), typeof(TelvimexVisibleItemsBehavior), new PropertyMetadata(null));

        /// <summary>
        /// The item provider dependency property
        /// </summary>
        public static readonly DependencyProperty ItemProviderProperty = DependencyProperty.Register(
            "ItemProvider", typeof(IItemsControlItemProvider), typeof(TelvimexVisibleItemsBehavior), new PropertyMetadata(new DefaultItemProvider()));

        /// <summary>
        /// Set when a pass is queued and cleared when it runs, so a burst of layout updates yields
        /// one queued pass rather than many.
        /// </summary>
        private bool isInvokePending;
        private bool isLoaded;

        /// <summary>
        /// Gets or sets the item provider.
        /// </summary>
        /// <value>The item provider.</value>
        public IItemsControlItemProvider ItemProvider
        {
            get { return (IItemsControlItemProvider)GetValue(ItemProviderProperty); }
            set { SetValue(ItemProviderProperty, value); }
        }

        /// <summary>
        /// Gets or sets the items that are visible.
        /// </summary>
        /// <value>The visible items.</value>
        public IList VisibleItems
        {
            get { return (IList)GetValue(VisibleItemsProperty); }
            set { SetValue(VisibleItemsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the number of pixels allowed to be offscreen for the item to be considered visible.
        /// Default value is 1.
        /// </summary>
        /// <value>The tolerance.</value>
        public int Tolerance
        {
            get { return (int)GetValue(ToleranceProperty); }
            set { SetValue(ToleranceProperty, value); }
        }

        /// <summary>
        /// Built anew by the provider on every read, so a pass reads it once into a local instead
        /// of calling it repeatedly.
        /// </summary>
        private Dictionary<object, FrameworkElement> Items
        {
            get { return ItemProvider.ProvideItems(AssociatedObject); }
        }

        /// <summary>
        /// Begins the tests once the associated object has been successfully initialized or loaded.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.LayoutUpdated += AssociatedObjectOnLayoutUpdated;
            AssociatedObject.Loaded += AssociatedObjectOnLoaded;
            AssociatedObject.Unloaded += AssociatedObjectOnUnloaded;
        }

        /// <summary>
        /// Removes the handlers added to the associated object.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.LayoutUpdated -= AssociatedObjectOnLayoutUpdated;
            AssociatedObject.Loaded -= AssociatedObjectOnLoaded;
            AssociatedObject.Unloaded -= AssociatedObjectOnUnloaded;
            // Reset here as well as in Unloaded, so a pass already queued before detaching does no
            // work.
            isLoaded = false;

            base.OnDetaching();
        }

        private void AssociatedObjectOnLoaded(object sender, RoutedEventArgs args)
        {
            isLoaded = true;
        }

        private void AssociatedObjectOnUnloaded(object sender, RoutedEventArgs args)
        {
            isLoaded = false;
        }

        private void AssociatedObjectOnLayoutUpdated(object sender, System.EventArgs eventArgs)
        {
            // With no bound list there is nothing to maintain, and no pass is queued.
            if (VisibleItems == null || isInvokePending)
            {
                return;
            }

            isInvokePending = true;
            UIDispatcher.Instance.BeginInvoke(() =>
            {
                if (isLoaded && AssociatedObject != null)
                {
                    ItemsControl parent = AssociatedObject;
                    Dictionary<object, FrameworkElement> items = Items;
                    // ToList copies the entries first, because removing from VisibleItems while
                    // enumerating it directly would invalidate the enumeration.
                    foreach (object visibleItem in VisibleItems.Cast<object>().ToList())
                    {
                        if (!items.ContainsKey(visibleItem))
                        {
                            VisibleItems.Remove(visibleItem);
                        }
                    }
                    foreach (KeyValuePair<object, FrameworkElement> item in items)
                    {
                        if (TestVisibility(item.Value, parent))
                        {
                            if (!VisibleItems.Contains(item.Key))
                            {
                                VisibleItems.Add(item.Key);
                            }
                        }
                        else
                        {
                            VisibleItems.Remove(item.Key);
                        }
                    }
                }
                // Cleared even when the pass skipped its work, so the next layout update can queue
                // another.
                isInvokePending = false;
            });
        }

        private bool TestVisibility(FrameworkElement element, UIElement parent)
        {
            if (element.Visibility != Visibility.Visible)
            {
                return false;
            }

            // Both transforms map into the application's root visual, so the control's and the
            // container's rectangles share one coordinate space. A null transform makes the item
            // count as not visible.
            GeneralTransform parentTransform = GetTransform(parent);
            if (parentTransform == null)
            {
                return false;
            }

            GeneralTransform elementTransform = GetTransform(element);
            if (elementTransform == null)
            {
                return false;
            }

            Point parentLocation = parentTransform.Transform(new Point(0, 0));
            Rect parentBounds = new Rect(parentLocation, parent.RenderSize);

            Point elementLocation = elementTransform.Transform(new Point(0, 0));
            Rect elementBounds = new Rect(elementLocation, new Size(element.ActualWidth, element.ActualHeight));

            // Rejects a container lying wholly outside the control, with each edge widened by
            // Tolerance. For example, if the control spans Y 0 to 300 and Tolerance is 1, a
            // container whose top is at 301 passes (301 - 1 is not above 300), while one at 302
            // fails.
            if (elementBounds.TopLeft.Y - Tolerance > parentBounds.BottomLeft.Y
              || elementBounds.TopLeft.X - Tolerance > parentBounds.TopRight.X
              || elementBounds.BottomLeft.Y + Tolerance < parentBounds.TopLeft.Y
              || elementBounds.BottomRight.X + Tolerance < parentBounds.BottomLeft.X)
            {
                return false;
            }

            // A container inside the bounds may still be covered by something else. It counts as
            // visible if a hit test succeeds at any one of its four corners, each moved Tolerance
            // pixels inward.
            if (!CheckPointForControl(element, new Point(elementBounds.TopLeft.X + Tolerance, elementBounds.TopLeft.Y + Tolerance))
              && !CheckPointForControl(element, new Point(elementBounds.BottomLeft.X + Tolerance, elementBounds.BottomLeft.Y - Tolerance))
              && !CheckPointForControl(element, new Point(elementBounds.TopRight.X - Tolerance, elementBounds.TopRight.Y + Tolerance))
              && !CheckPointForControl(element, new Point(elementBounds.BottomRight.X - Tolerance, elementBounds.BottomRight.Y - Tolerance)))
            {
                return false;
            }

            return true;
        }

        private static bool CheckPointForControl(UIElement element, Point point)
        {
            // Hit testing starts at the same root visual the transforms map into, so the points
            // computed above are in the right coordinates.
            return UITools.HitTestElement(point, UIApplication.Current.RootVisual, element);
        }

        private static GeneralTransform GetTransform(Visual element)
        {
            GeneralTransform transform;
            try
            {
                // TransformToVisual throws when the element and the root share no common visual
                // ancestor. The exception is turned into null, which the caller treats as not
                // visible.
                transform = element.TransformToVisual(UIApplication.Current.RootVisual);
            }
            catch (System.Exception)
            {
                return null;
            }
            return transform;
        }
    }
}
