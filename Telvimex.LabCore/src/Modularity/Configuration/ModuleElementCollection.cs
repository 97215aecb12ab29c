/*
 * Collection of module entries. Inside this class, ModuleElement means the string constant
 * "module" that ElementName returns, not the element type.
 */
using Telvimex.LabCore.Configuration;

namespace Telvimex.LabCore.Modularity.Configuration {
    public class ModuleElementCollection : ElementCollection<ModuleElement> {
        #region Instance Properties

        protected override string ElementName { get { return ModuleElement; } }

        #endregion

        private const string ModuleElement = "module";
    }
}
