/*
 * Exception raised when a native HRM library call returns a nonzero code; its message carries that
 * code, the module, the line and the call UID.
 */
namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    using System;
    using System.Runtime.Serialization;


    [Serializable]
    public class HrmCalculationException : Exception
    {
        public HrmCalculationException()
        {
        }


        public HrmCalculationException(string message)
            : base(message)
        {
        }


        public HrmCalculationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }


        /// <summary>
        /// Lets the serializable exception be rebuilt from serialized data.
        /// </summary>
        protected HrmCalculationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
