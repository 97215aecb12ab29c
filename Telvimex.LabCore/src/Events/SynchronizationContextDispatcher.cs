/*
 * Runs delegates on a given SynchronizationContext. DispatchSync hands the call to Send and
 * DispatchAsync hands it to Post; each wraps the delegate and its argument in a callback closure.
 * Every IUIDispatcher member throws NotSupportedException, so only the IDispatcher half of the
 * class can be used.
 */
using System;
using System.ComponentModel;
using System.Threading;

using Telvimex.LabCore.Dispatching;

namespace Telvimex.LabCore.Events
{
    public class SynchronizationContextDispatcher : IDispatcher, IUIDispatcher
    {
        /// <summary>
        /// Context to be used in this <see cref="IDispatcher">IDispatcher</see> instance.
        /// This is passed into the constructor.
        /// </summary>
        private SynchronizationContext context;

        /// <summary>
        /// The context must be non-null, and every dispatch for the lifetime of this object goes to
        /// it.
        /// </summary>
        public SynchronizationContextDispatcher(SynchronizationContext context)
        {
            Guard.ArgumentIsNotNull(context, "context");

            this.context = context;
        }

        public void DispatchSync(Delegate method, object argument)
        {
            Guard.ArgumentIsNotNull(method, "method");

            // The argument is captured by the closure, so the state passed to Send is null.
            // DynamicInvoke wraps any exception thrown by the target in a
            // TargetInvocationException.
            SendOrPostCallback topMethod = (state) => method.DynamicInvoke(argument);

            // Send returns only after the callback has run on the context.
            context.Send(topMethod, null);
        }

        public void DispatchAsync(Delegate method, object argument)
        {
            Guard.ArgumentIsNotNull(method, "method");

            SendOrPostCallback topMethod = (state) =>
                method.DynamicInvoke(argument);

            // Post queues the callback and returns without waiting for it to run.
            context.Post(topMethod, null);
        }

        #region IUIDispatcher members...
        public IBackgroundTask RunBackgroundOperation(Action backgroundAction, AsyncCompletedEventHandler uiCallback = null, ProgressChangedEventHandler progressChanged = null)
        {
            throw new NotSupportedException();
        }

        public IBackgroundTask RunBackgroundQuery(Func<object> backgroundFunction, RunWorkerCompletedEventHandler uiCallback = null, ProgressChangedEventHandler progressChanged = null)
        {
            throw new NotSupportedException();
        }

        public void BeginInvoke(Action action)
        {
            throw new NotSupportedException();
        }

        public void Invoke(Action action)
        {
            throw new NotSupportedException();
        }

        public bool CheckAccess()
        {
            throw new NotSupportedException();
        }

        public T InvokeFunc<T>(Func<T> functionToExecute)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
