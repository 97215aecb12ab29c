using System;
using System.Runtime.Serialization;

namespace Telvimex.LabCore.Bootstrapping
{
    /// <summary>
    /// The application could not be started up or shut down.
    /// </summary>
    [Serializable]
    public class BootstrappingException : Exception
    {
        public BootstrappingException()
        {
        }

        public BootstrappingException(string message)
            : base(message)
        {
        }

        public BootstrappingException(string message, Exception innerException)
            : this(message, innerException, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance with the exception that actually caused the failure, which
        /// may lie deeper than the inner exception.
        /// </summary>
        public BootstrappingException(string message, Exception innerException, Exception causingException)
            : base(message, innerException)
        {
            CausingException = causingException;
        }

        protected BootstrappingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Gets the exception that caused the failure.
        /// </summary>
        public Exception CausingException { get; private set; }
    }
}
