namespace Telvimex.LabCore
{
    /// <summary>
    /// Provides interaction to the currently running background task.
    /// </summary>
    public interface IBackgroundContext
    {
        /// <summary>
        /// Gets whether the task was requested to cancel.
        /// </summary>
        bool CancellationPending { get; }

        /// <summary>
        /// Allows the background work to report its current progress.
        /// </summary>
        /// <param name="percentage">The percentage completed so far.</param>
        void ReportProgress(int percentage);

        /// <summary>
        /// Allows the background work to report its current progress.
        /// </summary>
        /// <param name="percentage">The percentage completed so far.</param>
        /// <param name="userState">A user-state object.</param>
        void ReportProgress(int percentage, object userState);
    }
}
