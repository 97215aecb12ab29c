using System;

namespace Telvimex.LabCore.Activities
{
    /// <summary>
    /// Provides the asynchronous execution of an operation.
    /// </summary>
    public interface IOperationActivity : IActivity
    {
        /// <summary>
        /// Gets the error of the operation.
        /// </summary>
        Exception Error { get; }

        /// <summary>
        /// Gets whether the operation has succeeded.
        /// </summary>
        bool HasSucceeded { get ; }

        /// <summary>
        /// Gets whether the operation has failed.
        /// </summary>
        bool HasFailed { get; }
    }
}
