namespace Telvimex.LabCore.UI.Renderer.ToolBarArea
{
    using System.Windows;

    /// <summary>
    /// Extensions for components that implement <see cref="IToolBarItem"/>
    /// </summary>
    internal static class ToolBarItemExtensions
    {
        #region Extension Methods 

        /// <summary>
        /// Gets the tool bar item model
        /// </summary>
        /// <param name="toolBarItem">The tool bar item</param>
        /// <returns>The corresponding tool bar item model or null</returns>
        public static IToolBarItemModel GetToolBarItemModel(this IToolBarItem toolBarItem)
        {
            // The DataContext of a header element takes precedence. After that, the header itself
            // may be the model. A null HeaderContent fails both casts and gives null.
            var headerControl = toolBarItem.HeaderContent as FrameworkElement;
            if (headerControl != null)
            {
                var model = headerControl.DataContext as IToolBarItemModel;
                if (model != null)
                {
                    return model;
                }
            }

            var directDataModel = toolBarItem.HeaderContent as IToolBarItemModel;
            if (directDataModel != null)
            {
                return directDataModel;
            }

            return null;
        }

        #endregion

    }
}
