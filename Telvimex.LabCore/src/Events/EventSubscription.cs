/*
 * Holds a subscription's action and filter behind delegate references and builds a delegate that
 * invokes the action only when the filter accepts the payload. Subclasses override InvokeAction to
 * change where the action runs, for example on a dispatcher or thread pool.
 */
using System;

namespace Telvimex.LabCore.Events
{
    /// <summary>
    /// A default implementation of <see cref="IEventSubscription{TPayload}"/>.
    /// </summary>
    public class EventSubscription<TPayload>
    :
        IEventSubscription<TPayload>
    {
        public EventSubscription(IDelegateReference actionReference, IDelegateReference filterReference)
        {
            Guard.ArgumentIsNotNull(actionReference, "actionReference");
            // Both targets are checked here so that the casts in Action and Filter match the
            // delegate types.
            Guard.ArgumentIsAssignable(typeof(Action<TPayload>), actionReference.Target, "actionReference.Target");
            Guard.ArgumentIsNotNull(filterReference, "filterReference");
            Guard.ArgumentIsAssignable(typeof(Func<TPayload, Boolean>), filterReference.Target, "filterReference.Target");

            ActionReference = actionReference;
            FilterReference = filterReference;

            SubscriptionToken = new SubscriptionToken();
        }

        #region Public Properties

        /// <summary>
        /// Gets the subscription event property.
        /// </summary>
        public SubscriptionToken SubscriptionToken
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the subscription action <see cref="Action{TPayload}"/>.
        /// </summary>
        public Action<TPayload> Action
        {
            get
            {
                // Yields null when the reference yields null, for instance after a weakly held
                // target has been collected.
                return (Action<TPayload>)ActionReference.Target;
            }
        }

        /// <summary>
        /// Gets the subscription filter <see cref="Func{TPayload, Boolean}"/>.
        /// </summary>
        public Func<TPayload, bool> Filter
        {
            get
            {
                return (Func<TPayload, Boolean>)FilterReference.Target;
            }
        }

        protected IDelegateReference ActionReference
        {
            get;
            private set;
        }

        protected IDelegateReference FilterReference
        {
            get;
            private set;
        }
        #endregion

        #region Public Methods

        public virtual Action<TPayload> RetrieveExecutionStrategy()
        {
            Action<TPayload> result = null;

            // Local copies let the returned closure hold strong references, so the targets stay
            // alive while the strategy is held.
            Action<TPayload> action = Action;
            Func<TPayload, Boolean> filter = Filter;

            // If either delegate is gone, null is returned instead of a strategy.
            if (action != null && filter != null)
            {
                result = (argument =>
                {
                    if (filter(argument))
                        InvokeAction(action, argument);
                });
            }

            return result;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// By default the action runs synchronously on the calling thread, and its exceptions reach
        /// the caller.
        /// </summary>
        protected virtual void InvokeAction(Action<TPayload> action, TPayload argument)
        {
            Guard.ArgumentIsNotNull(action, "action");

            action(argument);
        }
        #endregion
    }
}
