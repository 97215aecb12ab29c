using System.ComponentModel;

namespace Telvimex.LabCore.UI.Renderer.ToolBarArea
{
    /// <summary>
    /// Event arguments describing a cancellable change of the tool bar state.
    /// </summary>
    public class ToolBarStateChangingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolBarStateChangingEventArgs"/> class. Must not be <c>null</c>.
        /// </summary>
        /// <param name="oldState">The old state.</param>
        /// <param name="newState">The new state.</param>
        public ToolBarStateChangingEventArgs(ToolBarState oldState, ToolBarState newState)
        {
            // Cancel comes from CancelEventArgs and starts as false. ToolBarModel abandons the
            // change when any handler leaves it true.
            Guard.ArgumentIsNotNull(oldState, () => oldState);
            Guard.ArgumentIsNotNull(newState, () => newState);

            OldState = oldState;
            NewState = newState;
        }

        /// <summary>
        /// Gets the state before the tool bar state transition.
        /// </summary>
        /// <value>The previous tool bar state.</value>
        public ToolBarState OldState { get; private set; }

        /// <summary>
        /// Gets the tool bar state to which the transition wants to change.
        /// </summary>
        /// <value>The new tool bar state.</value>
        public ToolBarState NewState { get; private set; }
    }
}
