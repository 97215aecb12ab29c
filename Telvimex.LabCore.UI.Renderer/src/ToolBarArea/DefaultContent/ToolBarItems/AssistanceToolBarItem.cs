namespace Telvimex.LabCore.UI.Renderer.ToolBarArea.DefaultContent.ToolBarItems
{
    using Telvimex.LabCore.UI.Renderer.ToolBarArea.DefaultContent.ItemHeaderViews;

    /// <summary>
    /// The assistance tool bar item component
    /// </summary>
    public class AssistanceToolBarItem : ToolBarItemBase
    {
        /// <summary>
        /// Creates the header content for the component
        /// </summary>
        /// <returns>The header view</returns>
        protected override object CreateHeaderContent()
        {
            return new AssistanceToolBarItemHeader();
        }
        
        /// <summary>
        /// Creates the item content for the component
        /// </summary>
        /// <returns>The item view</returns>
        protected override object CreateItemContent()
        {
            // This item has no item content and contributes only its header.
            return null;
        }
        
        /// <summary>
        ///     Gets information that indicates whether the tool bar item can be locked or not
        /// </summary>
        public override bool IsLockable
        {
            get
            {
                // Always false, whatever the tool bar lock state is.
                return false;
            }
        }

        /// <summary>
        /// Gets the category of the item
        /// </summary>
        public override ToolBarItemCategory Category
        {
            get
            {
                // Always in the secondary category.
                return ToolBarItemCategory.Secondary;
            }
        }
    }
}
