using System;

using Telvimex.LabCore.Dispatching;

namespace Telvimex.LabCore.Events
{
    /// <summary>
    /// Delivers each matching payload through the dispatcher's DispatchSync instead of invoking the
    /// action directly on the publishing thread.
    /// </summary>
    public class DispatcherSyncEventSubscription<TPayload> : EventSubscription<TPayload>
    {
        public DispatcherSyncEventSubscription(IDelegateReference actionReference, IDelegateReference filterReference, IDispatcher dispatcher)
            : base(actionReference, filterReference)
        {
            // Required here because every invocation goes through it.
            Guard.ArgumentIsNotNull(dispatcher, "dispatcher");

            this.Dispatcher = dispatcher;
        }

        protected IDispatcher Dispatcher { get; private set; }
        
        /// <summary>
        /// Invokes the specified action synchronously on the dispatcher.
        /// </summary>
        /// <param name="action">The action to be invoked.</param>
        /// <param name="argument">The argument.</param>
        protected override void InvokeAction(Action<TPayload> action, TPayload argument)
        {
            Guard.ArgumentIsNotNull(action, "action");

            Dispatcher.DispatchSync(action, argument);
        }
    }
}
