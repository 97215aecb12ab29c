namespace Telvimex.LabCore.Tracing.Unity
{
    using Microsoft.Practices.ObjectBuilder2;
    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Unity.ObjectBuilder;
    using Telvimex.LabCore.Unity;

    /// <summary>
    /// A container extension that provides tracer creation.
    /// </summary>
    public class TracerCreation : UnityContainerExtension
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TracerCreation"/> class.
        /// </summary>
        /// <param name="factory">The factory.</param>
        public TracerCreation(ITracerFactory factory)
        {
            Guard.ArgumentIsNotNull(factory, "factory");

            Factory = factory;
        }

        /// <summary>
        /// Gets the factory.
        /// </summary>
        /// <value>The factory.</value>
        public ITracerFactory Factory
        {
            get;
            private set;
        }

        protected override void Initialize()
        {
            // BuildTracking has to be installed, because the creation strategy reads the stack of
            // build keys to find out which type is asking for the tracer.
            Container.EnsureExtension<BuildTracking>();

            // This runs at PreCreation so that the plan policy is in place before the creation
            // stage looks for it.
            Context.Strategies.Add(new TracerCreationStrategy(Factory), UnityBuildStage.PreCreation);

            // The static Tracer facade is switched to the same factory, so code outside the
            // container logs through the same backend.
            Tracer.SetFactory(Factory);
        }
    }
}
