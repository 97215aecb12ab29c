using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;

namespace Telvimex.LabCore.Events
{
    /// <summary>
    /// Defines the interface for a service that provides pub/sub events.
    /// </summary>
    /// <remarks>
    /// Classes derived from <see cref="IEvent"/> are the basis for the event aggregration service.
    /// The message constrains the set of assignable types to those that are <see cref="IEvent"/>.
    /// </remarks>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IEventAggregator))]
    public class EventAggregator : IEventAggregator
    {
        /// <summary>
        /// Default Broker Name
        /// </summary>
        private readonly string defaultBrokerName = Guid.NewGuid().ToString();

        /// <summary>
        /// Initializes a new instance of the <see cref="EventAggregator"/> class.
        /// </summary>
        /// <param name="serviceLocator">The service locator used to resolved events</param>
        [ImportingConstructor]
        public EventAggregator(IServiceLocator serviceLocator)
        {
            Guard.ArgumentIsNotNull(serviceLocator, "serviceLocator");

            this.ServiceLocator = serviceLocator;
            this.Events = new Dictionary<string, Collection<IEvent>>();
            // By default events are resolved from the service locator by type alone, and the
            // broker name is ignored unless a creation delegate is set.
            this.CreateEvent = (eventType, brokerName) => (IEvent)this.ServiceLocator.Resolve(eventType);
            // The default mapping keeps the name unchanged. A replacement can route several broker
            // names to one stored collection.
            this.GetBrokerKey = (eventType, brokerName) => brokerName;
        }

        /// <summary>
        /// Gets the service locator.
        /// </summary>
        protected IServiceLocator ServiceLocator { get; private set; }

        /// <summary>
        /// Gets the collection of available events, indexed on the name of the broker
        /// </summary>
        protected Dictionary<string, Collection<IEvent>> Events { get; private set; }

        /// <summary>
        /// Creation Delegate used to handle instantiating private classes, used for testing
        /// </summary>
        protected Func<Type, string, IEvent> CreateEvent { get; private set; }

        /// <summary>
        /// Delegate used to override the broker to be used when creating and retrieving specified events
        /// </summary>
        protected Func<Type, string, string> GetBrokerKey { get; private set; }

        /// <summary>
        /// Sets the delegate used to create event
        /// </summary>
        /// <param name="eventCreationDelegate">delegate used to create event</param>
        public void SetEventCreationDelegate(Func<Type, string, IEvent> eventCreationDelegate)
        {
            Guard.ArgumentIsNotNull(eventCreationDelegate, "eventCreationDelegate");

            CreateEvent = eventCreationDelegate;
        }

        /// <summary>
        /// Affects only later lookups. Events already stored stay under the keys they were created
        /// with.
        /// </summary>
        public void SetGetBrokerKeyDelegate(Func<Type, string, string> getBrokerKeyDelegate)
        {
            Guard.ArgumentIsNotNull(getBrokerKeyDelegate, "getBrokerKeyDelegate");

            GetBrokerKey = getBrokerKeyDelegate;
        }

        /// <summary>
        /// Gets an instance of the specified eventType.
        /// </summary>
        /// <remarks>If the event instance does not exists, it will be created.</remarks>
        /// <param name="eventType">The type of <see cref="IEvent"/> to retrieve.</param>
        /// <returns>An instance of the specified event type.</returns>
        public TEvent GetEvent<TEvent>() where TEvent : class, IEvent
        {
            return GetEvent(typeof(TEvent)) as TEvent;
        }

        public TEvent GetEvent<TEvent>(string brokerName) where TEvent : class, IEvent
        {
            return GetEvent(typeof(TEvent), brokerName) as TEvent;
        }

        /// <summary>
        /// Gets an instance of the specified eventType.
        /// </summary>
        /// <remarks>If the event instance does not exists, it will be created.</remarks>
        /// <param name="eventType">The type of <see cref="IEvent"/> to retrieve.</param>
        /// <returns>An instance of the specified event type.</returns>
        public IEvent GetEvent(Type eventType)
        {
            // A null broker name ends up under the default broker key in LookupEvent and
            // GetOrCreateEventCollection.
            return GetEvent(eventType, null);
        }

        public IEvent GetEvent(Type eventType, string brokerName)
        {
            Guard.ArgumentIsNotNull(eventType, "eventType");
            Guard.ArgumentTypeIsAssignable(typeof(IEvent), eventType, "eventType");

            // Runs before the null or empty check, so the delegate sees the raw name and may
            // return null or empty to select the default broker.
            brokerName = GetBrokerKey(eventType, brokerName);

            // Lookup and creation share one lock, so concurrent callers asking for the same type
            // and broker get the same instance.
            lock (Events)
            {
                var result = LookupEvent(eventType, brokerName);

                if (result == null)
                {
                    // Called while the lock is held, so a slow delegate blocks every other
                    // GetEvent caller.
                    result = CreateEvent(eventType, brokerName);
                    GetOrCreateEventCollection(brokerName).Add(result);
                }

                return result;
            }
        }

        /// <summary>
        /// This method takes no lock itself. Callers outside GetEvent must hold the lock on Events,
        /// since the dictionary is not thread-safe.
        /// </summary>
        protected IEvent LookupEvent(Type eventType)
        {
            return LookupEvent(eventType, defaultBrokerName);
        }

        protected IEvent LookupEvent(Type eventType, string brokerName)
        {
            // Null and empty both mean the default broker, keyed by a GUID string created per
            // aggregator.
            if (String.IsNullOrEmpty(brokerName))
            {
                brokerName = defaultBrokerName;
            }

            if (Events.TryGetValue(brokerName, out var collection))
            {
                // The first stored event assignable to the requested type wins, so asking for a
                // base type can return a derived event created earlier.
                return collection.Where(item => eventType.IsAssignableFrom(item.GetType())).FirstOrDefault();
            }

            return null;
        }

        protected Collection<IEvent> GetOrCreateEventCollection(string brokerName)
        {
            // Must apply the same default-name rule as LookupEvent, or created events would be
            // stored under a key that lookups never read.
            if (String.IsNullOrEmpty(brokerName))
            {
                brokerName = defaultBrokerName;
            }

            if (!Events.TryGetValue(brokerName, out var collection))
            {
                collection = new Collection<IEvent>();

                Events.Add(brokerName, collection);
            }

            return collection;
        }
    }
}
