namespace Telvimex.LabCore.Unity
{
    using Microsoft.Practices.ObjectBuilder2;

    /// <summary>
    /// Build tracking strategy.
    /// </summary>
    public class BuildTrackingStrategy : BuilderStrategy
    {
        /// <summary>
        /// Called during the chain of responsibility for a build operation. The
        /// PreBuildUp method is called when the chain is being executed in the
        /// forward direction.
        /// </summary>
        /// <param name="context">Context of the build operation.</param>
        public override void PreBuildUp(IBuilderContext context)
        {
            Guard.ArgumentIsNotNull(context, "context");

            IBuildTrackingPolicy policy = BuildTracking.GetPolicy(context);
            if (policy == null)
            {
                policy = BuildTracking.SetPolicy(context);
            }

            // The key is pushed in PreBuildUp and popped in PostBuildUp. A build that throws
            // between the two skips the pop and leaves its key on the stack.
            policy.BuildKeys.Push(context.BuildKey);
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

            IBuildTrackingPolicy policy = BuildTracking.GetPolicy(context);
            // The count check prevents an exception when PostBuildUp runs without a matching push.
            if (policy != null && policy.BuildKeys.Count > 0)
            {
                policy.BuildKeys.Pop();
            }
        }
    }
}
