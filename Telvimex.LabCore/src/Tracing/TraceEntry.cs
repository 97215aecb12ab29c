namespace Telvimex.LabCore.Tracing
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Represents an entry in the trace log.
    /// </summary>
    [Serializable]
    public class TraceEntry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TraceEntry"/> class.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The composite format message arguments.</param>
        public TraceEntry(Category category, string message, params object[] arguments)
            : this(category, null, message, arguments)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TraceEntry"/> class.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The composite format message arguments.</param>
        public TraceEntry(Category category, Exception exception, string message, params object[] arguments)
        {
            // An empty message is rejected even when arguments are supplied.
            Guard.ArgumentIsNotNullOrEmpty(message, "message");

            Category = category;
            Exception = exception;

            // Formatting only happens when there are arguments, so a message without arguments may
            // contain literal braces without throwing a FormatException.
            if (arguments != null && arguments.Length > 0)
            {
                // The invariant culture keeps numbers and dates in trace files the same whatever
                // the user's locale; for example, 1.5 is written as "1.5", not "1,5".
                Message = string.Format(CultureInfo.InvariantCulture, message, arguments);
            }
            else
            {
                Message = message;
            }
        }

        /// <summary>
        /// Gets the category.
        /// </summary>
        /// <value>The category.</value>
        public Category Category
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        /// <value>The exception.</value>
        public Exception Exception
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            get;
            private set;
        }
    }
}
