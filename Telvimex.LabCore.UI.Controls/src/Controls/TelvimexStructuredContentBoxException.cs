using System;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    ///     Some exception class for handling top-level exceptions that could not be
    ///     published by the corresponding host context.
    /// </summary>
    public class TelvimexStructuredContentBoxException : Exception
    {
        #region Construction and Finalization

        /// <summary>
        ///     Initializes a new instance of the TelvimexStructuredContentBoxException class.
        /// </summary>
        public TelvimexStructuredContentBoxException()
            : base("A Telvimex structured content box exception occurred - no more details are available.")
        {
        }

        /// <summary>
        ///     Initializes a new instance of the TelvimexStructuredContentBoxException class
        ///     with the specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public TelvimexStructuredContentBoxException(string message)
            : base(message)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the TelvimexStructuredContentBoxException class
        ///     with the specified error message and a reference to the inner exception that is the cause
        ///     of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public TelvimexStructuredContentBoxException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion
    }
}
