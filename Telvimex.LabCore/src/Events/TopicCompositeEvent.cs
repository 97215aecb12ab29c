/*
 * Pairs a payload with a topic string so that one composite event can carry many topics. GetTopic
 * returns a TopicFilter bound to this event; the parameterless overload uses the empty topic,
 * which TopicFilter treats as matching every topic.
 */
using Telvimex.LabCore.Dispatching;

namespace Telvimex.LabCore.Events
{
    public class TopicArguments<TPayload>
    {
        public TopicArguments(string topic, TPayload payload)
        {
            Topic = topic;
            Payload = payload;
        }

        public string Topic { get; private set; }

        public TPayload Payload { get; private set; }
    }

    public class TopicCompositeEvent<TPayload> : CompositeEvent<TopicArguments<TPayload>>, ITopicCompositeEvent<TPayload>
    {
        public TopicCompositeEvent(IDispatcher dispatcher, IExceptionHandler exceptionHandler)
            : base(dispatcher, exceptionHandler)
        {
        }

        public TopicFilter<TPayload> GetTopic()
        {
            return GetTopic(string.Empty);
        }

        public TopicFilter<TPayload> GetTopic(string topic)
        {
            // A new filter is created on each call, and nothing is cached.
            return new TopicFilter<TPayload>(this, topic);
        }
    }
}
