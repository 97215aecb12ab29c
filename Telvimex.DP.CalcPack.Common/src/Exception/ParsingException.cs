namespace Telvimex.DP.CalcPack.Common.Exception
{
    using System;
    using System.Runtime.Serialization;
    using System.Text;

    /// <summary>
    /// The file name is held only in memory; the serialization constructor does not restore it.
    /// </summary>
    [Serializable]
    public class ParsingException : Exception
    {
        /// <summary>
        /// This message is used when no text is given, as in the file-name-only constructor.
        /// </summary>
        private const string DefaultMessage = "The system cannot parse the file";
        private string FileName { get; set; }

        /// <summary>
        /// Gets the Message for the ParsingException that also contains the Message of the InnerException if InnerException is not null.
        /// </summary>
        public override string Message
        {
            get
            {
                // The inner message is appended to the text, for example "The system cannot parse
                // the file - <inner message>".
                var stringBuilder = new StringBuilder(base.Message);

                if (this.InnerException != null)
                {
                    stringBuilder.Append(" - " + this.InnerException.Message);
                }

                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParsingException"/> class.
        /// Initializes a new instance of the <see cref="ParsingException"/> class.
        /// </summary>
        public ParsingException()
        {
        }

        public ParsingException(string message, Exception inner)
            : base(message, inner)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParsingException"/> class.
        /// Initializes a new instance of the <see cref="ParsingException"/> class. Initializes a new instance of the <see cref="ParsingException"/> class.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        public ParsingException(string fileName)
            : this(DefaultMessage, null, fileName)
        {
        }

        /// <summary>
        /// Used inside this assembly when a custom message and file name are given without an inner
        /// exception.
        /// </summary>
        internal ParsingException(string message, string filename)
            : this(message, null, filename)
        {
        }

        internal ParsingException(Exception innerException, string filename)
            : this(DefaultMessage, innerException, filename)
        {
        }

        /// <summary>
        /// All the constructors that take a file name end up here.
        /// </summary>
        public ParsingException(string message, Exception innerException, string fileName)
            : base(message, innerException)
        {
            this.FileName = fileName;
        }

        protected ParsingException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
