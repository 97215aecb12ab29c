namespace Telvimex.LabCore.Modularity
{
    using System;
    using Telvimex.LabCore;
    using Telvimex.LabCore.Modularity;

    /// <summary>
    /// EventArgs containing progress information.
    /// </summary>
    public class StartupProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StartupProgressEventArgs"/> class.
        /// </summary>
        /// <param name="progressMessage">The message.</param>
        /// <param name="startupStatus">The startup status.</param>
        public StartupProgressEventArgs(IProgressMessage progressMessage, StartupStatus startupStatus)
        {
            // The progress message is required; the status is a value type and is always present.
            Guard.ArgumentIsNotNull(progressMessage, () => progressMessage);
            this.ProgressMessage = progressMessage;
            // This status also becomes the Status of the sending StartupProgress.
            this.Status = startupStatus;
        }

        /// <summary>
        /// Gets the progress message.
        /// </summary>
        public IProgressMessage ProgressMessage { get; private set; }

        /// <summary>
        /// Gets the progress status.
        /// </summary>
        public StartupStatus Status { get; private set; }
    }
}
