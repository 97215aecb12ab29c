namespace Telvimex.LC120.Infrastructure.Interface.Configuration
{
    using System.IO;
    using System.Reflection;
    using System.Xml;

    public static class ConfigurationSchemaProvider
    {
        private static readonly Stream ConfigurationSchemaStream;

        /// <summary>
        /// A custom implementation solely for initializing static fields, to avoid the assembly being marked
        /// with BeforeFieldInit which would cause the static field initializer to run when other static members
        /// of this class were accessed.
        /// </summary>
        static ConfigurationSchemaProvider()
        {
            // The schema is embedded in this assembly.
            ConfigurationSchemaStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "Telvimex.LC120.Infrastructure.Interface.Configuration.ConstraintsConfiguration.xsd");
        }

        public static XmlReader ConstraintsConfigurationSchema
        {
            get
            {
                // One stream is shared by every reader, so it is rewound before each read; readers
                // created earlier lose their position when this runs again.
                ConfigurationSchemaStream.Seek(0, SeekOrigin.Begin);
                return XmlReader.Create(ConfigurationSchemaStream);
            }
        }
    }
}
