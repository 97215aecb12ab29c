/*
 * Presents one topic of a TopicCompositeEvent as a plain payload event. Publish wraps the payload
 * with this filter's topic, and Subscribe adapts the handler and filter so the underlying event
 * sees TopicArguments while subscribers see only payloads. Every Subscribe overload funnels into
 * the four-argument one, which defaults to ThreadOption.Publisher and does not keep the reference
 * alive.
 */
using System;

namespace Telvimex.LabCore.Events
{
    public class TopicFilter<TPayload>
    {
        public TopicFilter(TopicCompositeEvent<TPayload> topicEvent)
            : this(topicEvent, string.Empty)
        {
        }

        public TopicFilter(TopicCompositeEvent<TPayload> topicEvent, string topic)
        {
            Guard.ArgumentIsNotNull(topicEvent, "topicEvent");

            TopicEvent = topicEvent;
            Topic = topic;
        }

        public TopicCompositeEvent<TPayload> TopicEvent { get; private set; }

        public string Topic { get; private set; }

        public virtual void Publish(TPayload argument)
        {
            // The topic sent is this filter's own. So publishing through a filter with an empty
            // topic reaches only subscribers whose topic is also null or empty, because a
            // subscriber on "alarm" compares "" with "alarm" and skips it.
            TopicEvent.Publish(new TopicArguments<TPayload>(Topic, argument));
        }

        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, (Func<TPayload, bool>)null, ThreadOption.Publisher, false);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, Func<TPayload, bool> filter)
        {
            return Subscribe(action, filter, ThreadOption.Publisher, false);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            return Subscribe(action, (Func<TPayload, bool>)null, threadOption, false);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepReferenceAlive)
        {
            return Subscribe(action, (Func<TPayload, bool>)null, threadOption, keepReferenceAlive);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, Func<TPayload, bool> filter, ThreadOption threadOption)
        {
            return Subscribe(action, filter, threadOption, false);
        }

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, Func<TPayload, bool> filter, ThreadOption threadOption, bool keepReferenceAlive)
        {
            Action<TopicArguments<TPayload>> topicAction = argument => action(argument.Payload);
            // A null or empty Topic subscribes to every topic. Otherwise string == makes an exact,
            // case-sensitive match, so a filter on "alarm" skips "Alarm".
            Func<string, bool> topicFilter = topicArgument => string.IsNullOrEmpty(Topic) || topicArgument == Topic;
            Func<TopicArguments<TPayload>, bool> argumentFilter;

            if (filter != null)
            {
                // The && runs the caller's filter only when the topic already matches, so that
                // filter never sees payloads from other topics.
                argumentFilter = argument => topicFilter(argument.Topic) && filter(argument.Payload);
            }
            else
            {
                argumentFilter = argument => topicFilter(argument.Topic);
            }

            return TopicEvent.Subscribe(
                topicAction
                , argumentFilter
                , threadOption
                , keepReferenceAlive
                );
        }
    }
}
