using System;
using System.Configuration;
using System.Linq;

namespace Telvimex.LabCore.Configuration.Sources
{
    /// <summary>
    /// Base class for file-based configuration sources.
    /// </summary>
    public abstract class FileConfigurationSourceBase
    :
        ConfigurationSourceBase
    {
        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="FileConfigurationSourceBase"/> class.
        /// </summary>
        protected FileConfigurationSourceBase()
        {
            // do nothing, implementation must define this configuration.
        }
        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets the configuration instance.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        protected System.Configuration.Configuration Configuration
        {
            // This stays null until EnsureConfiguration runs OpenConfiguration. Members read it
            // only after calling EnsureConfiguration.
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
        protected abstract System.Configuration.Configuration OpenConfiguration();
        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the configuration source contains a configuration section with the provided name.
        /// </summary>
        /// <param name="sectionName">Name of the section to look for.</param>
        /// <returns>
        /// True if the LabCore.Configuration contains a <see cref="ConfigurationSection"/> object for the provided <paramref name="sectionName">section name</paramref>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="sectionName"/> is <see langword="null"/>.
        /// </exception>
        public override Boolean ContainsSection(String sectionName)
        {
            // Configuration.GetSection returns an instance for any section declared in the file or
            // its parents, even when no element is written. Such names also count as contained.
            Guard.ArgumentIsNotNullOrEmpty(sectionName, "sectionName");

            // ensure configuration has been loaded
            EnsureConfiguration();

            return (Configuration.GetSection(sectionName) != null);
        }

        /// <summary>
        /// Loads the <paramref name="sectionName">specified configuration service</paramref>.
        /// </summary>
        /// <param name="sectionName">Name of the section to look for.</param>
        /// <returns>
        /// An instance of the specified LabCore.Configuration <paramref name="sectionName">section</paramref> if it exists; otherwise <see langword="null"/> (Nothing in Visual Basic).
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="sectionName"/> is <see langword="null"/>.
        /// </exception>
        public override System.Configuration.ConfigurationSection GetSection(String sectionName)
        {
            Guard.ArgumentIsNotNullOrEmpty(sectionName, "sectionName");

            // ensure configuration has been loaded
            EnsureConfiguration();

            return Configuration.GetSection(sectionName);
        }

        /// <summary>
        /// Returns all defined strongly typed sections.
        /// </summary>
        /// <returns>
        /// A collection of <see cref="ConfigurationSection"/> objects.
        /// </returns>
        /// <exception cref="ArgumentTypeException">
        /// <paramref name="sectionType"/> is not compatible to <see cref="ConfigurationSection"/>.
        /// </exception>
        public override System.Collections.Generic.IEnumerable<System.Configuration.ConfigurationSection> GetSections(Type sectionType)
        {
            Guard.ArgumentTypeIsAssignable(typeof(ConfigurationSection), sectionType, "sectionType");

            // ensure configuration has been loaded
            EnsureConfiguration();

            // All sections in the opened configuration are enumerated, including those inherited
            // from machine-level files. Matching uses the declared element type, not the section
            // name.
            return Configuration.Sections.Cast<ConfigurationSection>().Where(section => sectionType.IsAssignableFrom(section.ElementInformation.Type));
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Ensures the configuration has been loaded; loads the configuration otherwise.
        /// </summary>
        protected void EnsureConfiguration()
        {
            // The check is double-checked so the lock is only taken until the first load.
            // OpenConfiguration runs once per instance, and if it throws, the property stays null
            // and the next call tries again.
            if (Configuration == null)
            {
                lock (this)
                {
                    if (Configuration == null)
                    {
                        Configuration = OpenConfiguration();
                    }
                }
            }
        }
        #endregion
    }
}
