// Stand-in for the event broker attributes and enums of the Composite UI Application Block
// (Microsoft.Practices.CompositeUI.EventBroker), written for this project.
using System;

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    /// <summary>Which subscribers of the topic a firing reaches, seen from the firing work item.</summary>
    public enum PublicationScope
    {
        /// <summary>Every subscriber.</summary>
        Global,

        /// <summary>Subscribers of the same work item only.</summary>
        WorkItem,

        /// <summary>Subscribers of the work item and of all its descendants.</summary>
        Descendants
    }

    /// <summary>On which thread a subscriber is called.</summary>
    public enum ThreadOption
    {
        /// <summary>The thread that fires the topic.</summary>
        Publisher,

        /// <summary>The thread that fires the topic (same as Publisher).</summary>
        Caller,

        /// <summary>The user interface thread the subscription was made on.</summary>
        UserInterface
    }

    /// <summary>Publishes the event it marks to the named topic.</summary>
    [AttributeUsage(AttributeTargets.Event, AllowMultiple = true)]
    public sealed class EventPublicationAttribute : Attribute
    {
        public EventPublicationAttribute(string topic)
            : this(topic, PublicationScope.Global)
        {
        }

        public EventPublicationAttribute(string topic, PublicationScope scope)
        {
            Topic = topic;
            Scope = scope;
        }

        public string Topic { get; private set; }

        public PublicationScope Scope { get; private set; }
    }

    /// <summary>Subscribes the method it marks, (object sender, TEventArgs e), to the named topic.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class EventSubscriptionAttribute : Attribute
    {
        public EventSubscriptionAttribute(string topic)
            : this(topic, ThreadOption.Publisher)
        {
        }

        public EventSubscriptionAttribute(string topic, ThreadOption threadOption)
        {
            Topic = topic;
            ThreadOption = threadOption;
        }

        public string Topic { get; private set; }

        public ThreadOption ThreadOption { get; set; }
    }
}
