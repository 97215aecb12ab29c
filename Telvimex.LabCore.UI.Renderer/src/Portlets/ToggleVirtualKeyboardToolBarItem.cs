using System.Security;
using System.Security.Permissions;

namespace Telvimex.LabCore.UI.Renderer.Portlets
{
    using System.ComponentModel.Composition;
    using Telvimex.LabCore.UI.Renderer.ToolBarArea;
    using Telvimex.LabCore.UI.Services.VirtualKeyboard;

    /// <summary>
    /// Tool bar item whose header shows the control to toggle the virtual keyboard.
    /// </summary>
    public class ToggleVirtualKeyboardToolBarItem : ToolBarItemBase
    {
        private readonly ToggleVirtualKeyboardViewModel toggleVirtualKeyboardViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToggleVirtualKeyboardToolBarItem"/> class.
        /// </summary>
        /// <param name="toggleVirtualKeyboardViewModel"></param>
        public ToggleVirtualKeyboardToolBarItem(ToggleVirtualKeyboardViewModel toggleVirtualKeyboardViewModel)
        {
            // The view model is handed out as header content, so it must be present from
            // construction on.
            Telvimex.LabCore.Guard.ArgumentIsNotNull(toggleVirtualKeyboardViewModel, () => toggleVirtualKeyboardViewModel);
            this.toggleVirtualKeyboardViewModel = toggleVirtualKeyboardViewModel;
        }

        /// <summary>
        /// Creates the content for the header.
        /// </summary>
        /// <returns>
        /// header control to use.
        /// </returns>
        protected override object CreateHeaderContent()
        {
             // The header is the view model instance itself, the same object on every call.
             return this.toggleVirtualKeyboardViewModel;
        }

        /// <summary>
        /// Gets whether the user is able to lock this toolbar item.
        /// </summary>
        public override bool IsLockable
        {
            get
            {
                // This item can never be locked by the user.
                return false;
            }
        }

        /// <summary>
        /// Creates the content of the item (if it is pinned for example)
        /// </summary>
        /// <returns>
        /// item control to use.
        /// </returns>
        protected override object CreateItemContent()
        {
            // No item body; all interaction happens through the header.
            return null;
        }

        /// <summary>
        /// Tertiary
        /// </summary>
        public override ToolBarItemCategory Category
        {
            get
            {
                // Always placed in the tertiary category.
                return ToolBarItemCategory.Tertiary;
            }
        }
    }
}
