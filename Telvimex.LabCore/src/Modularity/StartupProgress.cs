namespace Telvimex.LabCore.Modularity
{
    using System;
    using Telvimex.LabCore;
    using Telvimex.LabCore.Modularity;

    /// <summary>
    /// This message holds the progress of the startup for the startup window.
    /// </summary>
    public class StartupProgress : IStartupProgress, INotifyStartupProgress
    {
        /// <summary>
        /// Starts at the enum's default value until the first Report.
        /// </summary>
        private StartupStatus status;

        /// <summary>
        /// Gets the current status.
        /// </summary>
        public StartupStatus Status
        {
            get { return this.status; }
        }

        /// <summary>
        /// Reports progress with a custom message and startup status.
        /// </summary>
        /// <param name="message">The display message.</param>
        public void Report(IProgressMessage message)
        {
            // Keeps the current status and changes only the message.
            this.Report(message, this.Status);
        }

        /// <summary>
        /// Reports progress with a custom message and startup status.
        /// </summary>
        /// <param name="message">The display message.</param>
        /// <param name="startupStatus">The startup status.</param>
        public void Report(IProgressMessage message, StartupStatus startupStatus)
        {
            Guard.ArgumentIsNotNull(message, () => message);
            // Stored before the event is raised, so handlers that read Status see the new value.
            this.status = startupStatus;
            this.OnStartupProgressChanged(new StartupProgressEventArgs(message, startupStatus));
        }

        /// <summary>
        /// Occurs when messages from the startup process should be displayed.
        /// </summary>
        public event EventHandler<StartupProgressEventArgs> StartupProgressUpdated;

        /// <summary>
        /// Called when [progress changed].
        /// </summary>
        /// <param name="e">The <see cref="StartupProgressEventArgs"/> instance containing the event data.</param>
        protected virtual void OnStartupProgressChanged(StartupProgressEventArgs e)
        {
            // Copied into a local first, so a handler that unsubscribes between the check and the
            // call cannot cause a null call.
            var handler = this.StartupProgressUpdated;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
