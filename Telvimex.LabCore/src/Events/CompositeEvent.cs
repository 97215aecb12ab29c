/*
 * Generic publish/subscribe event whose subscribers choose the thread their handler runs on. Every
 * Subscribe overload funnels into the four-argument one. That overload wraps the action and an
 * optional filter in DelegateReference objects, picks a subscription class from the ThreadOption,
 * and registers it through the base class's InternalSubscribe. Publish passes the payload to the
 * base class's InternalPublish. The dispatcher and exception handler given to the constructor are
 * stored once and handed to the dispatcher and background subscriptions created later.
 */
using System;
using Telvimex.LabCore.Dispatching;

namespace Telvimex.LabCore.Events
{
    /// <summary>
    /// The generic implementation of <see cref="ICompositeEvent{TPayload}"/> that publishes the Composite event.
    /// </summary>
    /// <typeparam name="TPayload">The type of message that will be sent to subscribers.</typeparam>
    public class CompositeEvent<TPayload> : EventBase<TPayload>, ICompositeEvent<TPayload>
    {
        /// <summary>
        /// Initializes a new instance of <see cref="CompositeEvent{TPayload}"/> class.
        /// </summary>
        /// <param name="dispatcher">the wpf dispatcher for the ui thread</param>
        /// <param name="exceptionHandler">An IExceptionHandler on which exceptions thrown during notificaation will be handled.</param>
        public CompositeEvent(IDispatcher dispatcher, IExceptionHandler exceptionHandler)
        {
            // Both dependencies are checked at construction, before any subscription can be
            // created with them.
            Guard.ArgumentIsNotNull(dispatcher, "dispatcher");
            Guard.ArgumentIsNotNull(exceptionHandler, "exceptionHandler");
            
            this.Dispatcher = dispatcher;
            this.ExceptionHandler = exceptionHandler;
        }

        protected IDispatcher Dispatcher { get; private set; }
        protected IExceptionHandler ExceptionHandler { get; private set; }

        /// <summary>
        /// Virtual so derived events can change publishing; by default it lets an
        /// AggregateException from failing subscribers propagate to the caller.
        /// </summary>
        public virtual void Publish(TPayload argument)
        {
            this.InternalPublish(argument);
        }

        /// <summary>
        /// The shorter overloads fill in the defaults: no filter, ThreadOption.Publisher and
        /// keepReferenceAlive false.
        /// </summary>
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return this.Subscribe(action, null, ThreadOption.Publisher, false);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, Func<TPayload, bool> filter)
        {
            return this.Subscribe(action, filter, ThreadOption.Publisher, false);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            return this.Subscribe(action, null, threadOption, false);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepReferenceAlive)
        {
            return this.Subscribe(action, null, threadOption, keepReferenceAlive);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, Func<TPayload, bool> filter, ThreadOption threadOption)
        {
            return this.Subscribe(action, filter, threadOption, false);
        }

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, Func<TPayload, bool> filter, ThreadOption threadOption, bool keepReferenceAlive)
        {
            // Only the action is required; a null filter is replaced below rather than rejected.
            Guard.ArgumentIsNotNull(action, "action");

            IDelegateReference actionReference = new DelegateReference(action, keepReferenceAlive);
            IDelegateReference filterReference;
            if (filter != null)
            {
                filterReference = new DelegateReference(filter, keepReferenceAlive);        
            }
            else
            {
                // With no filter, an accept-everything lambda is used so every subscription has a
                // filter; it gets keepReferenceAlive true because nothing outside this
                // subscription holds that lambda.
                filterReference = new DelegateReference(new Func<TPayload, bool>(argument => true), true);        
            }

            IEventSubscription<TPayload> subscription = null;

            // Background subscriptions get the exception handler and both dispatcher options get
            // the dispatcher; Publisher and any unlisted value fall to a plain EventSubscription.
            switch (threadOption)
            {
                case ThreadOption.Background:
                    subscription = new BackgroundEventSubscription<TPayload>(actionReference, filterReference, this.ExceptionHandler);
                    break;
                case ThreadOption.DispatcherSynchronous:
                    subscription = new DispatcherSyncEventSubscription<TPayload>(actionReference, filterReference, this.Dispatcher);
                    break;
                case ThreadOption.DispatcherAsynchronous:
                    subscription = new DispatcherAsyncEventSubscription<TPayload>(actionReference, filterReference, this.Dispatcher);
                    break;
                case ThreadOption.Publisher:
                default:
                    subscription = new EventSubscription<TPayload>(actionReference, filterReference);
                    break;
            }
            // The returned token comes from the subscription itself and is what Unsubscribe and
            // Contains match on.
            return this.InternalSubscribe(subscription);
        }
    }
}
