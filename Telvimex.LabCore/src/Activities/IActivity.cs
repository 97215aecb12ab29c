using System;

namespace Telvimex.LabCore.Activities
{
    /// <summary>
    /// Provides the asynchronous execution and retrieval of computational results.
    /// </summary>
    public interface IActivity
    {
        /// <summary>
        /// Executes the activity.
        /// </summary>
        /// <param name="context">The context to run the activity in.</param>
        void Execute(ActivityContext context);

        /// <summary>
        /// Raised when an asynchronous activity has completed.
        /// </summary>
        event EventHandler<ActivityCompletedEventArgs> Completed;
    }
}
