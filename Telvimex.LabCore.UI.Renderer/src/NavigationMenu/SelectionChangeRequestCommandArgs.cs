using System;

namespace Telvimex.LabCore.UI.Renderer.NavigationMenu
{
    /// <summary>
    /// The selection change broadcast command args.
    /// </summary>
    public class SelectionChangeRequestCommandArgs
    {
        /// <summary>
        /// The callback.
        /// </summary>
        private readonly Action invokeAction;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionChangeRequestCommandArgs"/> class.
        /// </summary>
        /// <param name="invokeAction">
        /// The invoke action.
        /// </param>
        /// <param name="item">
        /// The item.
        /// </param>
        public SelectionChangeRequestCommandArgs(Action invokeAction, object item)
        {
            // The action is required; the item may be null.
            Guard.ArgumentIsNotNull(invokeAction, () => invokeAction);

            this.invokeAction = invokeAction;
            this.Item = item;
        }

        /// <summary>
        /// Tries to invoke the selection change.
        /// </summary>
        public void TryInvoke()
        {
            // The command handler calls this only once the navigation is allowed, for example
            // after confirmation; it invokes the clicked item's button if that button can still be
            // invoked.
            this.invokeAction();
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        public object Item { get; private set; }
    }
}
