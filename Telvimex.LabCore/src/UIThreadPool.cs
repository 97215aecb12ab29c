namespace Telvimex.LabCore
{
    using System.Globalization;
    using System.Threading;
    using Security;

    /// <summary>
    /// CultureInfo-Aware implementation of thread pool processing.  UI elements can utilize this to retain culture on each thread.
    /// </summary>
    public static class UIThreadPool
    {
        /// <summary>
        /// CultureInfo-Aware implementation of thread pool processing.  UI elements can utilize this to retain culture on each thread.
        /// </summary>
        /// <param name="callback">The callback to be invoked on the thread unit of work.</param>
        /// <param name="state">The state to be passed in.</param>
        /// <returns>A value of true if the work item was successfully queued; otherwise, false.</returns>
        public static bool QueueUserWorkItem(WaitCallback callback, object state)
        {
            return ThreadPool.QueueUserWorkItem(s =>
                    {
                        // The pool thread's previous culture is restored afterwards, so a reused
                        // thread does not carry this culture into unrelated work.
                        CultureInfo currentCulture = Thread.CurrentThread.CurrentUICulture;

                        try
                        {
                            // The culture is read when the item runs, not when it is queued, so a
                            // change made in between takes effect.
                            Thread.CurrentThread.CurrentUICulture = PersonalSettingsManager.CurrentUICulture;
                            callback(s);
                        }
                        finally
                        {
                            Thread.CurrentThread.CurrentUICulture = currentCulture;
                        }
                    }, 
                    state);
        }

        /// <summary>
        /// CultureInfo-Aware implementation of thread pool processing.  UI elements can utilize this to retain culture on each thread.
        /// </summary>
        /// <param name="callback">The callback to be invoked on the thread unit of work.</param>
        /// <returns>A value of true if the work item was successfully queued; otherwise, false.</returns>
        public static bool QueueUserWorkItem(WaitCallback callback)
        {
            return ThreadPool.QueueUserWorkItem(s =>
            {
                CultureInfo currentCulture = Thread.CurrentThread.CurrentUICulture;

                try
                {
                    Thread.CurrentThread.CurrentUICulture = PersonalSettingsManager.CurrentUICulture;
                    callback(s);
                }
                finally
                {
                    Thread.CurrentThread.CurrentUICulture = currentCulture;
                }
            });
        }
    }
}
