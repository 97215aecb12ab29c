namespace Telvimex.LabCore.Unity
{
    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Unity.ObjectBuilder;

    /// <summary>
    /// Container extension that resolves enumerable types.
    /// </summary>
    public class EnumerableResolution : UnityContainerExtension
    {
        /// <summary>
        /// Initialize the container with this extension's functionality.
        /// </summary>
        /// <remarks>
        /// When overridden in a derived class, this method will modify the given
        /// <see cref="T:Microsoft.Practices.Unity.UnityContainer"/> by adding strategies, policies, etc. to
        /// install it's functions into the container.
        /// </remarks>
        protected override void Initialize()
        {
            // This runs at PreCreation, ahead of the creation stage, so IEnumerable<T> is never
            // built as a type.
            Context.Strategies.AddNew<EnumerableResolutionStrategy>(UnityBuildStage.PreCreation);
        }
    }
}
