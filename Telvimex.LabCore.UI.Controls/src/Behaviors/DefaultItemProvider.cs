using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore;

namespace Telvimex.LabCore.UI.Controls.Behaviors
{
    /// <summary>
    /// Implementation of <see cref="IItemsControlItemProvider" /> for WPF.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DefaultItemProvider : IItemsControlItemProvider
    {
        /// <summary>
        /// Returns a dictionary of items as key and their containers as values.
        /// </summary>
        /// <param name="control">The <see cref="ItemsControl"/> to bind to.</param>
        /// <returns>A dictionary containing all the items and their containers</returns>
        public Dictionary<object, FrameworkElement> ProvideItems(ItemsControl control)
        {
            Guard.ArgumentIsNotNull(control, () => control);

            Dictionary<object, FrameworkElement> dictionary = new Dictionary<object, FrameworkElement>();
            if (control.ItemContainerGenerator != null)
            {
                foreach (object currentItem in control.Items)
                {
                    // Only realized containers are returned. Items with no generated container,
                    // such as those virtualized out of view, are left out of the result.
                    FrameworkElement element = control.ItemContainerGenerator.ContainerFromItem(currentItem) as FrameworkElement;
                    if (element != null && !dictionary.ContainsKey(currentItem))
                    {
                        // An item that occurs twice in Items is added only once, because it would be a
                        // duplicate key.
                        dictionary.Add(currentItem, element);
                    }
                }
            }

            return dictionary;
        }
    }
}
