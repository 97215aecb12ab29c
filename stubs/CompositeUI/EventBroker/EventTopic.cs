// Stand-in for Microsoft.Practices.CompositeUI.EventBroker.EventTopic (Composite UI Application
// Block), written for this project: a named topic that passes published events on to the
// subscribers in the publication's scope, on the thread each subscriber asked for.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    public class EventTopic
    {
        private sealed class Subscription
        {
            public object Subscriber;
            public MethodInfo Handler;
            public WorkItem WorkItem;
            public ThreadOption ThreadOption;
            public SynchronizationContext Context;
            public int ThreadId;
        }

        private sealed class Publication
        {
            public EventTopic Topic;
            public object Publisher;
            public EventInfo Event;
            public Delegate Handler;
            public WorkItem WorkItem;
            public PublicationScope Scope;

            public void Handle(object sender, EventArgs e)
            {
                Topic.Fire(sender, e, WorkItem, Scope);
            }
        }

        private static readonly MethodInfo publicationHandler = typeof(Publication).GetMethod("Handle");

        /// <summary>The UI thread's context, for subscriptions made where there is none.</summary>
        private static SynchronizationContext uiContext;
        private static int uiThreadId;

        private readonly List<Subscription> subscriptions = new List<Subscription>();
        private readonly List<Publication> publications = new List<Publication>();

        public EventTopic(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>Remembers the calling (user interface) thread for ThreadOption.UserInterface.</summary>
        internal static void CaptureUserInterfaceThread()
        {
            if (SynchronizationContext.Current is WindowsFormsSynchronizationContext)
            {
                uiContext = SynchronizationContext.Current;
                uiThreadId = Thread.CurrentThread.ManagedThreadId;
            }
        }

        /// <summary>
        /// Calls every subscriber in the scope (seen from workItem). Failures of subscribers do not
        /// stop the others; they are thrown together afterwards as an EventTopicException.
        /// </summary>
        public void Fire(object sender, EventArgs e, WorkItem workItem, PublicationScope scope)
        {
            Subscription[] targets;
            lock (subscriptions)
            {
                targets = subscriptions.Where(s => InScope(s.WorkItem, workItem, scope)).ToArray();
            }
            List<Exception> errors = new List<Exception>();
            foreach (Subscription subscription in targets)
            {
                lock (subscriptions)
                {
                    if (!subscriptions.Contains(subscription))
                    {
                        // Removed by an earlier subscriber of this firing (e.g. its work item ended).
                        continue;
                    }
                }
                try
                {
                    Call(subscription, sender, e);
                }
                catch (Exception ex)
                {
                    errors.Add(ex);
                }
            }
            if (errors.Count > 0)
            {
                throw new EventTopicException(this, new ReadOnlyCollection<Exception>(errors));
            }
        }

        private static bool InScope(WorkItem subscriberWorkItem, WorkItem workItem, PublicationScope scope)
        {
            switch (scope)
            {
                case PublicationScope.WorkItem:
                    return subscriberWorkItem != null && subscriberWorkItem == workItem;
                case PublicationScope.Descendants:
                    return subscriberWorkItem != null && workItem != null && subscriberWorkItem.IsDescendantOf(workItem);
                default:
                    return true;
            }
        }

        private static void Call(Subscription subscription, object sender, EventArgs e)
        {
            // In this stub, any thread option other than UserInterface runs the handler inline on
            // the firing thread, so Background subscribers are not moved off the publisher's
            // thread as they are in CAB. UserInterface also runs inline when no Windows Forms
            // context was captured.
            if (subscription.ThreadOption == ThreadOption.UserInterface && subscription.Context != null &&
                Thread.CurrentThread.ManagedThreadId != subscription.ThreadId)
            {
                ExceptionDispatchInfo error = null;
                subscription.Context.Send(state =>
                {
                    try
                    {
                        Invoke(subscription, sender, e);
                    }
                    catch (Exception ex)
                    {
                        error = ExceptionDispatchInfo.Capture(ex);
                    }
                }, null);
                if (error != null)
                {
                    error.Throw();
                }
            }
            else
            {
                Invoke(subscription, sender, e);
            }
        }

        private static void Invoke(Subscription subscription, object sender, EventArgs e)
        {
            try
            {
                subscription.Handler.Invoke(subscription.Subscriber, new object[] { sender, e });
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        public void AddSubscription(object subscriber, string handlerMethodName, WorkItem workItem, ThreadOption threadOption)
        {
            if (subscriber == null)
            {
                throw new ArgumentNullException("subscriber");
            }
            MethodInfo handler = subscriber.GetType()
                .GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == handlerMethodName && m.GetParameters().Length == 2);
            if (handler == null)
            {
                throw new ArgumentException("The subscriber has no handler method " + handlerMethodName + "(object, EventArgs).", "handlerMethodName");
            }
            AddSubscription(subscriber, handler, workItem, threadOption);
        }

        internal void AddSubscription(object subscriber, MethodInfo handler, WorkItem workItem, ThreadOption threadOption)
        {
            Subscription subscription = new Subscription
            {
                Subscriber = subscriber,
                Handler = handler,
                WorkItem = workItem,
                ThreadOption = threadOption,
                Context = SynchronizationContext.Current is WindowsFormsSynchronizationContext ? SynchronizationContext.Current : uiContext,
                ThreadId = SynchronizationContext.Current is WindowsFormsSynchronizationContext ? Thread.CurrentThread.ManagedThreadId : uiThreadId
            };
            lock (subscriptions)
            {
                if (!subscriptions.Any(s => s.Subscriber == subscriber && s.Handler == handler))
                {
                    subscriptions.Add(subscription);
                }
            }
        }

        public void RemoveSubscription(object subscriber, string handlerMethodName)
        {
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.Subscriber == subscriber && s.Handler.Name == handlerMethodName);
            }
        }

        internal void RemoveSubscription(object subscriber, MethodInfo handler)
        {
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.Subscriber == subscriber && s.Handler == handler);
            }
        }

        internal void RemoveSubscriptionsOf(WorkItem workItem)
        {
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.WorkItem == workItem);
            }
        }

        /// <summary>Fires this topic whenever the publisher raises the named event.</summary>
        public void AddPublication(object publisher, string eventName, WorkItem workItem, PublicationScope scope)
        {
            EventInfo eventInfo = publisher.GetType().GetEvent(eventName, BindingFlags.Public | BindingFlags.Instance);
            if (eventInfo == null)
            {
                throw new ArgumentException("The publisher has no public event " + eventName + ".", "eventName");
            }
            Publication publication = new Publication { Topic = this, Publisher = publisher, Event = eventInfo, WorkItem = workItem, Scope = scope };
            publication.Handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, publication, publicationHandler);
            eventInfo.AddEventHandler(publisher, publication.Handler);
            lock (publications)
            {
                publications.Add(publication);
            }
        }

        public void RemovePublication(object publisher, string eventName)
        {
            List<Publication> removed;
            lock (publications)
            {
                removed = publications.Where(p => p.Publisher == publisher && p.Event.Name == eventName).ToList();
                publications.RemoveAll(removed.Contains);
            }
            foreach (Publication publication in removed)
            {
                publication.Event.RemoveEventHandler(publisher, publication.Handler);
            }
        }
    }

    /// <summary>Holds the exceptions thrown by the subscribers of one firing.</summary>
    [Serializable]
    public class EventTopicException : Exception
    {
        public EventTopicException(EventTopic topic, ReadOnlyCollection<Exception> exceptions)
            : base("One or more exceptions were thrown by the subscribers of the topic \"" + topic.Name + "\".", exceptions.Count > 0 ? exceptions[0] : null)
        {
            Exceptions = exceptions;
        }

        public ReadOnlyCollection<Exception> Exceptions { get; private set; }
    }
}
