using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Telvimex.LabCore.Configuration.Sources
{
    /// <summary>
    /// Base class that allows derived classes to operate on contained <see cref="IConfigurationSource"/> objects.
    /// </summary>
    public abstract class ContainerConfigurationSourceBase
    :
        ConfigurationSourceBase
    {
        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ContainerConfigurationSourceBase"/> class.
        /// </summary>
        protected ContainerConfigurationSourceBase()
        {
            // The insertion order of this collection is the lookup precedence used by
            // ContainsSection and GetSection.
            ConfigurationSources = new System.Collections.ObjectModel.Collection<IConfigurationSource>();
        }
        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets the configuration sources.
        /// </summary>
        /// <value>
        /// The configuration sources.
        /// </value>
        protected System.Collections.ObjectModel.Collection<IConfigurationSource> ConfigurationSources
        {
            get;

            private set;
        }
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
        public override bool ContainsSection(String sectionName)
        {
            Guard.ArgumentIsNotNullOrEmpty(sectionName, "sectionName");

            bool contains = false;

            foreach (IConfigurationSource configurationSource in ConfigurationSources)
            {
                // The first source that claims the section ends the search. With no sources, the
                // result is false.
                contains = configurationSource.ContainsSection(sectionName);

                if (contains)
                {
                    break;
                }
            }

            return contains;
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
        public override ConfigurationSection GetSection(String sectionName)
        {
            Guard.ArgumentIsNotNullOrEmpty(sectionName, "sectionName");

            ConfigurationSection section = null;

            foreach (IConfigurationSource configurationSource in ConfigurationSources)
            {
                // The first non-null section wins, and later sources are not asked. A source that
                // contains the name but returns null lets later sources answer. With no sources,
                // the result is null.
                section = configurationSource.GetSection(sectionName);

                if (section != null)
                {
                    break;
                }
            }

            return section;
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
        public override IEnumerable<ConfigurationSection> GetSections(Type sectionType)
        {
            // Unlike GetSection, this yields matches from every source, so one section name
            // present in two sources appears twice. Each source applies its own type check as
            // enumeration reaches it.
            return ConfigurationSources.SelectMany(configurationSource => configurationSource.GetSections(sectionType));
        }
        #endregion
    }
}
