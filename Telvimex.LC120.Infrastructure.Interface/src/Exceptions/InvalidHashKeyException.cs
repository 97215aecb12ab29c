using System;
using System.Runtime.Serialization;

namespace Telvimex.LC120.Infrastructure.Interface.Exceptions
{
	/// <summary>
    /// Exception that is thrown when an invalid hash key is returned.
	/// </summary>
    [Serializable]
    public class InvalidHashKeyException : Exception
	{
        public InvalidHashKeyException() : base() { }
        public InvalidHashKeyException(string message) : base(message) { }
        /// <summary>
        /// Required for deserialization because the class is marked Serializable; without it the
        /// exception cannot cross a serialization boundary.
        /// </summary>
        protected InvalidHashKeyException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
