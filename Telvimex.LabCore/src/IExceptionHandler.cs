using System;

namespace Telvimex.LabCore
{
    /// <summary>
    /// Provides means to handle exceptions.
    /// </summary>
    /// <remarks>
    /// An instance may also be treated as generic abstract factory for an appropriate exception handler.
    /// </remarks>
    public interface IExceptionHandler
    {
        /// <summary>
        /// Handles the specified exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <returns>
        /// <p>
        /// If the method returns <c>true</c>, the exception must be rethrown.
        /// </p>
        /// <p>
        /// If the method returns <c>false</c>, the exception must be swallowed.
        /// </p>
        /// </returns>
        bool HandleException(Exception exception);
    }
}
