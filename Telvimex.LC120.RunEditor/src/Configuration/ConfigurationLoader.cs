/*
 * Reads the predefined thermal profiles from an XML file, validates it against the embedded schema
 * and deserializes it with XmlSerializer. The file is looked up first in the Configuration folder
 * next to the executing assembly, then by bare file name relative to the current working
 * directory. If neither exists, a FileNotFoundException naming the first path is raised.
 */
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Telvimex.LC120.RunEditor.Interface.RunEditorConfiguration;
using System.Reflection;

namespace Telvimex.LC120.RunEditor.Configuration
{
    /// <summary>
    /// Load configuration based on given settings
    /// </summary>
    public static class ConfigurationLoader
    {
        private static string predefinedThermalProfilesFileName = "RunEditorPredefinedThermalProfiles.xml";

        /// <summary>
        /// Computed once, when the type is initialized, from the location of the assembly that
        /// holds this class.
        /// </summary>
        private static string runEditorConfigurationPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Configuration");

        public static RunEditorPredefinedThermalProfiles GetPredefinedThermalProfiles()
        {
            RunEditorPredefinedThermalProfiles predefinedTemperatureProfiles;
            var predefinedThermalProfilesPath = Path.Combine(runEditorConfigurationPath, predefinedThermalProfilesFileName);
            // The assembly-relative path wins whenever both files exist.
            if (File.Exists(predefinedThermalProfilesPath))
            {
                using (var fileStream = new FileStream(predefinedThermalProfilesPath, FileMode.Open, FileAccess.Read))
                {
                    predefinedTemperatureProfiles = LoadRunEditorPredefinedThermalProfiles(fileStream);
                }
            }
            else if (File.Exists(predefinedThermalProfilesFileName))
            {
                //reading the current predefined thermal profile for debug purpose
                using (var fileStream = new FileStream(predefinedThermalProfilesFileName, FileMode.Open, FileAccess.Read))
                {
                    // A relative name is resolved against the process's current directory, so
                    // which file is found depends on how the application was started.
                    predefinedTemperatureProfiles = LoadRunEditorPredefinedThermalProfiles(fileStream);
                }
            }
            else
            {
                // The message gives the assembly-relative path, not the fallback name.
                throw new FileNotFoundException("The run editor configuration file was not found: " + predefinedThermalProfilesPath);
            }

            return predefinedTemperatureProfiles;
        }

        private static RunEditorPredefinedThermalProfiles LoadRunEditorPredefinedThermalProfiles(Stream fileStream)
        {
            RunEditorPredefinedThermalProfiles predefinedTemperatureProfiles = null;

            XmlSchemaSet schemas = new XmlSchemaSet();
            // Each read of this property rewinds the provider's shared schema stream and wraps it
            // in a new reader.
            schemas.Add(null, ConfigurationSchemaProvider.RunEditorPredefinedThermalProfilesSchema);

            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.IgnoreWhitespace = true;
            readerSettings.IgnoreComments = true;
            readerSettings.Schemas = schemas;
            // Schema validation with no ValidationEventHandler attached, so a schema error
            // surfaces as an XmlSchemaValidationException from Deserialize rather than as a partly
            // filled object.
            readerSettings.ValidationType = ValidationType.Schema;
            // None turns off inline schemas, schemaLocation hints and warning reports; only the
            // embedded schema is applied.
            readerSettings.ValidationFlags = XmlSchemaValidationFlags.None;

            using (XmlReader xmlReader = XmlReader.Create(fileStream, readerSettings))
            {
                XmlSerializer ser;

                ser = new XmlSerializer(typeof(RunEditorPredefinedThermalProfiles));

                predefinedTemperatureProfiles = ser.Deserialize(xmlReader) as RunEditorPredefinedThermalProfiles;
            }

            return predefinedTemperatureProfiles;
        }
    }
}
