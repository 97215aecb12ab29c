namespace Telvimex.LabCore.Tracing
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    using Configuration;
    using Telvimex.LabCore.Configuration.Sources;
    using global::log4net.Config;
    using global::log4net.Core;

    /// <summary>
    /// Core implementation of an tracer factory that create log4net tracer instance.
    /// </summary>
    /// <seealso cref="Telvimex.LabCore.Tracing.TracerFactoryBase" />
    public class Log4NetTracerFactory : TracerFactoryBase
    {
        private const string Log4NetSectionName = "log4net";
        private const string Log4NetSectionQuery = "//log4net";

        /// <summary>
        /// Initializes a new instance of the <see cref="Log4NetTracerFactory" /> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <exception cref="System.ArgumentNullException">Configuration is not set to an instance of an object.</exception>
        public Log4NetTracerFactory(IConfigurationSource configuration)
        {
            Guard.ArgumentIsNotNull(configuration, "configuration");

            DefaultSection log4NetConfig = configuration.GetSection(Log4NetSectionName) as DefaultSection;
            TracingSection tracingSection = configuration.GetSection<TracingSection>();

            if (log4NetConfig != null)
            {
                // Watching works only when the log4net section came from a physical file; an
                // in-memory configuration falls through to the one-time Configure below.
                if (tracingSection != null && tracingSection.TracerFactory.Watch && HasFile(log4NetConfig))
                {
                    XmlConfigurator.ConfigureAndWatch(new FileInfo(FilePath(log4NetConfig)));
                }
                else
                {
                    string xmlConfig = log4NetConfig.SectionInformation.GetRawXml();
                    XmlDocument log4NetXmlDoc = new XmlDocument();
                    log4NetXmlDoc.LoadXml(xmlConfig);

                    // The raw XML of the section has log4net as its root element, so this query
                    // finds that root and passes it to log4net.
                    XmlElement log4NetConfigEl = log4NetXmlDoc.SelectSingleNode(Log4NetSectionQuery) as XmlElement;
                    if (log4NetConfigEl != null)
                    {
                        XmlConfigurator.Configure(log4NetConfigEl);
                    }
                }
            }
        }

        // CurrentConfiguration is read in methods of their own: Mono's System.Configuration lacks
        // it, and the constructor must still compile there when no file is watched.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool HasFile(ConfigurationSection section)
        {
            return section.CurrentConfiguration.HasFile;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string FilePath(ConfigurationSection section)
        {
            return section.CurrentConfiguration.FilePath;
        }

        /// <summary>
        /// Creates the instance of the tracer.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>A tracer instance.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="name" /> is either null or empty.</exception>
        public override ITracer Create(string name)
        {
            Guard.ArgumentIsNotNullOrEmpty(name, "name");

            // GetCallingAssembly picks up whichever assembly called this method directly. When the
            // call arrives through the Tracer facade, that assembly is the facade's own, not the
            // end caller's, which selects the log4net repository the logger belongs to.
            return new Log4NetTracer(LoggerManager.GetLogger(Assembly.GetCallingAssembly(), name));
        }
    }
}
