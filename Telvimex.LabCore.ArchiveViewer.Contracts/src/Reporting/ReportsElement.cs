namespace Telvimex.LabCore.ArchiveViewer.Contracts.Reporting
{
    using System.Configuration;
    using Telvimex.LabCore.Configuration;

    /// <summary>
    /// Defines the reports element for the application.
    /// </summary>
    public class ReportsElement : ElementBase
    {
        /// <summary>
        /// The output path property. 
        /// </summary>
        private const string OutputPathProperty = "outputPath";

        /// <summary>
        /// Gets the output path for the reports.
        /// </summary>
        [ConfigurationProperty(OutputPathProperty, IsRequired = true)]
        public string OutputPath
        {
            // The setting is marked required, so loading configuration fails when outputPath is
            // missing. There is no setter, so the value comes only from the configuration file.
            get { return (string)this[OutputPathProperty]; }
        }
    }
}
