using System.Configuration;
using System.Web.Configuration;

namespace Telvimex.LabCore.Configuration.Sources
{
    /// <summary>
    /// Representation of the current <see cref="WebConfigurationManager"/> instance.
    /// </summary>
    public class WebConfigurationSource
    :
        FileConfigurationSourceBase
    {
        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="WebConfigurationSource"/> class.
        /// </summary>
        public WebConfigurationSource()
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
            // "~/" is the application root, so only the root web.config and its parents are read.
            // web.config files in subdirectories do not apply. A hosted web application is
            // required.
            return WebConfigurationManager.OpenWebConfiguration("~/");
        }
        #endregion
    }
}
