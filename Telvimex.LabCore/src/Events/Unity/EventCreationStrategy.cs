/*
 * Before creation, marks event types that are being resolved as dependencies so that Unity builds
 * them through EventBuildPlanPolicy, and therefore through the aggregator, instead of constructing
 * new instances.
 */
using System;

using Microsoft.Practices.ObjectBuilder2;

using Telvimex.LabCore.Unity;

namespace Telvimex.LabCore.Events.Unity
{
    public class EventCreationStrategy : BuilderStrategy
    {
        public EventCreationStrategy(IEventAggregator eventAggregator)
        {
            Guard.ArgumentIsNotNull(eventAggregator, "factory");

            EventAggregator = eventAggregator;
        }

        public IEventAggregator EventAggregator { get; private set; }

        public override void PreBuildUp(IBuilderContext context)
        {
            Guard.ArgumentIsNotNull(context, "context");

            if (typeof(IEvent).IsAssignableFrom(context.BuildKey.Type) && IsDependency(context))
            {
                IBuildPlanPolicy policy = new EventBuildPlanPolicy(EventAggregator);
                context.Policies.Set<IBuildPlanPolicy>(policy, context.BuildKey);
            }
        }

        private static bool IsDependency(IBuilderContext context)
        {
            Guard.ArgumentIsNotNull(context, "context");

            var tracking = BuildTracking.GetPolicy(context);

            // More than one tracked build key means the event is being built for another object. A
            // direct resolve of the event alone has one key, gets no policy and is left to the
            // usual build plan.
            return tracking != null && tracking.BuildKeys.Count > 1;
        }
    }
}
