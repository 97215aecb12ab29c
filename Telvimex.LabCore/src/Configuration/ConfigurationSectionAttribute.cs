using System;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// The attribute that allows a type to be a specific configuration section.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class ConfigurationSectionAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the ConfigurationSectionAttribute class.
        /// </summary>
        /// <param name="name">The configuration section name.</param>
        public ConfigurationSectionAttribute(string name)
        {
            // Rejected at construction, so FindSectionName only ever reads a non-empty name from
            // an applied attribute.
            Guard.ArgumentIsNotNullOrEmpty(name, "name");

            Name = name;
        }

        /// <summary>
        /// Gets the configuration section name.
        /// </summary>
        /// <value>The configuration section name.</value>
        public string Name
        {
            get;
            private set;
        }
    }
}
