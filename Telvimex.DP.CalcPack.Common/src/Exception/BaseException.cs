namespace Telvimex.DP.CalcPack.Common.Exception
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    /// <summary>
    /// Base exception that carries an error location id, which survives serialization. SessionId is
    /// not serialized.
    /// </summary>
    [Serializable, ComVisible(true)]
    public class BaseException : Exception
    {
        public BaseException()
        { }

        public BaseException(string message, Exception execption)
            : base(message, execption)
        { }

        protected BaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key must match the one written in GetObjectData; otherwise deserialization
            // fails.
            this.ErrorLocationId = (string) info.GetValue("_errorLocationId", typeof (string));
        }

        /// <summary>
        /// Sets the location id only; the message stays the framework default.
        /// </summary>
        public BaseException(string errorLocationId)
        {
            this.ErrorLocationId = errorLocationId;
        }

        public BaseException(string errorLocationId, string message)
            : base(message)
        {
            this.ErrorLocationId = errorLocationId;
        }

        public BaseException(string errorLocationId, string message, Exception innerException)
            : base(message, innerException)
        {
            this.ErrorLocationId = errorLocationId;
        }

        /// <summary>
        /// Helper to fill the exception object with the necessary informations
        /// </summary>
        public string SessionId { get; set; }
        
        /// <summary>
        /// public property for the ErrorLocationId
        /// </summary>
        public string ErrorLocationId { get; set; }
       

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The location id is written before the base data, under the same key that the
            // serialization constructor reads.
            if (info == null)
                throw new ArgumentNullException("info");

            info.AddValue("_errorLocationId", ErrorLocationId, typeof(string));
            base.GetObjectData(info, context);
        }
    }
}
