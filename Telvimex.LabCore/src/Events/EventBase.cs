/*
 * Holds an event's subscription list and runs the subscribers when a payload is published.
 * Subscribe, Unsubscribe, Contains and the publish snapshot all lock the same collection, so
 * changes from different threads are serialized. Publishing first collects each subscription's
 * execution strategy under that lock, pruning subscriptions that return none, then invokes the
 * collected actions outside the lock. Derived classes can track the subscriber count through two
 * hooks that are called while the lock is held.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telvimex.LabCore.Events
{
    public abstract class EventBase<TPayload> : IEvent
    {
        protected EventBase()
        {
            // Created once here; it is also the lock object for every member below.
            this.Subscriptions = new EventSubscriptionCollection();
        }

        private EventSubscriptionCollection Subscriptions { get; set; }

        /// <summary>
        /// Implements the publish mechanism of the concrete subscriber.
        /// </summary>
        protected void InternalPublish(TPayload argument)
        {
            // Created lazily, so a publish where no subscriber throws allocates no list.
            Collection<Exception> exceptions = null;

            // Running from a snapshot without the lock lets a handler subscribe or unsubscribe
            // during publishing without affecting this loop.
            var executionStrategies = this.CleanAndRetrieveStrategies();
            foreach (var action in executionStrategies)
            {
                // Each action is caught separately so one failing subscriber does not stop the
                // rest.
                try
                {
                    action(argument);
                }
                catch (Exception exception)
                {
                    if (exceptions == null)
                    {
                        exceptions = new Collection<Exception>();
                    }

                    exceptions.Add(exception);
                }
            }

            if (exceptions != null && exceptions.Count > 0)
            {
                // e.g. if two of three subscribers throw, the third still runs and both exceptions
                // become inner exceptions here.
                throw new AggregateException(
                    "At least any of the subscriber has thrown an exception. See the inner exception(s) for more details.",
                    exceptions);
            }
        }

        /// <summary>
        /// Implements the subscribe mechanism of the concrete subscriber.
        /// </summary>
        /// <param name="subscription">An subscription object for the subscriber.</param>
        protected SubscriptionToken InternalSubscribe(IEventSubscription<TPayload> subscription)
        {
            Guard.ArgumentIsNotNull(subscription, "subscription");

            lock (this.Subscriptions)
            {
                this.Subscriptions.Add(subscription);
                // Receives the count after the addition, e.g. 1 for the first subscriber.
                this.OnSubscriptionAdded(this.Subscriptions.Count);
                return subscription.SubscriptionToken;
            }
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (this.Subscriptions)
            {
                // Matches are copied to a list first because removing from the collection while
                // enumerating it would throw; every subscription with this token is removed, and
                // the hook runs once per removal with the remaining count.
                var subscriptionsToRemove =
                    this.Subscriptions.Where(item => item.SubscriptionToken == token).ToList();

                foreach (var subscriptionItem in subscriptionsToRemove)
                {
                    if (this.Subscriptions.Remove(subscriptionItem))
                    {
                        this.OnSubscriptionRemoved(this.Subscriptions.Count);  
                    }
                }
            }
        }

        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (this.Subscriptions)
            {
                // Same as the token variant, but matches each subscription's Action against the
                // given delegate.
                var subscriptionsToRemove =
                    this.Subscriptions.Where(item => item.Action == subscriber).ToList();

                foreach (var subscriptionItem in subscriptionsToRemove)
                {
                    if (this.Subscriptions.Remove(subscriptionItem))
                    {
                        this.OnSubscriptionRemoved(this.Subscriptions.Count);
                    }
                }
            }
        }

        public virtual bool Contains(SubscriptionToken token)
        {
            IEventSubscription<TPayload> subscription;

            lock (this.Subscriptions)
            {
                // Only the lookup is locked; the answer may no longer hold once the lock is
                // released.
                subscription = this.Subscriptions.FirstOrDefault(item => item.SubscriptionToken == token);
            }

            return subscription != null;
        }

        public virtual bool Contains(Action<TPayload> subscriber)
        {
            IEventSubscription<TPayload> subscription;

            lock (this.Subscriptions)
            {
                subscription = this.Subscriptions.FirstOrDefault(item => item.Action == subscriber);
            }

            return subscription != null;
        }

        /// <summary>
        /// Empty by default; both hooks run inside the subscription lock, so other threads touching
        /// the list wait while an override runs.
        /// </summary>
        protected virtual void OnSubscriptionAdded(int subscriptionCount)
        {
        }

        protected virtual void OnSubscriptionRemoved(int subscriptionCount)
        {
        }

        private ExecutionStrategyCollection CleanAndRetrieveStrategies()
        {
            var returnList = new ExecutionStrategyCollection();
            lock (this.Subscriptions)
            {
                // Walking backwards lets RemoveAt delete an entry without shifting indices not yet
                // visited.
                for (int i = Subscriptions.Count - 1; i >= 0; i--)
                {
                    Action<TPayload> listItem;

                    listItem = Subscriptions[i].RetrieveExecutionStrategy();

                    // A subscription that returns no strategy is dropped here, and the removal
                    // hook gets the new count.
                    if (listItem == null)
                    {
                        Subscriptions.RemoveAt(i);
                        OnSubscriptionRemoved(Subscriptions.Count);
                    }
                    else
                    {
                        // Inserting at the front restores subscription order: for [a, b, c] with b
                        // returning null, the result is [a, c] and the count drops from 3 to 2.
                        returnList.Insert(0, listItem);
                    }
                }
            }

            return returnList;
        }

        private class EventSubscriptionCollection : Collection<IEventSubscription<TPayload>>
        {
        }

        private class ExecutionStrategyCollection : Collection<Action<TPayload>>
        {
        }
    }
}
