namespace Telvimex.LabCore.Tracing {
    using System.Collections.ObjectModel;

    /// <summary>
    /// This interface describes the methods that are available to be performed on a 
    /// trace file in a read-only capacity.
    /// </summary>
    public interface ITraceReader {
        #region Properties

        /// <summary>
        /// Gets or sets the location of the trace file being read.
        /// </summary>
        string TraceLocation { get; set; }

        /// <summary>
        /// Gets the size of the data in the trace file. This property is valid after each call to ReadTrace, but is also
        /// updated after each found event when calling ReadTraceLive
        /// </summary>
        long DataSize { get; }

        /// <summary>
        /// Gets the collection of read trace entries.
        /// </summary>
        Collection<TraceReadEntry> TraceEntries { get; }

        /// <summary>
        /// Gets the collection of column header (or source id) that are being traced.
        /// </summary>
        Collection<string> TraceHeaders { get; }
        #endregion

        #region Methods

        /// <summary>
        /// Reads the entire trace log at the given trace location setting the trace location,
        /// loads that into the traces, detects new traces, and closes the files.
        /// </summary>
        /// <param name="traceLocation">The location of the trace file.</param>
        void ReadTrace(string traceLocation);

        /// <summary>
        /// Reads only new trace information since the last call to ReadTrace.
        /// </summary>
        void ReadTraceUpdates();
        #endregion
    }
}
