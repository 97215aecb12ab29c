using System;

namespace Telvimex.LabCore.Events
{
    /// <summary>
    /// Defines an interface for an event aggregator.
    /// </summary>
    public interface IEventAggregator
    {
        /// <summary>
        /// Retrieves the instance of an event of <typeparamref name="TEvent"/> type.
        /// </summary>
        /// <typeparam name="TEvent">The type of the event instance.</typeparam>
        TEvent GetEvent<TEvent>() where TEvent : class, IEvent;

        /// <summary>
        /// Retrieves the instance of an event of <typeparamref name="TEvent"/> type.
        /// </summary>
        /// <typeparam name="TEvent">The type of the event instance.</typeparam>
        /// <param name="brokerName">The name of the broker.</param>
        TEvent GetEvent<TEvent>(string brokerName) where TEvent : class, IEvent;

        /// <summary>
        /// Non-generic lookup for callers that only know the event type at run time.
        /// </summary>
        IEvent GetEvent(Type eventType);
        /// <summary>
        /// The broker name selects a separate event instance of the same type.
        /// </summary>
        IEvent GetEvent(Type eventType, string brokerName);

        /// <summary>
        /// Replaces how missing events are created, from the event type and broker name.
        /// </summary>
        void SetEventCreationDelegate(Func<Type, string, IEvent> eventCreationDelegate);

        /// <summary>
        /// Maps an event type and broker name to the key under which the event is cached.
        /// </summary>
        void SetGetBrokerKeyDelegate(Func<Type, string, string> getBrokerKeyDelegate);
    }

    /// <summary>
    /// Defines an interface for an event subscription.
    /// </summary>
    /// <typeparam name="TPayload">The type of the event payload.</typeparam>
    public interface IEventSubscription<TPayload>
    {
        /// <summary>
        /// Gets the subscription token.
        /// </summary>
        SubscriptionToken SubscriptionToken { get; }

        /// <summary>
        /// Gets the subscriber's action that is to be executed on the thread relevant for the subscriber.
        /// </summary>
        Action<TPayload> Action { get; }

        /// <summary>
        /// Gets the subscriber's filter predicate of the subscription.
        /// </summary>
        Func<TPayload, bool> Filter { get; }

        /// <summary>
        /// Gets a strategy that executes the action on the thread specified by the subscriber.
        /// </summary>
        /// <returns>The action wrapped in a strategy.</returns>
        Action<TPayload> RetrieveExecutionStrategy();
    }

    /// <summary>
    /// Defines an interface for an event that can be published hierarchically.
    /// </summary>
    /// <typeparam name="TPayload">The event's payload.</typeparam>
    public interface ITopicCompositeEvent<TPayload> : ICompositeEvent<TopicArguments<TPayload>>
    {
        /// <summary>
        /// Topic filter over the event's whole topic hierarchy.
        /// </summary>
        TopicFilter<TPayload> GetTopic();

        /// <summary>
        /// Topic filter restricted to the given topic name.
        /// </summary>
        TopicFilter<TPayload> GetTopic(string topic);
    }

    /// <summary>
    /// Defines the possible threading options of an event.
    /// </summary>
    public enum ThreadOption
    {
        /// <summary>
        /// Event subscriber will be executed on the same
        /// thread as the publisher.
        /// </summary>
        Publisher,

        /// <summary>
        /// Event subscriber will be executed on a background
        /// thread.
        /// </summary>
        Background,

        /// <summary>
        /// Event subcriber will be executed on the calling thread
        /// of your UI dispatcher.
        /// </summary>
        DispatcherSynchronous,

        /// <summary>
        /// Event subcriber will be executed on the calling thread
        /// of your UI dispatcher. This is done asynchronously.
        /// </summary>
        DispatcherAsynchronous,

        /// <summary>
        /// Same as <see cref="Publisher"/>.
        /// </summary>
        PublisherThread = Publisher,

        /// <summary>
        /// Same as <see cref="DispatcherAsynchronous"/>.
        /// </summary>
        UIThread = DispatcherAsynchronous
    }
}
