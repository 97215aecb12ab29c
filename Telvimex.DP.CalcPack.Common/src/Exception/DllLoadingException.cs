/*
 * Exception for a library that fails to load, with the usual constructors: none, a message, or a
 * message with its cause.
 */
namespace Telvimex.DP.CalcPack.Common.Exception
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Thrown when an algorithm or reporter library cannot be loaded.
    /// </summary>
    [Serializable]
    public class DllLoadingException : Exception
    {
        public DllLoadingException()
        {
        }

        public DllLoadingException(string message)
            : base(message)
        {
        }

        public DllLoadingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Needed with [Serializable] so the exception can be rebuilt from serialized data.
        /// </summary>
        protected DllLoadingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
