namespace Telvimex.LabCore.Tracing
{
    using System.Diagnostics;

    /// <summary>
    /// An extension for providing the .NET TraceListener
    /// base object with an ITracer for tracing.
    /// </summary>
    public class TracerTraceListener : TraceListener
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TracerTraceListener"/> class.
        /// </summary>
        public TracerTraceListener()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TracerTraceListener"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public TracerTraceListener(string name)
            : base(name)
        {
        }

        /// <summary>
        /// When overridden in a derived class, writes trace information, a data object and event information to the listener specific output.
        /// </summary>
        /// <param name="eventCache">A <see cref="T:System.Diagnostics.TraceEventCache"></see> object that contains the current process ID, thread ID, and stack trace information.</param>
        /// <param name="source">A name used to identify the output, typically the name of the application that generated the trace event.</param>
        /// <param name="eventType">One of the <see cref="T:System.Diagnostics.TraceEventType"></see> values specifying the type of event that has caused the trace.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="format">A format string that contains zero or more format items, which correspond to objects in the <paramref name="args"></paramref> array.</param>
        /// <param name="args">An object array containing zero or more objects to format.</param>
        public override void TraceEvent(TraceEventCache eventCache, string source,
            TraceEventType eventType, int id, string format, params object[] args)
        {
            // The filter is consulted here because these overrides replace the base implementation
            // that would otherwise apply it.
            if (Filter == null || Filter.ShouldTrace(eventCache, source, eventType, id, format, args, null, null))
            {
                TraceEventCore(source, eventType, format, args);
            }
        }

        /// <summary>
        /// When overridden in a derived class, writes trace information, a message, and event information to the listener specific output.
        /// </summary>
        /// <param name="eventCache">A <see cref="T:System.Diagnostics.TraceEventCache"></see> object that contains the current process ID, thread ID, and stack trace information.</param>
        /// <param name="source">A name used to identify the output, typically the name of the application that generated the trace event.</param>
        /// <param name="eventType">One of the <see cref="T:System.Diagnostics.TraceEventType"></see> values specifying the type of event that has caused the trace.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="message">A message to write.</param>
        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            if (Filter == null || Filter.ShouldTrace(eventCache, source, eventType, id, message, null, null, null))
            {
                TraceEventCore(source, eventType, message);
            }
        }

        /// <summary>
        /// Writes the value of the object's ToString method to the listener you create when you implement the TraceListener class.
        /// </summary>
        /// <param name="message">The message.</param>
        public override void Write(string message)
        {
            // Write is sent to WriteLine, so partial writes become separate entries rather than
            // being joined into a single line.
            WriteLine(message);
        }

        /// <summary>
        /// When overridden in a derived class, writes a message to the listener you create in the derived class, followed by a line terminator.
        /// </summary>
        /// <param name="message">The message.</param>
        public override void WriteLine(string message)
        {
            // Untyped writes are logged under a tracer named after this listener type, at debug
            // level.
            TraceEventCore(GetType().Name, TraceEventType.Verbose, message);
        }

        /// <summary>
        /// Gets whether this listener is thread safe.
        /// </summary>
        public override bool IsThreadSafe
        {
            // We're using a tracer so we are always thread safe
            get
            {
                // Thread safety depends on the tracers that the active factory returns; this
                // listener keeps no state of its own.
                return true;
            }
        }

        private static void TraceEventCore(string source, TraceEventType eventType, string formatOrMessage, params object[] args)
        {
            // A tracer is created for every event, named by the trace source, so each source maps
            // onto its own logger name.
            ITracer tracer = Tracer.Create(source);
            tracer.Write(ConvertToCategory(eventType), formatOrMessage, args);
        }

        private static Category ConvertToCategory(TraceEventType eventType)
        {
            switch (eventType)
            {
                case TraceEventType.Critical:
                case TraceEventType.Error:
                    return Category.Error;
                case TraceEventType.Warning:
                    return Category.Warning;
                case TraceEventType.Information:
                    return Category.Information;
                case TraceEventType.Verbose:
                    return Category.Debug;
                // Start, stop, suspend, resume and transfer activity events are all logged at
                // debug level.
                default:
                    return Category.Debug;
            }
        }
    }
}
