namespace Telvimex.LabCore.Tracing
{
    using System;

    /// <summary>
    /// Base of tracer factories: a tracer for a type is the tracer named after the type's full name.
    /// </summary>
    public abstract class TracerFactoryBase : ITracerFactory
    {
        public abstract ITracer Create(string name);

        public ITracer Create(Type type)
        {
            Guard.ArgumentIsNotNull(type, "type");

            return Create(type.FullName);
        }

        public ITracer Create<T>()
        {
            return Create(typeof(T));
        }
    }

    /// <summary>
    /// The factory used while none is configured: its tracers write nothing.
    /// </summary>
    public class EmptyTracerFactory : TracerFactoryBase
    {
        public override ITracer Create(string name)
        {
            return new EmptyTracer();
        }

        private sealed class EmptyTracer : ITracer
        {
            public void Write(Category category, string message, params object[] arguments)
            {
            }

            public void Write(Category category, Exception exception, string message, params object[] arguments)
            {
            }

            public void Write(TraceEntry entry)
            {
            }

            public bool IsCategoryEnabled(Category category)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// The trace manager used while none is configured: it changes nothing.
    /// </summary>
    public class EmptyTraceManager : ITraceManager
    {
        public void Configure(Category category)
        {
        }

        public void Configure(string source, Category category)
        {
        }
    }
}
