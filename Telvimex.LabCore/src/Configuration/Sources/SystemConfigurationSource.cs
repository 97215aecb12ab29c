using System.Configuration;

namespace Telvimex.LabCore.Configuration.Sources
{
    /// <summary>
    /// Represents a configuration source, defined by the System.
    /// </summary>
    public class SystemConfigurationSource
    :
        FileConfigurationSourceBase
    {
        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemConfigurationSource"/> class.
        /// </summary>
        public SystemConfigurationSource()
        {
            // do nothing, implementation must define this configuration.
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Actually loads the configuration file.
        /// </summary>
        /// <returns>
        /// A <see cref="Configuration"/> object based on machine configuration but mapped with the configuration file.
        /// </returns>
        protected override System.Configuration.Configuration OpenConfiguration()
        {
            // This opens the configuration file of the running executable, with machine.config as
            // parent. No user-level files are merged.
            return System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }
        #endregion
    }
}
