/*
 * Exception type for algorithm definition files, with the usual four constructors: none, message,
 * message with inner exception, and serialization. It adds no fields.
 */
using System;
using System.Runtime.Serialization;

namespace Telvimex.DP.CalcPack.AdfConfiguration.Exception
{
    /// <summary>
    /// Thrown when an algorithm definition file is malformed or inconsistent.
    /// </summary>
    [Serializable]
    public class AlgorithmDefinitionFileException : System.Exception
    {
        public AlgorithmDefinitionFileException()
        {
        }

        public AlgorithmDefinitionFileException(string message)
            : base(message)
        {
        }

        public AlgorithmDefinitionFileException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Lets the exception be rebuilt after serialization; only the data of the base Exception
        /// is restored.
        /// </summary>
        protected AlgorithmDefinitionFileException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
