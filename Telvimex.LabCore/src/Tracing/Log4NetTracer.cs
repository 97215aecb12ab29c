/*
 * Sends trace entries to a log4net ILogger, mapping each Category to a log4net Level. The two
 * Write overloads that take a message build a TraceEntry and pass it to Write(TraceEntry), which
 * logs only when IsCategoryEnabled allows it. That check and the log call both get their level
 * from ConvertToLevel.
 */
namespace Telvimex.LabCore.Tracing
{
    using System;
    using System.Globalization;
    using global::log4net.Core;

    /// <summary>
    /// A tracer that writes to a log4net logger, the categories mapped to log4net levels.
    /// </summary>
    public class Log4NetTracer : ITracer
    {
        /// <summary>
        /// Passed to ILogger.Log as the stack boundary type, so log4net takes the frame that called
        /// into this class as the location of the event.
        /// </summary>
        private static readonly Type DeclaringType = typeof(Log4NetTracer);

        public Log4NetTracer(ILogger logger)
        {
            Guard.ArgumentIsNotNull(logger, "logger");

            Logger = logger;
        }

        public ILogger Logger { get; private set; }

        public void Write(Category category, string message, params object[] arguments)
        {
            Write(new TraceEntry(category, message, arguments));
        }

        public void Write(Category category, Exception exception, string message, params object[] arguments)
        {
            Write(new TraceEntry(category, exception, message, arguments));
        }

        public void Write(TraceEntry entry)
        {
            Guard.ArgumentIsNotNull(entry, "entry");

            if (IsCategoryEnabled(entry.Category))
            {
                Logger.Log(DeclaringType, ConvertToLevel(entry.Category), entry.Message, entry.Exception);
            }
        }

        public bool IsCategoryEnabled(Category category)
        {
            // Off is rejected before the logger is asked. It maps to Level.Off, the highest
            // log4net level, which a logger's threshold would otherwise let through.
            return category != Category.Off && Logger.IsEnabledFor(ConvertToLevel(category));
        }

        public static Level ConvertToLevel(Category category)
        {
            switch (category)
            {
                case Category.Debug:
                    return Level.Debug;
                case Category.Information:
                    return Level.Info;
                case Category.Warning:
                    return Level.Warn;
                case Category.Error:
                    return Level.Error;
                case Category.Off:
                    return Level.Off;
                default:
                    // Any value outside the five mapped ones, such as an integer cast to Category,
                    // throws here. Write(TraceEntry) and IsCategoryEnabled both reach this line.
                    throw new ArgumentOutOfRangeException("category", category, string.Format(CultureInfo.InvariantCulture, "Unknown category {0}.", category));
            }
        }
    }
}
