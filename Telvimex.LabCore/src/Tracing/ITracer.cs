namespace Telvimex.LabCore.Tracing {
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Defines an instance that supports tracing
    /// </summary>
    public interface ITracer {
        #region Methods

        /// <summary>
        /// Writes the trace information to the System.Diagnostics trace listeners in the collection. Tracing occurs only if tracing is enabled.
        /// </summary>
        /// <param name="category">Specifies the trace level of the message</param>
        /// <param name="message">The message</param>
        /// <param name="arguments">An array of arguments</param>
        void Write(Category category, [Localizable(false)] string message, params object[] arguments);

        /// <summary>
        /// Writes the trace information, a message, and the exception object to an Exception
        /// System.Diagnostics trace listeners in the collection. Tracing occurs only if tracing is enabled.
        /// </summary>
        /// <param name="category">Specifies the trace level of the message</param>
        /// <param name="exception">The exception</param>
        /// <param name="message">The descriptive message</param>
        /// <param name="arguments">An array of arguments</param>
        void Write(Category category, Exception exception, [Localizable(false)] string message,
            params object[] arguments);

        /// <summary>
        /// Writes the trace information to the System.Diagnostics trace listeners in the collection. Tracing occurs only if tracing is enabled.
        /// </summary>
        /// <param name="entry">The trace entry</param>
        void Write(TraceEntry entry);

        /// <summary>
        /// Verifies whether tracing is enabled for the specified category
        /// </summary>
        /// <param name="category">The category</param>
        /// <returns>Return the result to check if it is enabled or not</returns>
        bool IsCategoryEnabled(Category category);

        #endregion
    }
}
