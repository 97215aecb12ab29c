using System;
using System.Runtime.Serialization;

namespace Telvimex.LabCore.Modularity
{
    /// <summary>
    /// An error of the module management: loading, configuring, starting or shutting down modules.
    /// </summary>
    [Serializable]
    public class ModularityException : Exception
    {
        public ModularityException()
        {
        }

        public ModularityException(string message)
            : base(message)
        {
        }

        public ModularityException(string message, Exception innerException)
            : this(message, innerException, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance with the exception that actually caused the failure, which
        /// may lie deeper than the inner exception.
        /// </summary>
        public ModularityException(string message, Exception innerException, Exception causingException)
            : base(message, innerException)
        {
            CausingException = causingException;
        }

        protected ModularityException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Gets the exception that caused the failure.
        /// </summary>
        public Exception CausingException { get; private set; }
    }
}
