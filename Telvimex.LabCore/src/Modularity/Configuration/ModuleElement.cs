/*
 * Configuration element for one module: its configured type, keyed by type name, plus a nested
 * list of dependency elements. A configured type that is not assignable to IModule is rejected
 * with a ConfigurationErrorsException. ConfigurationModuleCatalog turns each element into a
 * catalog item, with the configured types from Dependencies as that item's dependencies.
 */
using System;
using System.Configuration;
using System.Globalization;
using Telvimex.LabCore.Configuration;

namespace Telvimex.LabCore.Modularity.Configuration {
    public class ModuleElement : TypeElement, IKeyedElement {
        #region IKeyedElement Members

        public object Key { get { return this.ConfiguredTypeName; } }

        #endregion

        protected override void ValidateConfiguredType(Type configuredType) {
            if (!typeof (IModule).IsAssignableFrom(configuredType)) {
                throw new ConfigurationErrorsException(string.Format(CultureInfo.InvariantCulture, "The configured type '{0}' is not assignable to the type '{1}'.",
                                                                     configuredType, typeof (IModule)));
            }
        }

        private const string DependenciesProperty = "dependencies";

        #region Public Instance Properties

        /// <summary>
        /// The attribute name and the indexer key both use DependenciesProperty, so they cannot
        /// drift apart.
        /// </summary>
        [ConfigurationProperty(DependenciesProperty)]
        public DependencyElementCollection Dependencies { get { return (DependencyElementCollection)this[DependenciesProperty]; } }

        #endregion
    }
}
