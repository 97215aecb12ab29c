/*
 * Sets up tracing in a Unity container from the tracing section of the container's configuration
 * source. The factory, trace reader and trace manager are each checked on their own, so the
 * section can configure some of them while the rest fall back to empty implementations.
 */
namespace Telvimex.LabCore.Tracing.Unity
{
    using Microsoft.Practices.Unity;
    using Telvimex.LabCore.Configuration.Sources;
    using Telvimex.LabCore.Tracing.Configuration;
    using Telvimex.LabCore.Unity;

    /// <summary>
    /// Container extensions for the tracer building.
    /// </summary>
    public static class TracingExtensions
    {
        /// <summary>
        /// Customizes the tracer function to provide a configuration call for the tracer.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <returns>The same <see cref="IUnityContainer"/>.</returns>
        public static IUnityContainer ConfigureTracing(this IUnityContainer container)
        {
            Guard.ArgumentIsNotNull(container, "container");

            // The container must already have an IConfigurationSource registered before this call.
            IConfigurationSource configuration = container.Resolve<IConfigurationSource>();
            var tracingSection = configuration.GetSection<TracingSection>();

            // A missing section and an element without a configured type both lead to the
            // fallback.
            if (tracingSection != null && tracingSection.TracerFactory.ConfiguredType != null)
            {
                tracingSection.TracerFactory.Configure(container);
            }
            else
            {
                // The getter returns a new manager on each access, so each fallback is a single
                // instance of its own.
                container.RegisterType<ITracerFactory, EmptyTracerFactory>(LifetimeManagers.ContainerControlled);
            }

            if (tracingSection != null && tracingSection.TraceReader.ConfiguredType != null)
            {
                tracingSection.TraceReader.Configure(container);
            }
            else
            {
                container.RegisterType<ITraceReader, EmptyTraceReader>(LifetimeManagers.ContainerControlled);
            }

            if (tracingSection != null && tracingSection.TraceManager.ConfiguredType != null)
            {
                tracingSection.TraceManager.Configure(container);
            }
            else
            {
                container.RegisterType<ITraceManager, EmptyTraceManager>(LifetimeManagers.ContainerControlled);
            }

            // Runs after the three registrations; TracerCreation's initialization also hands its
            // factory to the static Tracer facade.
            container.EnsureExtension<TracerCreation>();

            return container;
        }
    }
}
