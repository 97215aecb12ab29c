using System.Configuration;

using Telvimex.LabCore.Configuration;

namespace Telvimex.LabCore.Filter.Configuration
{
    /// <summary>
    /// Configuration section for the filter environment that 
    /// defines the providers for the environment.
    /// </summary>
    [ConfigurationSection(SectionName)]
    public class FilterSection : SectionBase
    {
        /// <summary>
        /// Section name.
        /// </summary>
        internal const string SectionName = "telvimex.labcore.filter";

        /// <summary>
        /// <see cref="FilterStoreElement"/> property.
        /// </summary>
        private const string FilterStoreProperty = "filterStore";

        /// <summary>
        /// <see cref="FilterAuthorizerElement"/> property.
        /// </summary>
        private const string FilterAuthorizerProperty = "filterAuthorizer";

        /// <summary>
        /// Gets the <see cref="FilterStoreElement"/> portion of this <see cref="FilterSection"/>.
        /// </summary>
        /// <value>The <see cref="FilterStoreElement"/>.</value>
        [ConfigurationProperty(FilterStoreProperty, IsRequired = true)]
        public FilterStoreElement FilterStore
        {
            // The key must match the ConfigurationProperty name. Because the property is required,
            // loading fails when the element is absent from the configuration.
            get { return (FilterStoreElement)this[FilterStoreProperty]; }
        }

        /// <summary>
        /// Gets the <see cref="FilterAuthorizerElement"/> portion of this <see cref="FilterSection"/>.
        /// </summary>
        /// <value>The <see cref="FilterAuthorizerElement"/>.</value>
        [ConfigurationProperty(FilterAuthorizerProperty, IsRequired = true)]
        public FilterAuthorizerElement FilterAuthorizer
        {
            // Same rule as FilterStore: the key must match, and the element must be present for
            // the section to load.
            get { return (FilterAuthorizerElement)this[FilterAuthorizerProperty]; }
        }
    }
}
