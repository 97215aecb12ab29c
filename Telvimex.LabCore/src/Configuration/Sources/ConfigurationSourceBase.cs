using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Telvimex.LabCore.Configuration.Sources
{
    /// <summary>
    /// Represents an implementation of the <see cref="IConfigurationSource"/>.
    /// </summary>
    public abstract class ConfigurationSourceBase : IConfigurationSource
    {
        /// <summary>
        /// Determines if the configuration source contains the section.
        /// </summary>
        /// <typeparam name="TSection">The type of the section.</typeparam>
        /// <returns><c>True</c> if the section exists.</returns>
        public virtual bool ContainsSection<TSection>() where TSection : ConfigurationSection
        {
            var sectionName = FindSectionName(typeof(TSection));
            // A type without the attribute is an error here rather than a false result.
            if (string.IsNullOrEmpty(sectionName))
            {
                throw new ConfigurationErrorsException(string.Format(CultureInfo.InvariantCulture, "Provided type '{0}' does not define a Configuration Section Attribute.", typeof(TSection).FullName));
            }

            // The name comes from the attribute, e.g. [ConfigurationSection("labSettings")] looks
            // up "labSettings".
            return ContainsSection(sectionName);
        }

        /// <summary>
        /// Determines if the configuration source contains the section by name.
        /// </summary>
        /// <param name="sectionName">The name of the section.</param>
        /// <returns><c>True</c> if the section exists.</returns>
        public abstract bool ContainsSection(string sectionName);

        /// <summary>
        /// Retrieves the configuration section.
        /// </summary>
        /// <typeparam name="TSection">The strong section type.</typeparam>
        /// <returns>The section, else null.</returns>
        public virtual TSection GetSection<TSection>() where TSection : ConfigurationSection
        {
            var sectionName = FindSectionName(typeof(TSection));
            if (string.IsNullOrEmpty(sectionName))
            {
                throw new ConfigurationErrorsException(string.Format(CultureInfo.InvariantCulture, "Provided type '{0}' does not define a Configuration Section Attribute.", typeof(TSection).FullName));
            }

            return GetSection<TSection>(sectionName);
        }

        /// <summary>
        /// Retrieves the configuration section by name.
        /// </summary>
        /// <param name="sectionName">The configuration section name.</param>
        /// <typeparam name="TSection">The strong section type.</typeparam>
        /// <returns>The section, else null.</returns>
        public TSection GetSection<TSection>(string sectionName) where TSection : ConfigurationSection
        {
            Guard.ArgumentIsNotNullOrEmpty(sectionName, "sectionName");

            // A section stored under that name with a different type yields null, not an
            // exception.
            return GetSection(sectionName) as TSection;
        }

        /// <summary>
        /// Retrieves the configuration section by name.
        /// </summary>
        /// <param name="sectionName">The configuration section name.</param>
        /// <returns>The configuration section, else null.</returns>
        public abstract ConfigurationSection GetSection(string sectionName);

        /// <summary>
        /// Retrieves all the configuration sections of the specified type.
        /// </summary>
        /// <typeparam name="TSection">The type of the section.</typeparam>
        /// <returns>A collection of all the configuration sections.</returns>
        /// <remarks>This method inspects the section type for an applied <see cref="ConfigurationSectionAttribute"/>
        /// and uses the string name of the attribute to retrieve the configuration section.</remarks>
        public IEnumerable<TSection> GetSections<TSection>() where TSection : ConfigurationSection
        {
            // Cast throws at enumeration time if the source returns a section that is not a
            // TSection.
            return GetSections(typeof(TSection)).Cast<TSection>();
        }

        /// <summary>
        /// Retrieves all the configuration sections of the specified type.
        /// </summary>
        /// <param name="sectionType">The type of the section.</param>
        /// <returns>A collection of all the configuration sections.</returns>
        public abstract IEnumerable<ConfigurationSection> GetSections(Type sectionType);

        /// <summary>
        /// Finds the name of the section using the <see cref="ConfigurationSectionAttribute"/>.
        /// </summary>
        /// <param name="sectionType">Type of the section.</param>
        /// <returns>The name of the section.</returns>
        protected virtual string FindSectionName(Type sectionType)
        {
            Guard.ArgumentIsNotNull(sectionType, "sectionType");

            var sectionName = string.Empty;

            // Passing false ignores inherited attributes, which matches the attribute's own
            // Inherited = false usage.
            var sectionNameAttribute = sectionType.GetCustomAttribute<ConfigurationSectionAttribute>(false);
            if (sectionNameAttribute != null)
            {
                sectionName = sectionNameAttribute.Name;
            }

            // An empty string means no attribute was found, and the callers treat it as an error.
            return sectionName;
        }
    }
}
