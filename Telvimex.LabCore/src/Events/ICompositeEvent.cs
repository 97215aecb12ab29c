using System;

namespace Telvimex.LabCore.Events
{
    /// <summary>
    /// Defines an interface for events.
    /// </summary>
    /// <typeparam name="TPayload">The payload of the event.</typeparam>
    public interface ICompositeEvent<TPayload> : IEvent
    {
        /// <summary>
        /// Publishes an event to all subscribers.
        /// </summary>
        /// <param name="argument">The argument to publish.</param>
        void Publish(TPayload argument);

        /// <summary>
        /// Subscribes a subscriber to this event.
        /// </summary>
        /// <param name="action">The action to be executed.</param>
        /// <returns>The subscription token.</returns>
        SubscriptionToken Subscribe(Action<TPayload> action);

        /// <summary>
        /// Subscribes a subscriber to this event.
        /// </summary>
        /// <param name="action">The action to be executed.</param>
        /// <param name="filter">The filter predicate determining whether a subcribtion is notified.</param>
        /// <returns>The subscription token.</returns>
        SubscriptionToken Subscribe(Action<TPayload> action, Func<TPayload, bool> filter);

        /// <summary>
        /// Subscribes a subscriber to this event.
        /// </summary>
        /// <param name="action">The action to be executed.</param>
        /// <param name="threadOption">The thread on which the action should be executed.</param>
        /// <returns>The subscription token.</returns>
        SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption);

        /// <summary>
        /// Subscribes a subscriber to this event.
        /// </summary>
        /// <param name="action">The action to be executed.</param>
        /// <param name="threadOption">The thread on which the action should be executed.</param>
        /// <param name="keepReferenceAlive">Determines whether a strong reference to the action should be kept alive or not.</param>
        /// <returns>The subscription token.</returns>
        SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepReferenceAlive);

        /// <summary>
        /// Subscribes a subscriber to this event.
        /// </summary>
        /// <param name="action">The action to be executed.</param>
        /// <param name="filter">The filter predicate determining whether a subscription is notified.</param>
        /// <param name="threadOption">The thread on which the action should be executed.</param>
        /// <returns>The subscription token.</returns>
        SubscriptionToken Subscribe(Action<TPayload> action, Func<TPayload, bool> filter, ThreadOption threadOption);

        /// <summary>
        /// Subscribes a subscriber to this event.
        /// </summary>
        /// <param name="action">The action to be executed.</param>
        /// <param name="filter">The filter predicate determining whether a subscription is notified.</param>
        /// <param name="threadOption">The thread on which the action should be executed.</param>
        /// <param name="keepReferenceAlive">Determines whether a strong reference to the action should be kept alive or not.</param>
        /// <returns>The subscription token.</returns>
        SubscriptionToken Subscribe(Action<TPayload> action, Func<TPayload, bool> filter, ThreadOption threadOption, bool keepReferenceAlive);
    }
}
