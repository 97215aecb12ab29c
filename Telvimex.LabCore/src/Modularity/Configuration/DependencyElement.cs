/*
 * Configuration element that names one type a module depends on. The configured type name serves
 * as the element's key, and any configured type not assignable to IModule is rejected with a
 * ConfigurationErrorsException.
 */
using System;
using System.Configuration;
using System.Globalization;
using Telvimex.LabCore.Configuration;

namespace Telvimex.LabCore.Modularity.Configuration {
    public class DependencyElement : TypeElement, IKeyedElement {
        #region IKeyedElement Members

        /// <summary>
        /// Two entries naming the same type string produce equal keys.
        /// </summary>
        public object Key { get { return ConfiguredTypeName; } }

        #endregion

        protected override void ValidateConfiguredType(Type configuredType) {
            if (!typeof (IModule).IsAssignableFrom(configuredType)) {
                throw new ConfigurationErrorsException(string.Format(CultureInfo.InvariantCulture,
                    "The configured type '{0}' is not assignable to the type '{1}'.",
                    configuredType, typeof (IModule)));
            }
        }
    }
}
