using System;
using System.Runtime.Serialization;

namespace Telvimex.LabCore
{
    /// <summary>
    /// A component could not be resolved from the service container.
    /// </summary>
    [Serializable]
    public class ResolutionException : Exception
    {
        public ResolutionException()
        {
        }

        public ResolutionException(string message)
            : base(message)
        {
        }

        public ResolutionException(string message, Exception innerException)
            : this(message, innerException, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance with the exception that actually caused the failure, which
        /// may lie deeper than the inner exception.
        /// </summary>
        public ResolutionException(string message, Exception innerException, Exception causingException)
            : base(message, innerException)
        {
            CausingException = causingException;
        }

        protected ResolutionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Gets the exception that caused the failure.
        /// </summary>
        public Exception CausingException { get; private set; }
    }
}
