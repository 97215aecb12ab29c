/*
 * Collection of dependency entries. Inside this class, DependencyElement means the string constant
 * "dependency" that ElementName returns, not the element type.
 */
using Telvimex.LabCore.Configuration;

namespace Telvimex.LabCore.Modularity.Configuration {
    public class DependencyElementCollection : ElementCollection<DependencyElement> {
        #region Instance Properties

        protected override string ElementName { get { return DependencyElement; } }

        #endregion

        private const string DependencyElement = "dependency";
    }
}
