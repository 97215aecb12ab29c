using System.Collections.Generic;
using System.Configuration;

namespace Telvimex.LabCore.Configuration.Sources
{
    /// <summary>
    /// Defines an interface for configuration sources.
    /// </summary>
    /// <see cref="AssemblyConfigurationSource"/>
    public interface IConfigurationSource
    {
        /// <summary>
        /// Gets the configuration section specified by the generic type.
        /// </summary>
        /// <typeparam name="TSection">The section's type.</typeparam>
        /// <returns>The configuration section for given type.</returns>
        TSection GetSection<TSection>() where TSection : ConfigurationSection;

        /// <summary>
        /// Gets the configuration section specified by the section name and generic type.
        /// </summary>
        /// <typeparam name="TSection">The section's type.</typeparam>
        /// <param name="sectionName">The name of the section that should be retrieved.</param>
        /// <returns>The configuration section for given type.</returns>
        TSection GetSection<TSection>(string sectionName) where TSection : ConfigurationSection;

        /// <summary>
        /// Gets the configuration section specified by the section name.
        /// </summary>
        /// <param name="sectionName">The name of the section that should be retrieved.</param>
        /// <returns>The configuration section for given name.</returns>
        ConfigurationSection GetSection(string sectionName);

        /// <summary>
        /// Gets the configuration sections specified by the generic type.
        /// </summary>
        /// <typeparam name="TSection">The sections type.</typeparam>
        /// <returns>The configuration sections of given type. Can be an empty enumeration if no configuration section was found.</returns>
        IEnumerable<TSection> GetSections<TSection>() where TSection : ConfigurationSection;

        /// <summary>
        /// Gets the configuration sections specified by the type.
        /// </summary>
        /// <param name="sectionType">The section type.</param>
        /// <returns>The configuration sections of given type. Can be an empty enumeration if no configuration section was found.</returns>
        IEnumerable<ConfigurationSection> GetSections(System.Type sectionType);
        
        /// <summary>
        /// Determines whether a given section is contained in the configuration source.
        /// </summary>
        /// <typeparam name="TSection">The type of the section.</typeparam>
        /// <returns><c>True</c> if section is contained, otherwise <c>false</c>.</returns>
        bool ContainsSection<TSection>() where TSection : ConfigurationSection;

        /// <summary>
        /// Determines whether a given section is contained in the configuration source.
        /// </summary>
        /// <param name="sectionName">The name of the section.</param>
        /// <returns><c>True</c> if section is contained, otherwise <c>false</c>.</returns>
        bool ContainsSection(string sectionName);
    }
}
