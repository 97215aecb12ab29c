namespace Telvimex.LC120.InstrumentManager.Utilities
{
    using System;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Threading;
    using System.Windows.Threading;

    /// <summary>
    /// Runs delegates on the thread that created it, as <see cref="System.Windows.Threading.Dispatcher"/>
    /// does for the Instrument Manager's model and views: a call from another thread is handed to
    /// that thread's synchronization context (the Windows Forms message loop) and waited for; a
    /// call from the same thread, or for a thread without a message loop, runs at once.
    /// Mono's WindowsBase queues Dispatcher.Invoke work for a dispatcher loop that a Windows Forms
    /// program never runs, so the classes that marshal through a dispatcher use this one.
    /// </summary>
    public sealed class UiDispatcher
    {
        [ThreadStatic]
        private static UiDispatcher current;

        private readonly Thread thread;

        private SynchronizationContext context;

        private UiDispatcher()
        {
            this.thread = Thread.CurrentThread;
            this.context = SynchronizationContext.Current;
        }

        /// <summary>
        /// Gets the dispatcher of the calling thread, creating it on first use.
        /// </summary>
        public static UiDispatcher CurrentDispatcher
        {
            get
            {
                if (current == null)
                {
                    current = new UiDispatcher();
                }
                else if (current.context == null)
                {
                    // The thread may have got its message loop since the dispatcher was made.
                    current.context = SynchronizationContext.Current;
                }

                return current;
            }
        }

        /// <summary>
        /// Determines whether the calling thread is the dispatcher's thread.
        /// </summary>
        public bool CheckAccess()
        {
            return Thread.CurrentThread == this.thread;
        }

        /// <summary>
        /// Runs the delegate on the dispatcher's thread and waits for it; its exception, if any, is
        /// thrown to the caller.
        /// </summary>
        /// <param name="priority">Accepted for the callers' sake; calls run in the order they come.</param>
        /// <param name="method">A delegate without parameters.</param>
        /// <returns>The delegate's return value.</returns>
        public object Invoke(DispatcherPriority priority, Delegate method)
        {
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }

            if (this.CheckAccess() || this.context == null)
            {
                return Run(method);
            }

            object result = null;
            ExceptionDispatchInfo error = null;
            this.context.Send(
                state =>
                {
                    try
                    {
                        result = Run(method);
                    }
                    catch (Exception ex)
                    {
                        error = ExceptionDispatchInfo.Capture(ex);
                    }
                },
                null);
            if (error != null)
            {
                error.Throw();
            }

            return result;
        }

        private static object Run(Delegate method)
        {
            try
            {
                return method.DynamicInvoke();
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}
