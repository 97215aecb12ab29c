using System;
using System.Runtime.Serialization;

namespace Telvimex.LabCore.UI.Renderer
{
    /// <summary>
    /// Represents errors that occur in the Shell.
    /// </summary>
    [Serializable]
    public class ShellException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShellException"/> class.
        /// </summary>
        public ShellException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShellException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ShellException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShellException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public ShellException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShellException"/> class.
        /// </summary>
        /// <param name="serializationInfo">The serialization info.</param>
        /// <param name="streamingContext">The streaming context.</param>
        protected ShellException(
            SerializationInfo serializationInfo,
            StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
