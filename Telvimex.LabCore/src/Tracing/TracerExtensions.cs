namespace Telvimex.LabCore.Tracing
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Extension methods for the <see cref="ITracer"/> interface.
    /// </summary>
    public static class TracerExtensions
    {
        /// <summary>
        /// Writes the specified message with the debug category.
        /// </summary>
        /// <param name="tracer">The tracer.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The message arguments.</param>
        public static void Debug(this ITracer tracer, [Localizable(false)] string message, params object[] arguments)
        {
            // The message must not be null but may be empty here; TraceEntry rejects an empty
            // message later if the tracer builds one.
            Guard.ArgumentIsNotNull(tracer, () => tracer);
            Guard.ArgumentIsNotNull(message, () => message);

            tracer.Write(Category.Debug, message, arguments);
        }

        /// <summary>
        /// Writes the specified message with the information category.
        /// </summary>
        /// <param name="tracer">The tracer.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void Info(this ITracer tracer, [Localizable(false)] string message, params object[] arguments)
        {
            Guard.ArgumentIsNotNull(tracer, () => tracer);
            Guard.ArgumentIsNotNull(message, () => message);

            tracer.Write(Category.Information, message, arguments);
        }

        /// <summary>
        /// Writes the specified message with the warning category.
        /// </summary>
        /// <param name="tracer">The tracer.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void Warning(this ITracer tracer, [Localizable(false)] string message, params object[] arguments)
        {
            Guard.ArgumentIsNotNull(tracer, () => tracer);
            Guard.ArgumentIsNotNull(message, () => message);

            tracer.Write(Category.Warning, message, arguments);
        }

        /// <summary>
        /// Writes the specified message with the error category.
        /// </summary>
        /// <param name="tracer">The tracer.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void Error(this ITracer tracer, [Localizable(false)] string message, params object[] arguments)
        {
            Guard.ArgumentIsNotNull(tracer, () => tracer);
            Guard.ArgumentIsNotNull(message, () => message);

            tracer.Write(Category.Error, message, arguments);
        }

        /// <summary>
        /// Writes the specified message with the error category.
        /// </summary>
        /// <param name="tracer">The tracer.</param>
        /// <param name="exceptionToLog">The exception to log.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void Exception(this ITracer tracer, Exception exceptionToLog, [Localizable(false)] string message, params object[] arguments)
        {
            Guard.ArgumentIsNotNull(tracer, () => tracer);
            Guard.ArgumentIsNotNull(message, () => message);

            // exceptionToLog is not checked, so a null exception is passed on to the tracer as it
            // is.
            tracer.Write(Category.Error, exceptionToLog, message, arguments);
        }
    }
}
