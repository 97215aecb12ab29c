/*
 * Carries the old and new tri-state check values of a pending change, fixed at construction, plus
 * a Cancel flag that handlers may set.
 */
using System;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class CheckedChangingEventArgs : EventArgs
    {
        public CheckedChangingEventArgs(bool? oldState, bool? newState)
        {
            OldState = oldState;
            NewState = newState;
        }

        public bool? OldState { get; private set; }

        public bool? NewState { get; private set; }

        public bool Cancel { get; set; }
    }
}
