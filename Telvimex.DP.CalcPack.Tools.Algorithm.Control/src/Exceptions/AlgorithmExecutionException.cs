using System;
using System.Runtime.Serialization;

namespace Telvimex.DP.CalcPack.Tools.Algorithm.Control.Exceptions
{
	/// <summary>
	/// Exception thrown if an algorithm could not be executed.
	/// </summary>
	[Serializable]
    public class AlgorithmExecutionException : Exception
    {
		/// <summary>
		/// Constructor
		/// </summary>
        public AlgorithmExecutionException()
        {
        }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">The error message</param>
        public AlgorithmExecutionException(string message)
            : base(message)
        {
        }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">The name of the algorithm</param>
		/// <param name="innerException">The inner exception</param>
        public AlgorithmExecutionException(String name, Exception innerException)
            : base("Algorithm " + name + " could not execute properly.", innerException)
        {
        }

        /// <summary>
        /// The exception that is thrown when a serialization or deserialization operation fails. 
        /// </summary>
        protected AlgorithmExecutionException(
        SerializationInfo info,
        StreamingContext context) : base(info, context) { }

    }

}
