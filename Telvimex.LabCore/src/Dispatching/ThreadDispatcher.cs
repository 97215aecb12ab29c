/*
 * Gives code one owning thread to run on and a way to do work off it. ThreadDispatcher wraps the
 * WPF Dispatcher of one thread. Its synchronous calls run inline when already on that thread and
 * otherwise block on Dispatcher.Invoke, while its asynchronous calls always queue. Background
 * operations and queries wrap a BackgroundWorker in a BackgroundTask, hook up the callbacks, and
 * start it through Invoke on the owning thread. UIDispatcher holds one lazily created
 * ThreadDispatcher for the application's dispatcher, or else for the first caller's thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace Telvimex.LabCore.Dispatching
{
    /// <summary>
    /// Dispatches to the thread that created it (through its WPF dispatcher) and runs background
    /// work on the thread pool, reporting back to that thread.
    /// </summary>
    public class ThreadDispatcher : IDispatcher
    {
        private readonly Dispatcher dispatcher;

        /// <summary>
        /// Binds to the calling thread's dispatcher; WPF creates one for the thread if it has none.
        /// </summary>
        public ThreadDispatcher()
            : this(Dispatcher.CurrentDispatcher)
        {
        }

        public ThreadDispatcher(Dispatcher dispatcher)
        {
            Guard.ArgumentIsNotNull(dispatcher, "dispatcher");

            this.dispatcher = dispatcher;
        }

        public void DispatchSync(Delegate method, object argument)
        {
            Guard.ArgumentIsNotNull(method, "method");

            // On the owning thread the method runs at once through DynamicInvoke, which wraps any
            // exception in a TargetInvocationException; elsewhere the caller blocks until the
            // owning thread has run it.
            if (CheckAccess())
            {
                method.DynamicInvoke(argument);
            }
            else
            {
                dispatcher.Invoke(method, argument);
            }
        }

        public void DispatchAsync(Delegate method, object argument)
        {
            Guard.ArgumentIsNotNull(method, "method");

            // Always queued, even when called on the owning thread, and returns without waiting.
            dispatcher.BeginInvoke(method, argument);
        }

        public IBackgroundTask RunBackgroundOperation(Action backgroundAction, AsyncCompletedEventHandler uiCallback = null, ProgressChangedEventHandler progressChanged = null)
        {
            Guard.ArgumentIsNotNull(backgroundAction, "backgroundAction");

            // Adapts the action to the query form by returning null as its result.
            var task = new BackgroundTask(() => { backgroundAction(); return null; });
            if (uiCallback != null)
            {
                // Rebuilds the worker's completed arguments as AsyncCompletedEventArgs, keeping
                // error, cancellation and user state but not the null result.
                task.Completed += (s, e) => uiCallback(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }

            return Start(task, progressChanged);
        }

        public IBackgroundTask RunBackgroundQuery(Func<object> backgroundFunction, RunWorkerCompletedEventHandler uiCallback = null, ProgressChangedEventHandler progressChanged = null)
        {
            Guard.ArgumentIsNotNull(backgroundFunction, "backgroundFunction");

            var task = new BackgroundTask(backgroundFunction);
            if (uiCallback != null)
            {
                task.Completed += uiCallback;
            }

            return Start(task, progressChanged);
        }

        public void BeginInvoke(Action action)
        {
            Guard.ArgumentIsNotNull(action, "action");

            dispatcher.BeginInvoke(action);
        }

        public void Invoke(Action action)
        {
            Guard.ArgumentIsNotNull(action, "action");

            if (CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }

        public bool CheckAccess()
        {
            return dispatcher.CheckAccess();
        }

        public T InvokeFunc<T>(Func<T> functionToExecute)
        {
            Guard.ArgumentIsNotNull(functionToExecute, "functionToExecute");

            // Like Invoke: inline on the owning thread, otherwise a blocking Dispatcher.Invoke
            // that returns the function's value.
            return CheckAccess() ? functionToExecute() : dispatcher.Invoke(functionToExecute);
        }

        private IBackgroundTask Start(BackgroundTask task, ProgressChangedEventHandler progressChanged)
        {
            if (progressChanged != null)
            {
                task.ProgressChanged += progressChanged;
            }

            // Calls RunWorkerAsync on the owning thread, so the worker's ProgressChanged and
            // Completed events come back to that thread.
            Invoke(() => task.Start(null));
            return task;
        }

        /// <summary>
        /// A background task on a <see cref="BackgroundWorker"/>: its events come on the thread
        /// that started it.
        /// </summary>
        private sealed class BackgroundTask : IBackgroundTask
        {
            /// <summary>
            /// Cancellation is enabled so that Cancel can call CancelAsync without an
            /// InvalidOperationException.
            /// </summary>
            private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

            public BackgroundTask(Func<object> work)
            {
                // The value the work returns becomes Result of the completed arguments; an
                // exception thrown by the work appears as their Error instead.
                worker.DoWork += (s, e) => e.Result = work();
                worker.ProgressChanged += (s, e) => ProgressChanged?.Invoke(this, e);
                worker.RunWorkerCompleted += (s, e) => Completed?.Invoke(this, e);
            }

            public event EventHandler Starting;

            public event ProgressChangedEventHandler ProgressChanged;

            public event RunWorkerCompletedEventHandler Completed;

            public bool IsBusy
            {
                get { return worker.IsBusy; }
            }

            public bool CancellationPending
            {
                get { return worker.CancellationPending; }
            }

            public void Start(object userState)
            {
                // Starting is raised before the worker starts; RunWorkerAsync throws if the worker
                // is still busy from an earlier Start.
                Starting?.Invoke(this, EventArgs.Empty);
                worker.RunWorkerAsync(userState);
            }

            public void Cancel()
            {
                // CancelAsync only sets CancellationPending; the running work is not stopped.
                worker.CancelAsync();
            }
        }
    }

    /// <summary>
    /// The dispatcher of the user interface thread: the application's, or else that of the thread
    /// that first asks for it.
    /// </summary>
    public static class UIDispatcher
    {
        /// <summary>
        /// Created on first use and then kept. Application.Current is checked only at that moment,
        /// so without an application the first caller's thread is the one used.
        /// </summary>
        private static readonly Lazy<IDispatcher> LazyInstance = new Lazy<IDispatcher>(() =>
            new ThreadDispatcher(System.Windows.Application.Current != null ? System.Windows.Application.Current.Dispatcher : Dispatcher.CurrentDispatcher));

        public static IDispatcher Instance
        {
            get { return LazyInstance.Value; }
        }
    }
}
