using Telvimex.LabCore.Configuration.Sources;

namespace Telvimex.LabCore.Configuration.Unity
{
    /// <summary>
    /// Simple local policy which provides a reference of <see cref="IConfigurationSource"/> for a build key.
    /// </summary>
    public class ConfigurationSourcePolicy
    :
        IConfigurationSourcePolicy
    {
        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationSourcePolicy"/> class.
        /// </summary>
        /// <param name="configuration">Configuration source which provides all LabCore.Configuration.</param>
        public ConfigurationSourcePolicy(IConfigurationSource configuration)
        {
            Guard.ArgumentIsNotNull(configuration, "configuration");

            // ConfigurationResolution.Initialize sets this as the default policy, so every build
            // key shares this one source unless a key-specific policy is set.
            Configuration = configuration;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the configuration source.
        /// </summary>
        /// <value>
        /// The configuration source.
        /// </value>
        public IConfigurationSource Configuration
        {
            get;

            private set;
        }
        #endregion
    }
}
