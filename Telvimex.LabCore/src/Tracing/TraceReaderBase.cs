namespace Telvimex.LabCore.Tracing
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Base of trace readers: where the trace is, how much of it was read, its entries and headers.
    /// </summary>
    public abstract class TraceReaderBase : ITraceReader
    {
        protected TraceReaderBase()
        {
            TraceEntries = new Collection<TraceReadEntry>();
            TraceHeaders = new Collection<string>();
        }

        public string TraceLocation { get; set; }

        public long DataSize { get; protected set; }

        public Collection<TraceReadEntry> TraceEntries { get; private set; }

        public Collection<string> TraceHeaders { get; private set; }

        public abstract void ReadTrace(string traceLocation);

        public abstract void ReadTraceUpdates();
    }

    /// <summary>
    /// The trace reader used while none is configured: it reads nothing.
    /// </summary>
    public class EmptyTraceReader : TraceReaderBase
    {
        public override void ReadTrace(string traceLocation)
        {
        }

        public override void ReadTraceUpdates()
        {
        }
    }
}
