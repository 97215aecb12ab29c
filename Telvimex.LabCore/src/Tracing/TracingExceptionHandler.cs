namespace Telvimex.LabCore.Tracing
{
    using System;

    /// <summary>
    /// Core implementation of exception handler by way of tracing the exception before re-throwing.
    /// </summary>
    public class TracingExceptionHandler : IExceptionHandler
    {
        /// <summary>
        /// Gets the exception tracer.
        /// </summary>
        /// <value>The exception tracer.</value>
        public ITracer ExceptionTracer
        {
            get;
            private set;
        }

        /// <summary>
        /// Handles the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <returns>
        /// A <b>true</b> value indicates the exception is handled;
        /// otherwise <b>false</b> and the exception should be re-thrown.
        /// </returns>
        public bool HandleException(Exception exception)
        {
            // The tracer is created lazily, so a handler built before tracing is configured still
            // picks up the factory in place at the first exception.
            EnsureTracer();

            ExceptionTracer.Write(Category.Error, exception, "An unhandled exception occurred.");

            // Returning false always tells the caller to re-throw; this handler only records the
            // exception.
            return false;
        }

        private void EnsureTracer()
        {
            if (ExceptionTracer == null)
            {
                // The lock is taken on this instance, so outside code locking on the same handler
                // competes with the tracer creation.
                lock (this)
                {
                    if (ExceptionTracer == null)
                    {
                        ExceptionTracer = Tracer.Create<IExceptionHandler>();
                    }
                }
            }
        }
    }
}
