using Telvimex.LabCore.UI.Navigation;

namespace Telvimex.LabCore.UI.Renderer.NavigationMenu
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Threading;

    using Telvimex.LabCore.UI.Controls.Controls;
    using Telvimex.LabCore.UI.Controls.Tools;

    using ICommand = System.Windows.Input.ICommand;
    using ListBox = System.Windows.Controls.ListBox;

    /// <summary>
    ///     The navigation menu item.
    /// </summary>
    public class NavigationMenuItem
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="NavigationMenuItem" /> class.
        /// </summary>
        /// <param name="navigationRequest">
        ///     The navigation request.
        /// </param>
        public NavigationMenuItem(RequestData navigationRequest)
        {
            // A request is required; the item has no meaning without the destination it navigates
            // to.
            Guard.ArgumentIsNotNull(navigationRequest, () => navigationRequest);

            // Parent stays null here; only a root item's SecondaryItems collection sets or clears
            // it, so an item starts unattached.
            this.NavigationRequest = navigationRequest;
        }

        /// <summary>
        ///     Gets the navigation request.
        /// </summary>
        public RequestData NavigationRequest { get; private set; }

        /// <summary>
        ///     Gets the parent.
        /// </summary>
        public NavigationMenuItem Parent { get; internal set; }
    }
}
