namespace Telvimex.LC120.Infrastructure.Common.Analysis
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Security.Permissions;
    using System.Xml.Serialization;

    using Telvimex.LC120.ControlKit;
    using Telvimex.LC120.Infrastructure.Interface;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;
    using Microsoft.Practices.CompositeUI;

    /// <summary>
    /// The data model building exception is a general exception that relates to errors
    /// occurring during data model building. Any other exceptions occurring during
    /// this operation should be wrapped into this one.
    /// </summary>
    [Serializable]
    public class DataModelBuildingException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:System.Exception"/> class.
        /// </summary>
        public DataModelBuildingException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:System.Exception"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public DataModelBuildingException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:System.Exception"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
        public DataModelBuildingException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataModelBuildingException"/> class.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized data associated with this exception.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected DataModelBuildingException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
