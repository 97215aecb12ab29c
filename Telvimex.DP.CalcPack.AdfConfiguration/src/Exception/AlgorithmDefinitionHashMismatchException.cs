/*
 * Exception type for an algorithm definition file whose signature check fails, with the usual four
 * constructors and no fields of its own.
 */
using System;
using System.Runtime.Serialization;

namespace Telvimex.DP.CalcPack.AdfConfiguration.Exception
{
    /// <summary>
    /// Thrown when the signature of an algorithm definition file does not verify.
    /// </summary>
    [Serializable]
    public class AlgorithmDefinitionHashMismatchException : System.Exception
    {
        public AlgorithmDefinitionHashMismatchException()
        {
        }

        public AlgorithmDefinitionHashMismatchException(string message)
            : base(message)
        {
        }

        public AlgorithmDefinitionHashMismatchException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Restores only the data of the base Exception when the exception is deserialized.
        /// </summary>
        protected AlgorithmDefinitionHashMismatchException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
