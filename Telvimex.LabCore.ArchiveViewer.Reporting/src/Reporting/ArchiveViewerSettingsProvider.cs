/*
 * Loads the laboratory report settings by checking that the settings file exists in the program's
 * base folder and then deserializing its whole text with the XML serializer. It traces an error
 * and returns null when the file is missing or does not deserialize.
 */
namespace Telvimex.LabCore.ArchiveViewer.Reporting
{
    using System;
    using System.IO;
    using System.Xml.Serialization;
    using Telvimex.LabCore.IO;
    using Telvimex.LabCore.Tracing;

    /// <summary>
    /// Reads the report settings from ArchiveViewerSettings.xml beside the program.
    /// </summary>
    public class ArchiveViewerSettingsProvider : IArchiveViewerSettingsProvider
    {
        /// <summary>
        /// The settings file, looked up in the program folder.
        /// </summary>
        public const string SettingsFileName = "ArchiveViewerSettings.xml";

        private readonly IFileSystemAdapter fileSystemAdapter;
        private readonly ITracer tracer;

        public ArchiveViewerSettingsProvider(IFileSystemAdapter fileSystemAdapter, ITracer tracer)
        {
            Guard.ArgumentIsNotNull(fileSystemAdapter, () => fileSystemAdapter);
            Guard.ArgumentIsNotNull(tracer, () => tracer);

            this.fileSystemAdapter = fileSystemAdapter;
            this.tracer = tracer;
        }

        private static string SettingsFilePath
        {
            // The path is rebuilt on each access from the application domain's base directory, not
            // from the current working directory.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SettingsFileName); }
        }

        /// <summary>
        /// Returns the settings, or null when the file is missing or cannot be read.
        /// </summary>
        public ArchiveViewerSettings GetSettings()
        {
            if (!this.fileSystemAdapter.FileExists(SettingsFilePath))
            {
                this.tracer.Error("The archive viewer settings file '" + SettingsFilePath + "' does not exist.");
                return null;
            }

            // The XML serializer reports malformed or mismatched content as
            // InvalidOperationException, and only that exception is turned into null here. An
            // exception thrown while reading the file reaches the caller.
            try
            {
                using (var reader = new StringReader(this.fileSystemAdapter.ReadAllText(SettingsFilePath)))
                {
                    return (ArchiveViewerSettings)new XmlSerializer(typeof(ArchiveViewerSettings)).Deserialize(reader);
                }
            }
            catch (InvalidOperationException exception)
            {
                this.tracer.Exception(exception, "The archive viewer settings file '" + SettingsFilePath + "' is not valid.");
                return null;
            }
        }

        public bool IsCorrectSettingsFile()
        {
            // Reads and parses the file again on every call and traces the same errors as
            // GetSettings.
            return this.GetSettings() != null;
        }
    }
}
