using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;

namespace Telvimex.LabCore.Configuration.Sources
{
    /// <summary>
    /// Represents an instance based LabCore.Configuration source.
    /// </summary>
    public class StaticConfigurationSource
    :
        ConfigurationSourceBase
    {
        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="StaticConfigurationSource"/> class.
        /// </summary>
        public StaticConfigurationSource()
        {
            // The default string comparer makes section names case-sensitive and ordinal, so
            // "Events" and "events" are different entries.
            InternalSections = new Dictionary<String, ConfigurationSection>();
        }
        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets the internal sections dictionary.
        /// </summary>
        /// <value>
        /// The internal sections dictionary.
        /// </value>
        protected Dictionary<String, ConfigurationSection> InternalSections
        {
            get;

            private set;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Adds the <paramref name="section"/> to the configuration source and deduces the section name from its type.
        /// </summary>
        /// <param name="section"><see cref="ConfigurationSection"/> to add.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="section">section</paramref> is <see langword="null"/>.
        /// </exception>
        public void Add(SectionBase section)
        {
            Guard.ArgumentIsNotNull(section, "section");

            // The name is looked up from the runtime type of the instance, not the declared
            // parameter type.
            var type = section.GetType();

            var name = FindSectionName(type);

            // A type without a usable section name is reported as a ConfigurationErrorsException
            // rather than as an argument error.
            if (string.IsNullOrEmpty(name))
            {
                throw new ConfigurationErrorsException(string.Format(CultureInfo.InvariantCulture, "Provided type '{0}' does not define a Configuration Section Attribute.", type));
            }

            Add(name, section);
        }

        /// <summary>
        /// Adds the <paramref name="section">LabCore.Configuration section</paramref> with the provided <paramref name="sectionName"/> to the configuration source.
        /// </summary>
        /// <param name="sectionName"><see cref="String"/> to identify the provided <paramref name="section"/>.</param>
        /// <param name="section"><see cref="ConfigurationSection"/> to add.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="sectionName">sectionName</paramref> is <see langword="null"/>.
        /// <para>OR</para>
        /// <paramref name="section">section</paramref> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="ArgumentMatchingException">
        /// <paramref name="sectionName"/> is already contained.
        /// </exception>
        public void Add(String sectionName, ConfigurationSection section)
        {
            Guard.ArgumentIsNotNullOrEmpty(sectionName, "sectionName");
            // A name can be added only once. There is no replacement, and the duplicate check runs
            // before the null check on section.
            Guard.ArgumentIsMatching(!InternalSections.ContainsKey(sectionName), sectionName, "sectionName", "The section '{0}' is already contained.");
            Guard.ArgumentIsNotNull(section, "section");

            //------------------------------------------------------------

            InternalSections.Add(sectionName, section);
        }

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

            //------------------------------------------------------------

            return InternalSections.ContainsKey(sectionName);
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

            //------------------------------------------------------------

            ConfigurationSection configurationSection = null;

            // A name that was never added yields null, not an exception.
            if (InternalSections.ContainsKey(sectionName))
            {
                configurationSection = InternalSections[sectionName];
            }

            return configurationSection;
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
        public override System.Collections.Generic.IEnumerable<ConfigurationSection> GetSections(Type sectionType)
        {
            Guard.ArgumentTypeIsAssignable(typeof(ConfigurationSection), sectionType, "sectionType");

            //------------------------------------------------------------

            return InternalSections.Values.Where(section => sectionType.IsAssignableFrom(section.GetType()));
        }
        #endregion
    }
}
