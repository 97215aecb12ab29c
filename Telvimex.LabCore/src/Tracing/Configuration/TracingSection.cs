using System;
using System.Configuration;

using Telvimex.LabCore.Configuration;
using Telvimex.LabCore.Unity;

namespace Telvimex.LabCore.Tracing.Configuration
{
    /// <summary>
    /// The tracing section: which tracer factory, trace reader and trace manager the container
    /// builds (the empty ones where none is configured).
    /// </summary>
    [ConfigurationSection(SectionName)]
    public class TracingSection : SectionBase
    {
        internal const String SectionName = "telvimex.labcore.tracing";

        private const String TracerFactoryProperty = "tracerFactory";

        private const String TraceReaderProperty = "traceReader";

        private const String TraceManagerProperty = "traceManager";

        [ConfigurationProperty(TracerFactoryProperty)]
        public TracerFactoryElement TracerFactory
        {
            get { return (TracerFactoryElement)this[TracerFactoryProperty]; }
        }

        [ConfigurationProperty(TraceReaderProperty)]
        public TraceReaderElement TraceReader
        {
            get { return (TraceReaderElement)this[TraceReaderProperty]; }
        }

        [ConfigurationProperty(TraceManagerProperty)]
        public TraceManagerElement TraceManager
        {
            get { return (TraceManagerElement)this[TraceManagerProperty]; }
        }
    }

    /// <summary>
    /// The configured tracer factory; with watch="true" the log4net configuration file is watched
    /// for changes.
    /// </summary>
    public class TracerFactoryElement : ComponentElement<ITracerFactory>
    {
        private const String WatchProperty = "watch";

        [ConfigurationProperty(WatchProperty, DefaultValue = false)]
        public bool Watch
        {
            get { return (bool)this[WatchProperty]; }
        }

        public override void Configure(Microsoft.Practices.Unity.IUnityContainer container)
        {
            RegisterType(container, LifetimeManagers.ContainerControlled);
        }
    }

    /// <summary>
    /// The configured trace reader.
    /// </summary>
    public class TraceReaderElement : ComponentElement<ITraceReader>
    {
        public override void Configure(Microsoft.Practices.Unity.IUnityContainer container)
        {
            RegisterType(container, LifetimeManagers.ContainerControlled);
        }
    }

    /// <summary>
    /// The configured trace manager.
    /// </summary>
    public class TraceManagerElement : ComponentElement<ITraceManager>
    {
        public override void Configure(Microsoft.Practices.Unity.IUnityContainer container)
        {
            RegisterType(container, LifetimeManagers.ContainerControlled);
        }
    }
}
