/*
 * Configuration section registered under the name "telvimex.labcore.modularity" that exposes the
 * list of configured modules. ConfigurationModuleCatalog reads Modules from it to build its
 * catalog items.
 */
using System.Configuration;
using Telvimex.LabCore.Configuration;

namespace Telvimex.LabCore.Modularity.Configuration {
    [global::Telvimex.LabCore.Configuration.ConfigurationSection("telvimex.labcore.modularity")]
    public class ModularitySection : SectionBase {
        #region Public constants & enums & structs

        internal const string SectionName = "telvimex.labcore.modularity";

        #endregion

        #region Instance Properties

        /// <summary>
        /// The attribute's name and ModulesProperty must be the same string, because the getter
        /// indexes by the constant.
        /// </summary>
        [ConfigurationProperty("modules")]
        public ModuleElementCollection Modules { get { return (ModuleElementCollection)(this[ModulesProperty]); } }

        #endregion

        #region Private Constant & Fields

        private const string ModulesProperty = "modules";

        #endregion
    }
}
