using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.Expressions;

namespace Telvimex.LabCore.ComponentModel
{
    /// <summary>
    /// Provides a common implementation of the <see cref="INotifyPropertyChanged"/>.
    /// </summary>
    [DataContract(Name = "ObservableObject", Namespace = "http://schemas.example/labcore")]
    public abstract class ObservableObject<T> : INotifyPropertyChanged where T : ObservableObject<T>
    {
        /// <summary>
        /// Created in the constructor and again lazily in the PropertyObserver getter, so code
        /// paths that skip the constructor still get an observer.
        /// </summary>
        private PropertyObserver<T> propertyObserver;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObservableObject{T}"/> class.
        /// </summary>
        protected ObservableObject()
        {
#pragma warning disable 612,618
            // The cast is valid only because T is constrained to the deriving type; a subclass
            // that passes a different T throws InvalidCastException here.
            propertyObserver = new PropertyObserver<T>((T) this);
#pragma warning restore 612,618
        }

        /// <summary>
        /// Occurs when a property has changed into a new value.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyExpression">The property expression.</param>
        protected virtual void OnPropertyChanged(LambdaExpression propertyExpression)
        {
            Guard.ArgumentIsNotNull(propertyExpression, () => propertyExpression);

            // Only a plain member access is accepted; a body such as a conversion or a method call
            // makes this cast throw InvalidCastException.
            var memberExpression = (MemberExpression) propertyExpression.Body;
            var propertyName = memberExpression.Member.Name;

            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyExpression">The property expression.</param>
        protected virtual void OnPropertyChanged<TProperty>(Expression<Func<TProperty>> propertyExpression)
        {
            Guard.ArgumentIsNotNull(propertyExpression, () => propertyExpression);

            // Same rule as the non-generic overload: the lambda body must be a direct member
            // access, e.g. () => Temperature, or the cast throws.
            var memberExpression = (MemberExpression) propertyExpression.Body;
            var propertyName = memberExpression.Member.Name;

            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Weak subscribers run before the ordinary event. If any of them throws, NotifyChanged
            // raises an AggregateException and PropertyChanged is not raised for this name.
            PropertyObserver.NotifyChanged(propertyName);

            // Copying the delegate to a local keeps a handler that unsubscribes between the null
            // check and the call from causing a NullReferenceException.
            var propertyChangedInvocationList = PropertyChanged;
            if (propertyChangedInvocationList != null)
            {
                propertyChangedInvocationList(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event for each provided property.
        /// </summary>
        /// <param name="propertyNames">The properties.</param>
        protected void OnPropertyChanged(params string[] propertyNames)
        {
            Guard.ArgumentIsNotNull(propertyNames, () => propertyNames);

            // Each name is raised separately in array order. An exception from one name stops the
            // remaining names from being raised.
            foreach (var propertyName in propertyNames)
            {
                OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Gets the property observer.
        /// </summary>
        /// <value>The property observer.</value>
        protected PropertyObserver<T> PropertyObserver
        {
            get
            {
                // NOTE: For compatibility/serialization reasons, we have to
                // initialize here if not done in the constructor...
                if (propertyObserver == null)
                {
#pragma warning disable 612,618
                    propertyObserver = new PropertyObserver<T>((T) this);
#pragma warning restore 612,618
                }

                return propertyObserver;
            }
        }

        /// <summary>
        /// Adds a subscription to <see cref="PropertyChanged"/>.
        /// </summary>
        /// <typeparam name="TResult">The type of the property.</typeparam>
        /// <param name="propertySelector">The property selector.</param>
        /// <param name="action">The action to perform when the property has changed.</param>
        /// <returns>An <see cref="IDisposable"/> interface used to unsubscribe the subscriber.</returns>
        public IDisposable SubscribeChanged<TResult>(Expression<Func<T, TResult>> propertySelector, Action<T> action)
        {
            // The action is held through a weak reference to its target, so an instance subscriber
            // that is collected stops being called without disposing the token. A lambda's closure
            // is held strongly, since nothing else holds it.
            return PropertyObserver.SubscribeChanged(propertySelector, action);
        }
    }

    /// <summary>
    /// Observes a provided <see cref="INotifyPropertyChanged"/> implementation.
    /// </summary>
    /// <typeparam name="TSource">The type of the source.</typeparam>
    public class PropertyObserver<TSource> where TSource : INotifyPropertyChanged
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyObserver{T}"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public PropertyObserver(TSource source)
        {
            Guard.ArgumentIsNotNull(source, "source");

            // Subscriptions hold the subscriber only weakly (a lambda's closure strongly), while the
            // observer holds Source strongly.
            Subscriptions = new Collection<Subscription>();
            Source = source;
        }

        private Collection<Subscription> Subscriptions
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the source.
        /// </summary>
        /// <value>The source.</value>
        public TSource Source
        {
            get;
            private set;
        }

        /// <summary>
        /// Adds a handler to be called when a property is changed.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <returns>An <see cref="IDisposable"/> interface used to unsubscribe the subscriber.</returns>
        public IDisposable AddHandler(PropertyChangedEventHandler handler)
        {
            Guard.ArgumentIsNotNull(handler, "handler");

            // A handler with no target is a static method; it is flagged so that cleanup never
            // removes it as dead. This subscription leaves PropertyName null, so NotifyChanged
            // calls it for every property name.
            return AddSubscription(new Subscription
            {
                IsStatic = handler.Target == null,
                SubscriberReference = new WeakReference(handler.Target),
                Closure = ClosureOf(handler),
                Callback = handler.Method
            });
        }

        /// <summary>
        /// Removes an existing handler.
        /// </summary>
        /// <param name="handler">The handler.</param>
        public void RemoveHandler(PropertyChangedEventHandler handler)
        {
            Guard.ArgumentIsNotNull(handler, "handler");

            // Dead entries are pruned first so they cannot be matched, since a collected target
            // reads as null.
            CleanupSubscriptions();
            // Matching uses both target and method, so every subscription with the same pair is
            // removed, including duplicates.
            Subscriptions.RemoveAll(subscription => subscription.SubscriberReference.Target == handler.Target && subscription.Callback == handler.Method);
        }

        /// <summary>
        /// Adds a subscription to the observed property.
        /// </summary>
        /// <typeparam name="TResult">The type of the property.</typeparam>
        /// <param name="propertySelector">The property selector.</param>
        /// <param name="action">The action to perform when the property has changed.</param>
        /// <returns>An <see cref="IDisposable"/> interface used to unsubscribe the subscriber.</returns>
        public IDisposable SubscribeChanged<TResult>(Expression<Func<TSource, TResult>> propertySelector, Action<TSource> action)
        {
            Guard.ArgumentIsNotNull(action, "callbackAction");

            return AddSubscription(new Subscription
            {
                IsStatic = action.Target == null,
                PropertyName = Reflector<TSource>.GetProperty(propertySelector)
                    .Name,
                SubscriberReference = new WeakReference(action.Target),
                Closure = ClosureOf(action),
                Callback = action.Method
            });
        }

        internal void NotifyChanged(string propertyName)
        {
            Collection<Exception> exceptions = null;

            // Pruning first ensures a method is never invoked on a null target that belonged to a
            // collected instance subscriber.
            CleanupSubscriptions();

            // The filter compares names exactly; handler subscriptions, whose PropertyName is
            // null, receive every name. A snapshot lets subscribers change the list safely.
            foreach (var subscriber in Subscriptions
                .Where(subscriber => subscriber.PropertyName == null || subscriber.PropertyName == propertyName).ToList())
            {
                try
                {
                    // Invoking through reflection wraps any exception the subscriber throws in
                    // TargetInvocationException; the static case passes a null target.
                    subscriber.Callback.Invoke(subscriber.SubscriberReference.Target, subscriber.PropertyName == null
                        ? new object[] { Source, new PropertyChangedEventArgs(propertyName) }
                        : new object[] { Source });
                }
                catch (TargetInvocationException ex)
                {
                    if (exceptions == null)
                    {
                        exceptions = new Collection<Exception>();
                    }

                    // The wrapper is dropped and the subscriber's own exception is kept. Every
                    // other subscriber still runs before anything is thrown.
                    exceptions.Add(ex.InnerException);
                }
            }

            if (exceptions != null && exceptions.Count > 0)
            {
                // Thrown only after all matching subscribers have run, carrying every collected
                // failure.
                throw new AggregateException("At least any of the subscriber has thrown an exception. See the inner exception(s) property for more details.", exceptions);
            }
        }

        private IDisposable AddSubscription(Subscription subscription)
        {
            Guard.ArgumentIsNotNull(subscription, "subscription");

            CleanupSubscriptions();
            Subscriptions.Add(subscription);
            // The token shares this observer's list, so disposing it removes this exact
            // subscription instance and leaves other subscriptions with the same method in place.
            return new SubscriptionToken(Subscriptions, subscription);
        }

        /// <summary>
        /// Gets the delegate's target when it is a lambda's compiler-generated closure, which nothing
        /// else holds; otherwise null.
        /// </summary>
        private static object ClosureOf(Delegate callback)
        {
            return callback.Target != null && callback.Target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false) ? callback.Target : null;
        }

        private void CleanupSubscriptions()
        {
            // Static subscriptions are kept regardless, because their WeakReference of null never
            // reports IsAlive.
            Subscriptions.RemoveAll(subscription => !subscription.IsStatic && !subscription.SubscriberReference.IsAlive);
        }

        private class Subscription
        {
            public bool IsStatic
            {
                get;
                set;
            }

            public string PropertyName
            {
                get;
                set;
            }

            public WeakReference SubscriberReference
            {
                get;
                set;
            }

            public MethodInfo Callback
            {
                get;
                set;
            }

            public object Closure
            {
                get;
                set;
            }
        }

        sealed class SubscriptionToken : IDisposable
        {
            public SubscriptionToken(Collection<Subscription> subscriptions, Subscription subscription)
            {
                Guard.ArgumentIsNotNull(subscriptions, "subscriptions");
                Guard.ArgumentIsNotNull(subscription, "subscription");

                Subscriptions = subscriptions;
                Subscription = subscription;
            }

            private Collection<Subscription> Subscriptions
            {
                get;
                set;
            }

            private Subscription Subscription
            {
                get;
                set;
            }

            public void Dispose()
            {
                // Disposing twice is harmless because Remove simply returns false the second time.
                Subscriptions.Remove(Subscription);
            }
        }
    }
}
