using System;
using System.ComponentModel;

namespace Telvimex.LabCore.Dispatching
{
    /// <summary>
    /// Defines an interface for a dispatcher.
    /// </summary>
    public interface IUIDispatcher
    {
        /// <summary>
        /// Runs an asynchronous background operation.
        /// </summary>
        /// <param name="backgroundAction">The background action to perform.</param>
        /// <param name="uiCallback">The callback on the user interface thread after background action completion.</param>
        /// <param name="progressChanged">The progress notification callback.</param>
        /// <returns>The progress monitor.</returns>
        IBackgroundTask RunBackgroundOperation(Action backgroundAction, AsyncCompletedEventHandler uiCallback = null, ProgressChangedEventHandler progressChanged = null);

        /// <summary>
        /// Runes an background operation and returns the result to the uiThread.
        /// Typical sample usage to retrive large amounts of data in background query
        /// while not freezing the ui and reporitng the progress of background query.
        /// </summary>
        /// <param name="backgroundFunction">Function that represents the query work to be done.</param>
        /// <param name="uiCallback">Callback called on ui thread for giving back query result.</param>
        /// <param name="progressChanged">The progress notification callback.</param>
        /// <returns>The progress monitor.</returns>
        IBackgroundTask RunBackgroundQuery(Func<object> backgroundFunction, RunWorkerCompletedEventHandler uiCallback = null, ProgressChangedEventHandler progressChanged = null);

        /// <summary>
        /// Begins an asynchronous invocation of the given action on the UI thread.
        /// </summary>
        /// <param name="action">The action to perform.</param>
        void BeginInvoke(Action action);

        /// <summary>
        /// Invokes the given action synchronously on the UI thread.
        /// </summary>
        /// <param name="action">The action to perform.</param>
        void Invoke(Action action);

        /// <summary>
        /// Determines whether the calling thread is the user interface thread.
        /// </summary>
        bool CheckAccess();

        /// <summary>
        /// Invokes the method that returns value synchrounously.
        /// </summary>
        /// <typeparam name="T">Return type of the function.</typeparam>
        /// <param name="functionToExecute">Method to execute via Dispatcher.</param>
        /// <returns>Result of the function.</returns>
        T InvokeFunc<T>(Func<T> functionToExecute);
    }
}
