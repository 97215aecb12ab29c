/*
 * Builds a configuration source in memory from a raw log4net section and a tracing section naming
 * Log4NetTracerFactory. It applies that source to a Unity container with ConfigureConfiguration
 * before ConfigureTracing, then resolves a component that takes an ITracer in its constructor. The
 * first test reads back what the MemoryAppender caught; the second checks the fallback when no
 * tracing section is present.
 */
using System.Configuration;
using System.Linq;
using System.Xml;
using log4net.Appender;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.Configuration.Sources;
using Telvimex.LabCore.Configuration.Unity;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.Tracing.Configuration;
using Telvimex.LabCore.Tracing.Unity;
using Telvimex.LabCore.Unity;
using Xunit;

namespace Telvimex.LabCore.Tests
{
    /// <summary>
    /// Tracing configured by the tracing section goes to log4net, each component getting a
    /// tracer named after itself.
    /// </summary>
    public class TracingTests
    {
        public class TracedComponent
        {
            public TracedComponent(ITracer tracer)
            {
                Tracer = tracer;
            }

            public ITracer Tracer { get; private set; }
        }

        [Fact]
        public void ComponentTracerWritesToLog4Net()
        {
            var log4NetSection = new DefaultSection();
            // The root logger at INFO with only the memory appender keeps the warning and drops
            // the debug call.
            log4NetSection.SectionInformation.SetRawXml(
                "<log4net><appender name=\"memory\" type=\"log4net.Appender.MemoryAppender\" />" +
                "<root><level value=\"INFO\" /><appender-ref ref=\"memory\" /></root></log4net>");
            var tracingSection = new TracingSection();
            // The factory type is given by assembly-qualified name so the section can load it.
            tracingSection.Deserialize(XmlReader.Create(new System.IO.StringReader(
                "<telvimex.labcore.tracing><tracerFactory type=\"" + typeof(Log4NetTracerFactory).AssemblyQualifiedName + "\" /></telvimex.labcore.tracing>")));
            var configuration = new StaticConfigurationSource();
            configuration.Add("log4net", log4NetSection);
            configuration.Add(tracingSection);

            using (var container = new UnityContainer().RegisterDefaultExtensions())
            {
                container.ConfigureConfiguration(configuration);
                container.ConfigureTracing();

                var component = container.Resolve<TracedComponent>();
                component.Tracer.Warning("Disk {0} is full", "C");
                component.Tracer.Debug("not written below INFO");

                // The appender is taken from the repository of the assembly that contains Tracer,
                // where the section is expected to have been applied.
                var memory = log4net.LogManager.GetRepository(typeof(Tracer).Assembly).GetAppenders().OfType<MemoryAppender>().Single();
                // Other tests of this assembly log to the same repository meanwhile.
                var events = memory.GetEvents().Where(e => e.LoggerName == typeof(TracedComponent).FullName);
                // Exactly one event under this component's logger: the warning, with its argument
                // formatted into the text.
                var written = Assert.Single(events);
                Assert.Equal(log4net.Core.Level.Warn, written.Level);
                Assert.Equal("Disk C is full", written.RenderedMessage);
                Assert.False(component.Tracer.IsCategoryEnabled(Category.Debug));
            }
        }

        [Fact]
        public void WithoutTracingSectionTracersWriteNothing()
        {
            using (var container = new UnityContainer().RegisterDefaultExtensions())
            {
                container.ConfigureConfiguration(new StaticConfigurationSource());
                container.ConfigureTracing();

                // Without a tracing section the container falls back to EmptyTracerFactory, whose
                // tracers report even Error as disabled.
                Assert.IsType<EmptyTracerFactory>(container.Resolve<ITracerFactory>());
                Assert.False(container.Resolve<TracedComponent>().Tracer.IsCategoryEnabled(Category.Error));
            }
        }
    }
}
