using System;

namespace Telvimex.LabCore.UI.Renderer.ToolBarArea
{
    /// <summary>
    /// Event arguments describing a change of the tool bar state.
    /// </summary>
    public class ToolBarStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolBarStateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="oldState">The old tool bar state. Must not be <c>null</c>.</param>
        /// <param name="newState">The new tool bar state. The properties <see cref="OldState"/> and <see cref="NewState"/>
        /// indicate which tool bar item was expanded/collapsed. Must not be <c>null</c>.</param>
        public ToolBarStateChangedEventArgs(ToolBarState oldState, ToolBarState newState)
        {
            // Both states are required. ToolBarModel raises this event only after it has applied
            // newState, so handlers can react but cannot veto.
            Guard.ArgumentIsNotNull(oldState, () => oldState);
            Guard.ArgumentIsNotNull(newState, () => newState);

            OldState = oldState;
            NewState = newState;
        }

        /// <summary>
        /// Gets the previous state of the tool bar.
        /// </summary>
        /// <value>The original state of the tool bar.</value>
        public ToolBarState OldState { get; private set; }

        /// <summary>
        /// Gets the new state of the tool bar.
        /// </summary>
        /// <value>The new state of the tool bar.</value>
        public ToolBarState NewState { get; private set; }
    }
}
