/*
 * Unity container extension that adds EventCreationStrategy at the PreCreation stage, so event
 * dependencies come from the given aggregator.
 */
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.ObjectBuilder;

using Telvimex.LabCore.Unity;

namespace Telvimex.LabCore.Events.Unity
{
    public class EventCreation : UnityContainerExtension
    {
        public EventCreation(IEventAggregator eventAggregator)
        {
            Guard.ArgumentIsNotNull(eventAggregator, "eventAggregator");

            EventAggregator = eventAggregator;
        }

        public IEventAggregator EventAggregator { get; private set; }

        protected override void Initialize()
        {
            // BuildTracking is ensured first because the strategy reads its policy to decide
            // whether an event is being built as a dependency.
            Container.EnsureExtension<BuildTracking>();

            Context.Strategies.Add(new EventCreationStrategy(EventAggregator), UnityBuildStage.PreCreation);
        }
    }
}
