/*
 * Acts as a Unity build plan that takes event instances from the event aggregator instead of
 * constructing them, using the build key's type as the event type.
 */
using System;

using Microsoft.Practices.ObjectBuilder2;

namespace Telvimex.LabCore.Events.Unity
{
    public class EventBuildPlanPolicy : IBuildPlanPolicy
    {
        public EventBuildPlanPolicy(IEventAggregator eventAggregator)
        {
            Guard.ArgumentIsNotNull(eventAggregator, "eventAggregator");

            EventAggregator = eventAggregator;
        }

        public IEventAggregator EventAggregator { get; private set; }

        #region IBuildPlanPolicy Members

        public void BuildUp(IBuilderContext context)
        {
            Guard.ArgumentIsNotNull(context, "context");

            // An object that is already present is kept; only when none exists is the aggregator
            // asked for one.
            if (context.Existing == null)
            {
                context.Existing = EventAggregator.GetEvent(context.BuildKey.Type);
            }
        }

        #endregion
    }
}
