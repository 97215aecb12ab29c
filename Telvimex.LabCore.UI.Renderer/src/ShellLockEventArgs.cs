using System;

namespace Telvimex.LabCore.UI.Renderer
{
    /// <summary>
    /// Provides information about shell lock
    /// </summary>
    public class ShellLockEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes new instance of <see cref="ShellLockEventArgs"/>
        /// </summary>
        /// <param name="isLocked">A value indicating whether the shell is locked</param>
        public ShellLockEventArgs(bool isLocked)
        {
            // The value is set once here; the private setter keeps it fixed after the arguments
            // are raised.
            this.IsLocked = isLocked;
        }

        /// <summary>
        /// Gets a value indicating whether the shell is locked or not
        /// </summary>
        public bool IsLocked { get; private set; }
    }
}
