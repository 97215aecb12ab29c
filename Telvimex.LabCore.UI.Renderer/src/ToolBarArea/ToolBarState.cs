namespace Telvimex.LabCore.UI.Renderer.ToolBarArea
{
    /// <summary>
    /// Resembles the state of the tool bar.
    /// </summary>
    public class ToolBarState
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolBarState"/> class.
        /// </summary>
        /// <param name="isToolBarExpanded">Indicates whether the tool bar is expanded.</param>
        /// <param name="toolBarItem">The active tool bar item. Must not be <c>null</c>.</param>
        public ToolBarState(bool isToolBarExpanded, IToolBarItem toolBarItem)
        {
            // A state always names an item; a collapsed state names the item that was last active.
            Guard.ArgumentIsNotNull(toolBarItem, () => toolBarItem);

            // The setters are private, so a state does not change after construction.
            IsToolBarExpanded = isToolBarExpanded;
            ToolBarItem = toolBarItem;
        }

        /// <summary>
        /// Gets a value indicating whether the tool bar is expanded.
        /// </summary>
        public bool IsToolBarExpanded { get; private set; }

        /// <summary>
        /// Gets the active tool bar item
        /// </summary>
        public IToolBarItem ToolBarItem { get; private set; }
    }
}
