/*
 * A one-way value converter that turns a TreeViewItem into a left indentation proportional to how
 * deeply it is nested below the TreeView, shaped to the binding's target type. Depth is found by
 * climbing from one items control to the next, taking the items owner first and falling back to
 * the nearest visual ancestor that is an items control.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class TreeViewItemIndentationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var item = value as TreeViewItem;
            if (item != null)
            {
                // The default step is 15 per level, and a supplied parameter must be a boxed
                // double or the cast throws. For example, an item nested inside one other tree
                // item has depth 1, which gives 15, or Thickness(15,0,0,0) for a Thickness target.
                var indentStep = 15.0;
                if (parameter != null)
                {
                    indentStep = (double)parameter;
                }
                return WrapIndentation(GetDepth(item) * indentStep, targetType);
            }
            return WrapIndentation(0.0, targetType);
        }

        /// <summary>
        /// Counts the items controls passed before reaching the TreeView. A top-level item's parent
        /// is the TreeView, so its depth is 0. If no TreeView is reached, the depth is also 0
        /// rather than the count so far.
        /// </summary>
        private static int GetDepth(DependencyObject item)
        {
            var depth = 0;
            var itemsControl = GetParentItemsControl(item);
            while (itemsControl != null)
            {
                if (itemsControl is TreeView)
                {
                    return depth;
                }
                itemsControl = GetParentItemsControl(itemsControl);
                depth++;
            }

            return 0;
        }

        private static ItemsControl GetParentItemsControl(DependencyObject element)
        {
            return ItemsControl.GetItemsOwner(element) ?? GetVisualAncestor<ItemsControl>(element);
        }

        private static T GetVisualAncestor<T>(DependencyObject d) where T : class
        {
            for (var dependencyObject = VisualTreeHelper.GetParent(d); dependencyObject != null; dependencyObject = VisualTreeHelper.GetParent(dependencyObject))
            {
                var t = dependencyObject as T;
                if (t != null)
                {
                    return t;
                }
            }
            return null;
        }

        private static object WrapIndentation(double indentation, Type targetType)
        {
            if (targetType == typeof(Thickness))
            {
                return new Thickness(indentation, 0.0, 0.0, 0.0);
            }
            if (targetType == typeof(Point))
            {
                return new Point(indentation, 0.0);
            }
            if (targetType == typeof(Rect))
            {
                return new Rect(indentation, 0.0, 0.0, 0.0);
            }
            if (targetType == typeof(Size))
            {
                return new Size(indentation, 0.0);
            }
            if (targetType == typeof(GridLength))
            {
                return new GridLength(indentation, GridUnitType.Pixel);
            }
            // Any target type not listed receives the plain double, boxed.
            return indentation;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
