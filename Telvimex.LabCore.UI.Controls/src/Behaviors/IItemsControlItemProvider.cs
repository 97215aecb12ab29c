using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Behaviors
{
    /// <summary>
    /// Providers access to items being located within a <see cref="ItemsControl"/>.
    /// </summary>
    public interface IItemsControlItemProvider
    {
        /// <summary>
        /// Provides the ui elements which are part of the given <see cref="ItemsControl"/>
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns>The ui elements which are part of the given <see cref="ItemsControl"/></returns>
        Dictionary<object, FrameworkElement> ProvideItems(ItemsControl control);
    }
}
