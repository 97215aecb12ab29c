using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Telvimex.LC120.Analysis.BatchExporter
{
    /// <summary>
    /// DyeMappingResolver exception
    /// </summary>
    [Serializable()]
    public class DyeMappingResolverException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DyeMappingResolverException"/> class.
        /// </summary>
        public DyeMappingResolverException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DyeMappingResolverException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public DyeMappingResolverException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DyeMappingResolverException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected DyeMappingResolverException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DyeMappingResolverException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public DyeMappingResolverException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

    }
}
