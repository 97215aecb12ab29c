using System;
using System.Runtime.Serialization;

namespace Telvimex.DP.CalcPack.Tools.Algorithm.Control.Exceptions
{
    /// <summary>
    /// Thrown when the process module to be loaded from an algorithm library is not found.
    /// </summary>
    [Serializable]
   public class ProcessModuleNotFoundException : Exception
   {
        public ProcessModuleNotFoundException() { }

        public ProcessModuleNotFoundException(string ex, Exception inner) : base(ex, inner) { }

        public ProcessModuleNotFoundException(string ex) : base(ex) { }

        /// <summary>
        /// The exception that is thrown when a serialization or deserialization operation fails. 
        /// </summary>
        protected ProcessModuleNotFoundException(
        SerializationInfo info,
        StreamingContext context) : 
        base(info, context) { }

        /// <summary>
        /// Initializes a new instance of the ProcessModuleNotFoundException class with a reference to the process module not found and a specified error message.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="errorMessage"></param>
        public ProcessModuleNotFoundException(string name, string errorMessage)
            : base(errorMessage)
        {
            // Stays null when any other constructor is used.
            Name = name;
        }

        /// <summary>
        /// This method is declared virtual, not override, so it hides Exception.GetObjectData; it
        /// runs only when called through this type, not through the ISerializable interface.
        /// </summary>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Name", this.Name);
        }

        /// <summary>
        /// Gets the name of the process module not found.
        /// </summary>
        public string Name { get; private set; }
    }

}
