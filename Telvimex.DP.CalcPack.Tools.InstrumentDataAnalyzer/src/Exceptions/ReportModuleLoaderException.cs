using System;
using System.Runtime.Serialization;

namespace Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Exceptions {
    /// <summary>
    /// Custom exception for ReportModuleLoader.
    /// </summary>
    [Serializable]
    public class ReportModuleLoaderException : Exception {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ReportModuleLoaderException() : base() { 
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="errorMessage">Error message.</param>
        public ReportModuleLoaderException(string errorMessage) : base(errorMessage) {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="errorMessage">Error message.</param>
        /// <param name="innerEx">Inner exception.</param>
        public ReportModuleLoaderException(string errorMessage, Exception innerEx)
            : base(errorMessage, innerEx) {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected ReportModuleLoaderException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
    }
}
