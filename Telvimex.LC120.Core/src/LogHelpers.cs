/*
 * Reads the whole current log file written by log4net and returns its text, or null. The method
 * first flushes buffering appenders, then takes the file path from the first file appender in the
 * default repository, then opens that file for shared reading. Each failure along the way is
 * logged through this class's own logger rather than thrown, so callers only need to check for
 * null.
 */
namespace Telvimex.LC120.Core
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Security;
    using log4net;
    using log4net.Appender;
    using log4net.Repository;

    /// <summary>
    /// Allows to read current log file data stored by log4net.
    /// </summary>
    public static class LogHelpers
    {
        /// <summary>The logger.</summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(LogHelpers));

        /// <summary>
        /// Gets the current log file content.
        /// Puts lock on log file while reading.
        /// Assumes log file is the file created by first file appender in log4net configuration.
        /// </summary>
        /// <returns>
        /// The content of the current log file, or null in case of error.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "Suppressed to preserve readability. Trying to dispose FileStream for the second time is not a problem.")]
        public static string GetCurrentLogContent()
        {
            // Buffered events are pushed to their targets first, so the file content includes
            // entries logged just before this call.
            LogHelpers.FlushLog();

            string logFilePath = LogHelpers.GetLogFilePath();

            // A null path means the repository or a file appender was missing; GetLogFilePath has
            // already logged which.
            if (logFilePath != null)
            {
                try
                {
                    // FileShare.ReadWrite allows the open while the appender still holds the file
                    // with write access; a stricter share mode would be refused by the operating
                    // system in that case.
                    using (FileStream fileStream = new FileStream(logFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        try
                        {
                            using (StreamReader reader = new StreamReader(fileStream))
                            {
                                try
                                {
                                    // Returning from inside the using blocks still disposes both
                                    // the reader and the file stream.
                                    return reader.ReadToEnd();
                                }
                                catch (OutOfMemoryException e)
                                {
                                    LogHelpers.log.Error("Not enough memory to read log file.", e);
                                }
                                catch (IOException e)
                                {
                                    LogHelpers.log.Error("Unable to read log file.", e);
                                }
                            }
                        }
                        catch (ArgumentException e)
                        {
                            LogHelpers.log.Error("Error while creating log file stream.", e);
                        }
                    }
                }
                catch (ArgumentException e)
                {
                    LogHelpers.log.Error(e);
                }
                catch (NotSupportedException e)
                {
                    LogHelpers.log.Error(e);
                }
                catch (SecurityException e)
                {
                    LogHelpers.log.Error(e);
                }
                catch (FileNotFoundException e)
                {
                    // FileNotFoundException derives from IOException, so this clause has to come
                    // before the IOException clause to get its own message.
                    LogHelpers.log.Error("Log file was not found.", e);
                }
                catch (IOException e)
                {
                    LogHelpers.log.Error("Log file reading error.", e);
                }
            }
            else
            {
                LogHelpers.log.Error("Unable to read log file - log file path not available.");
            }

            // Reached only after an error has been logged on one of the paths above.
            return null;
        }

        /// <summary>
        /// Flushes appenders for which this operation is available.
        /// </summary>
        private static void FlushLog()
        {
            ILoggerRepository repository = LogManager.GetRepository();

            if (repository != null)
            {
                foreach (IAppender appender in repository.GetAppenders())
                {
                    // Only buffering appenders hold unwritten events; other appender types are
                    // skipped.
                    BufferingAppenderSkeleton buffer = appender as BufferingAppenderSkeleton;

                    if (buffer != null)
                    {
                        buffer.Flush();
                    }
                }
            }
            else
            {
                LogHelpers.log.Error("Unable to flush log appenders - reposigory is not available.");
            }
        }

        /// <summary>
        /// Gets the log file path.
        /// </summary>
        /// <returns>The path.</returns>
        private static string GetLogFilePath()
        {
            ILoggerRepository repository = LogManager.GetRepository();
            if (repository != null)
            {
                // Appenders are taken in repository order and the first FileAppender wins; derived
                // types such as RollingFileAppender also match, so with several file appenders the
                // log that gets read depends on configuration order.
                FileAppender fileAppender = repository.GetAppenders().OfType<FileAppender>().FirstOrDefault();
                if (fileAppender != null)
                {
                    // File holds the path the appender writes to, which is then opened by
                    // GetCurrentLogContent.
                    return fileAppender.File;
                }
                else
                {
                    LogHelpers.log.Error("Unable to get log file path - no file appender is available.");
                }
            }
            else
            {
                LogHelpers.log.Error("Unable to get log file path - repository is not available.");
            }

            return null;
        }
    }
}
