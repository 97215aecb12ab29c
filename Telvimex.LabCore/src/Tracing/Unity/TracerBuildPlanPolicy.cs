namespace Telvimex.LabCore.Tracing.Unity
{
    using System;
    using Microsoft.Practices.ObjectBuilder2;

    /// <summary>
    /// A tracer build plan policy that is used to build a tracer instance based on target type.
    /// </summary>
    public class TracerBuildPlanPolicy : IBuildPlanPolicy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TracerBuildPlanPolicy"/> class.
        /// </summary>
        /// <param name="factory">The factory.</param>
        /// <param name="tracerType">Type of the tracer.</param>
        /// <exception cref="ArgumentNullException">
        /// 	<para>Factory is not set to an instance of an object.;factory</para>
        /// 	<para>- or -</para>
        /// 	<para>tracerType is not set to an instance of an object.;tracerType</para>
        /// </exception>
        public TracerBuildPlanPolicy(ITracerFactory factory, Type tracerType)
        {
            Guard.ArgumentIsNotNull(factory, "factory");
            Guard.ArgumentIsNotNull(tracerType, "tracerType");

            Factory = factory;
            TracerType = tracerType;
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
        /// Gets the tracer type.
        /// </summary>
        /// <value>The type of the tracer.</value>
        public Type TracerType
        {
            get;
            private set;
        }

        /// <summary>
        /// Executes the build up command.
        /// </summary>
        /// <param name="context">The current build context.</param>
        /// <exception cref="ArgumentNullException"><paramref name="context"/> is not set to an instance of an object.</exception>
        public void BuildUp(IBuilderContext context)
        {
            Guard.ArgumentIsNotNull(context, "context");

            // When an instance already exists, for example from a registered mapping or a BuildUp
            // call, it is kept and no tracer is created.
            if (context.Existing == null)
            {
                // The tracer is named after the type that requested it, not after ITracer itself.
                ITracer tracer = Factory.Create(TracerType);
                context.Existing = tracer;
            }
        }
    }
}
