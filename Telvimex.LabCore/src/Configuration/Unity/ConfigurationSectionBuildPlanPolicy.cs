using System;
using System.Configuration;

using Microsoft.Practices.ObjectBuilder2;

using Telvimex.LabCore.Configuration.Sources;

namespace Telvimex.LabCore.Configuration.Unity
{
    /// <summary>
    /// Resolves the internal build-up for a configured section.
    /// </summary>
    public class ConfigurationSectionBuildPlanPolicy
    :
        IBuildPlanPolicy
    {
        #region Construction and Initialization
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationSectionBuildPlanPolicy"/> class.
        /// </summary>
        /// <param name="configuration"><see cref="IConfigurationSource"/> for resolution.</param>
        /// <param name="sectionName">Name of section to resolve.</param>
        public ConfigurationSectionBuildPlanPolicy(IConfigurationSource configuration, String sectionName)
        {
            Guard.ArgumentIsNotNull(configuration, "configuration");
            // The name is fixed per policy instance. Each build key gets its own policy bound to
            // one section name.
            Guard.ArgumentIsNotNullOrEmpty(sectionName, "sectionName");
            
            Configuration = configuration;
            SectionName = sectionName;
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

        /// <summary>
        /// Gets the name of the section.
        /// </summary>
        /// <value>
        /// The name of the section.
        /// </value>
        public String SectionName
        {
            get;

            private set;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Actions the build-up plan.
        /// </summary>
        /// <param name="context">Current context.</param>
        public void BuildUp(IBuilderContext context)
        {
            Guard.ArgumentIsNotNull(context, "context");

            // An instance already placed in the context earlier in the build is left as it is.
            if (context.Existing == null)
            {
                // find the single LabCore.Configuration section
                ConfigurationSection section = Configuration.GetSection(SectionName);

                // This is null when the source has no section of that name.
                context.Existing = section;
            }
        }
        #endregion
    }
}
