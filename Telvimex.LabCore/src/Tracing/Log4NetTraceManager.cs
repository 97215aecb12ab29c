using log4net;
using log4net.Repository.Hierarchy;

namespace Telvimex.LabCore.Tracing
{
    /// <summary>
    /// Is a Log4Net Trace Manager.
    /// </summary>
    public class Log4NetTraceManager : ITraceManager
    {
        /// <summary>
        /// Configures the trace manager with the specified category. This is the fallback setting if no dedicated source was matched.
        /// </summary>
        /// <param name="category">The category.</param>
        public void Configure(Category category)
        {
            var repositories = LogManager.GetAllRepositories();

            for (int i = 0; i < repositories.Length; i++)
            {
                // The repository threshold is lowered as well; otherwise it would still filter
                // events below the new logger levels.
                repositories[i].Threshold = Log4NetTracer.ConvertToLevel(category);

                // The cast assumes every repository is a log4net Hierarchy; another repository
                // type throws here.
                var hierachy = (Hierarchy)repositories[i];
                var loggers = hierachy.GetCurrentLoggers();
                for (int j = 0; j < loggers.Length; j++)
                {
                    ((Logger)loggers[j]).Level = Log4NetTracer.ConvertToLevel(category);
                }
            }

            // Sets the root logger level
            var h = (Hierarchy)LogManager.GetRepository();
            // Only the default repository's root is set, and loggers created later inherit from
            // it.
            var rootLogger = h.Root;
            rootLogger.Level = Log4NetTracer.ConvertToLevel(category);
        }

        /// <summary>
        /// Configures the trace manager with the specified category and a dedicated source.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="category">The category.</param>
        public void Configure(string source, Category category)
        {
            // GetLogger creates the logger when none exists yet, so a source can be configured
            // before its first use.
            var log = LogManager.GetLogger(source);
            // Anything that is not a Logger implementation is left unchanged without an error.
            var logger = log.Logger as Logger;
            if (logger != null)
            {
                logger.Level = Log4NetTracer.ConvertToLevel(category);
            }
        }
    }
}
