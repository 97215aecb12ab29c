/*
 * Keeps the latest value published for each type and announces it through an event aggregator.
 * Values are keyed by the static type argument T, so a value published as a base type is stored
 * under that base type. Only weak references are kept, and a caller must hold the value for TryGet
 * to find it later. Subscribers receive values through the aggregator event StateDataEvent<T>.
 */
using System;
using System.Collections.Generic;
using Telvimex.LabCore.Events;

namespace Telvimex.LabCore.State
{
    public class StateDataEvent<T> : CompositeEvent<T>
    {
        public StateDataEvent(Dispatching.IDispatcher dispatcher, IExceptionHandler exceptionHandler) : base(dispatcher, exceptionHandler)
        {

        }
    }

    public class StateService : IStateService
    {
        /// <summary>
        /// Maps each published type to a weak reference to its latest value. The repository never
        /// keeps a value alive.
        /// </summary>
        private readonly Dictionary<Type, WeakReference> repository = new Dictionary<Type, WeakReference>();

        public StateService(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
        }

        public IEventAggregator EventAggregator { get; private set; }

        public T TryGet<T>()
        {
            var type = typeof (T);
            WeakReference weakReference;
            if (!repository.TryGetValue(type, out weakReference))
            {
                return default(T);
            }

            var target = weakReference.TryGetValue();
            // A collected or missing target yields default(T), the same as a type that was never
            // published.
            return target is T ? (T) target : default(T);
        }

        public void Publish<T>(T value)
        {
            var reference = new WeakReference(value);

            if (repository.ContainsKey(typeof (T)))
            {
                // A new publish replaces the previous reference for that type.
                repository[typeof (T)] = reference;
            }
            else
            {
                repository.Add(typeof (T), reference);
            }

            // The value is stored before the event fires, so subscribers that call TryGet from
            // their callback see the new value.
            var stateDataEvent = EventAggregator.GetEvent<StateDataEvent<T>>();
            stateDataEvent.Publish(value);
        }

        public void Subscribe<T>(Action<T> callback)
        {
            var stateDataEvent = EventAggregator.GetEvent<StateDataEvent<T>>();
            stateDataEvent.Subscribe(callback);
        }

        public void Unsubscribe<T>(Action<T> callback)
        {
            var stateDataEvent = EventAggregator.GetEvent<StateDataEvent<T>>();
            stateDataEvent.Unsubscribe(callback);
        }
    }
}
