namespace Telvimex.LabCore.Tracing.Unity
{
    using System;
    using System.Linq;
    using Microsoft.Practices.ObjectBuilder2;
    using Telvimex.LabCore.Unity;

    /// <summary>
    /// A unity builder strategy that performs the tracer build up.
    /// </summary>
    public class TracerCreationStrategy : BuilderStrategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TracerCreationStrategy"/> class.
        /// </summary>
        /// <param name="factory">The factory.</param>
        /// <exception cref="ArgumentNullException"><paramref name="factory"/> is not set to an instance of an object.</exception>
        public TracerCreationStrategy(ITracerFactory factory)
        {
            Guard.ArgumentIsNotNull(factory, "factory");

            Factory = factory;
        }

        /// <summary>
        /// Gets the tracer factory.
        /// </summary>
        /// <value>The tracer factory.</value>
        public ITracerFactory Factory
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is policy set.
        /// </summary>
        /// <value><b>true</b> if this instance is policy set; otherwise, <b>false</b>.</value>
        public bool IsPolicySet
        {
            get;
            private set;
        }

        /// <summary>
        /// Called during the chain of responsibility for a build operation. The
        /// PreBuildUp method is called when the chain is being executed in the
        /// forward direction.
        /// </summary>
        /// <param name="context">Context of the build operation.</param>
        public override void PreBuildUp(IBuilderContext context)
        {
            Guard.ArgumentIsNotNull(context, "context");

            // The policy is only added when none is registered, so an explicit registration for
            // ITracer still takes precedence.
            if (typeof(ITracer).Equals(context.BuildKey.Type) && context.Policies.Get<IBuildPlanPolicy>(context.BuildKey) == null)
            {
                Type tracerType = GetTracerType(context);
                var policy = new TracerBuildPlanPolicy(Factory, tracerType);

                context.Policies.Set<IBuildPlanPolicy>(policy, context.BuildKey);
                // This flag is instance state on a strategy shared by every build, so nested or
                // concurrent ITracer builds overwrite one another's flag.
                IsPolicySet = true;
            }
        }

        /// <summary>
        /// Called during the chain of responsibility for a build operation. The
        /// PostBuildUp method is called when the chain has finished the PreBuildUp
        /// phase and executes in reverse order from the PreBuildUp calls.
        /// </summary>
        /// <param name="context">Context of the build operation.</param>
        public override void PostBuildUp(IBuilderContext context)
        {
            Guard.ArgumentIsNotNull(context, "context");

            if (IsPolicySet)
            {
                // The plan is cleared after the build so that the next resolve of ITracer works
                // out its requesting type again.
                context.Policies.Clear<IBuildPlanPolicy>(context.BuildKey);
                IsPolicySet = false;
            }
        }

        private static Type GetTracerType(IBuilderContext context)
        {
            Guard.ArgumentIsNotNull(context, "context");

            Type type = typeof(ITracer);
            IBuildTrackingPolicy policy = BuildTracking.GetPolicy(context);
            // The top of the stack is the ITracer key itself and the element below it is the type
            // being built that depends on it. For a Foo that needs an ITracer, the stack is
            // [ITracer, Foo], so the type is Foo.
            if (policy != null && policy.BuildKeys.Count >= 2)
            {
                // A direct resolve of ITracer has only one key, so the type falls back to
                // typeof(ITracer).
                type = policy.BuildKeys.ElementAt(1).Type;
            }

            return type;
        }
    }
}
