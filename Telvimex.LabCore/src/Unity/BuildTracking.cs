namespace Telvimex.LabCore.Unity
{
    using Microsoft.Practices.ObjectBuilder2;
    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Unity.ObjectBuilder;

    /// <summary>
    /// Unity container extension that builds tracking.
    /// </summary>
    public class BuildTracking : UnityContainerExtension
    {
        /// <summary>
        /// Initialize the container with this extension's functionality.
        /// </summary>
        protected override void Initialize()
        {
            // Tracking runs at TypeMapping, so the pushed key is the one requested, before any
            // mapping to a concrete type.
            Context.Strategies.AddNew<BuildTrackingStrategy>(UnityBuildStage.TypeMapping);
        }

        /// <summary>
        /// Gets the build tracking policy.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The current instance of a build tracking policy.</returns>
        public static IBuildTrackingPolicy GetPolicy(IBuilderContext context)
        {
            Guard.ArgumentIsNotNull(context, "context");

            // The lookup is local only, so the policy is read from this context's own policy list.
            return context.Policies.Get<IBuildTrackingPolicy>(context.BuildKey, true);
        }

        /// <summary>
        /// Sets the build tracking policy.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The created instance of a build tracking policy.</returns>
        public static IBuildTrackingPolicy SetPolicy(IBuilderContext context)
        {
            Guard.ArgumentIsNotNull(context, "context");

            IBuildTrackingPolicy policy = new BuildTrackingPolicy();
            // The policy is stored as the default, so one shared stack covers every build key in
            // that policy list.
            context.Policies.SetDefault(policy);

            return policy;
        }
    }
}
