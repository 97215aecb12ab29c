/*
 * Exception for failures during file conversion, with message and inner-exception constructors. A
 * protected constructor rebuilds it from serialized data, as the Serializable attribute requires.
 */
using System;

namespace Telvimex.LC120.Infrastructure.Interface.FileConversion
{
    /// <summary>
    /// Exception, die während der File-Konvertierung auftreten kann.
    /// </summary>
    [Serializable]
    public class FileConversionException : Exception
    {
        public FileConversionException() : base() { }
        public FileConversionException(string message) : base(message) { }
        public FileConversionException(string message, Exception innerException) :
            base(message, innerException) { }
        /// <summary>
        /// Used when the exception is deserialized; it restores the state that Exception saved.
        /// </summary>
        protected FileConversionException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
}
