using System;
using System.ComponentModel;

namespace Telvimex.LabCore
{
    /// <summary>
    /// Provides control over the currently running background operation.
    /// </summary>
    public interface IBackgroundTask
    {
        /// <summary>
        /// Raised when the task starts.
        /// </summary>
        event EventHandler Starting;

        /// <summary>
        /// Raised whenever the background task reports new progress.
        /// </summary>
        event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Raised when the background completed.
        /// </summary>
        event RunWorkerCompletedEventHandler Completed;

        /// <summary>
        /// Starts the background operation.
        /// </summary>
        /// <param name="userState">The user state to pass to the background operation.</param>
        /// <exception cref="InvalidOperationException">Unsynchronized single-threaded apartment state.</exception>
        void Start(object userState);

        /// <summary>
        /// Cancels the background operation.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Gets whether the background task is currently running.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Gets whether the task was requested to cancel.
        /// </summary>
        bool CancellationPending { get; }
    }
}
