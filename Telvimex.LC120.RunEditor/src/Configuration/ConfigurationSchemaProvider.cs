/*
 * Supplies the XSD for the predefined thermal profiles file, read from a manifest resource of this
 * assembly. The resource stream is opened once in the static constructor and kept for the life of
 * the process. Each property read rewinds that single stream and hands out a new XmlReader over
 * it.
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
    /// Provides schema for loading of files.
    /// </summary>
    public static class ConfigurationSchemaProvider
    {
        #region Private Fields

        private static Stream runEditorPredefinedThermalProfilesSchemaStream;

        #endregion Private Fields


        #region Constructor

        static ConfigurationSchemaProvider()
        {
            runEditorPredefinedThermalProfilesSchemaStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Telvimex.LC120.RunEditor.Configuration.RunEditorPredefinedThermalProfiles.xsd");
        }

        #endregion Constructor


        #region Properties

        /// <summary>
        /// Gets the RunEditorPredefinedThermalProfiles schema.
        /// </summary>
        public static XmlReader RunEditorPredefinedThermalProfilesSchema
        {
            get 
            {
                // The rewind is needed because an earlier reader has already consumed the stream;
                // readers from this property share one stream position.
                runEditorPredefinedThermalProfilesSchemaStream.Seek(0, SeekOrigin.Begin);
                return XmlReader.Create(runEditorPredefinedThermalProfilesSchemaStream);
            }
        }

        #endregion Properties
    }
}
