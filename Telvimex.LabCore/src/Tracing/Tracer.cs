namespace Telvimex.LabCore.Tracing
{
    using System.Threading;

    /// <summary>
    /// A singleton-like facade that wraps a ITracerFactory instance.
    /// </summary>
    public static class Tracer
    {
        /// <summary>
        /// Until SetFactory is called, every tracer comes from the empty factory, so writes made
        /// before the container configures tracing are not recorded.
        /// </summary>
        private static ITracerFactory internalFactory = CreateDefaultFactory();

        /// <summary>
        /// Creates an instance of tracer.
        /// </summary>
        /// <value>An instance of <see cref="ITracerFactory"/> or an instance of the default tracer factory.</value>
        public static ITracerFactory Factory
        {
            get { return internalFactory; }
        }

        /// <summary>
        /// Sets the factory.
        /// </summary>
        /// <param name="factory">The factory.</param>
        public static void SetFactory(ITracerFactory factory)
        {
            // Passing null restores the default factory instead of storing null, so Factory and
            // Create never dereference a null field.
            if (factory == null)
            {
                factory = CreateDefaultFactory();
            }

            // The swap is atomic, but tracers that were already created keep the factory that made
            // them.
            Interlocked.Exchange(ref internalFactory, factory);
        }

        /// <summary>
        /// Creates the specified name of a tracer.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>An instance of a tracer.</returns>
        public static ITracer Create(string name)
        {
            return internalFactory.Create(name);
        }

        /// <summary>
        /// Creates an instance of a tracer for a specific type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>An instance of a tracer.</returns>
        public static ITracer Create(System.Type type)
        {
            return internalFactory.Create(type);
        }

        /// <summary>
        /// Creates this instance of a tracer for a specific generic type.
        /// </summary>
        /// <typeparam name="T">The specified type</typeparam>
        /// <returns>An instance of a tracer.</returns>
        public static ITracer Create<T>()
        {
            return internalFactory.Create<T>();
        }

        private static ITracerFactory CreateDefaultFactory()
        {
            return new EmptyTracerFactory();
        }
    }
}
