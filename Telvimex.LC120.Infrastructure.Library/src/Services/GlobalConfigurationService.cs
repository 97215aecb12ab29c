/*
 * Builds the program-wide configuration on the first call to GetGlobalConfiguration and caches it.
 * The constraints file path is resolved, the file is read through a schema-validating reader into
 * a ConstraintsConfiguration, and its editor constraints are combined with the plate size from the
 * settings. GetValue reads appSettings directly on each call.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Telvimex.LC120.Infrastructure.Interface.Configuration;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library.Properties;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// The program-wide configuration: the plate (size and number of samples from the settings)
    /// and the run and sample editor constraints, read once from the constraints configuration
    /// file (ConstraintsConfigurationFile, relative to the program's folder) and checked
    /// against its schema.
    /// </summary>
    public class GlobalConfigurationService : IGlobalConfigurationService
    {
        /// <summary>
        /// Stays null until the first successful load, so a load that throws is tried again on the
        /// next call.
        /// </summary>
        private GlobalConfigurationContainer configuration;

        public GlobalConfigurationContainer GetGlobalConfiguration()
        {
            if (this.configuration == null)
            {
                ConstraintsConfiguration constraints = LoadConstraints(ConstraintsFilePath);
                Size plateSize = new Size(Settings.Default.PlateColumns, Settings.Default.PlateRows);
                // The sample count is columns times rows; for example, 12 columns and 8 rows give
                // 96.
                this.configuration = new GlobalConfigurationContainer(
                    plateSize.Width * plateSize.Height,
                    plateSize,
                    constraints.RunEditorConstraintConfiguration,
                    constraints.SampleEditorConstraintConfiguration);
            }
            return this.configuration;
        }

        /// <summary>A value of the program's appSettings; null when there is none.</summary>
        public string GetValue(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        internal static string ConstraintsFilePath
        {
            get
            {
                string file = Settings.Default.ConstraintsConfigurationFile;
                // A relative name is resolved against the application's base directory, not the
                // current working directory.
                return Path.IsPathRooted(file)
                    ? file
                    : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
            }
        }

        private static ConstraintsConfiguration LoadConstraints(string path)
        {
            XmlReaderSettings readerSettings = new XmlReaderSettings
            {
                IgnoreWhitespace = true,
                IgnoreComments = true,
                ValidationType = ValidationType.Schema,
                ValidationFlags = XmlSchemaValidationFlags.None,
            };
            // With a null target namespace, the schema's own targetNamespace is used.
            readerSettings.Schemas.Add(null, ConfigurationSchemaProvider.ConstraintsConfigurationSchema);
            using (XmlReader reader = XmlReader.Create(path, readerSettings))
            {
                // Validation runs while the serializer reads, so a file that breaks the schema
                // fails here and no configuration is cached.
                return (ConstraintsConfiguration)new XmlSerializer(typeof(ConstraintsConfiguration)).Deserialize(reader);
            }
        }
    }
}
