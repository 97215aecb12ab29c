using System;
using System.Configuration;

namespace Telvimex.LabCore.Configuration.Sources
{
    /// <summary>
    /// Represents a LabCore.Configuration file.
    /// </summary>
    /// <remarks>
    /// This source will read it's settings from these sources:
    /// <list type="number">
    /// <item>All standard machine configuration files (machine.config, web.config, exe.config) according to their order.</item>
    /// <item>The current active config file.</item>
    /// </list>
    /// </remarks>
    public class FileConfigurationSource
    :
        FileConfigurationSourceBase
    {
        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="FileConfigurationSource"/> class.
        /// </summary>
        /// <param name="path">Absolute path to a configuration file.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="path"/> is <see langword="null"/>.
        /// </exception>
        public FileConfigurationSource(String path)
        {
            // Only the path is stored. The file is not touched until the first query.
            Guard.ArgumentIsNotNullOrEmpty(path, "path");

            Path = path;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the path to the configuration file.
        /// </summary>
        /// <value>
        /// The path to the configuration file.
        /// </value>
        public String Path
        {
            get;

            private set;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Actually loads the configuration file.
        /// </summary>
        /// <returns>
        /// A <see cref="Configuration"/> object based on machine configuration but mapped with the configuration file.
        /// </returns>
        protected override System.Configuration.Configuration OpenConfiguration()
        {
            // Only the exe-level file is remapped. Machine-level configuration stays the parent,
            // so its sections are visible through this source too.
            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap() { ExeConfigFilename = Path };

            // ConfigurationUserLevel.None means no roaming or local user files are merged.
            return ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
        }
        #endregion
    }
}
