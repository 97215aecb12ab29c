/*
 * Describes one catalog entry: a module type plus three type lists for its dependencies, the
 * interfaces it provides and the interfaces it requires. Each longer constructor chains to the
 * next shorter one, so the module type is checked and all three lists are created before any list
 * is filled. The properties expose the lists as IEnumerable<Type>.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Telvimex.LabCore.Collections;

namespace Telvimex.LabCore.Modularity {
    using Collection = Collection<Type>;
    [DebuggerDisplay("{ModuleType.FullName}")]
    public class ModuleCatalogItem {
        #region Fields

        /// <summary>
        /// These fields are readonly and are only ever filled inside the constructors.
        /// </summary>
        private readonly Collection dependencies;
        private readonly Collection providedInterfaces;
        private readonly Collection requiredInterfaces;

        #endregion

        #region Constructors

        /// <summary>
        /// Every other constructor chains here, so this is the single place where the module type
        /// is validated and the lists are created. An item built only through this constructor has
        /// no dependencies and no interfaces.
        /// </summary>
        public ModuleCatalogItem(Type moduleType) {
            Guard.ArgumentTypeIsAssignable(typeof (IModule), moduleType, "moduleType");

            ModuleType = moduleType;
            dependencies = new Collection();
            requiredInterfaces = new Collection();
            providedInterfaces = new Collection();
        }

        /// <summary>
        /// This runs after the single-type constructor, so the dependencies list already exists
        /// when it is filled. The two interface lists stay empty.
        /// </summary>
        public ModuleCatalogItem(Type moduleType, IEnumerable<Type> dependencies) : this(moduleType) {
            Guard.ArgumentIsNotNull(dependencies, "dependencies");
            this.dependencies.AddRange(dependencies);
        }

        /// <summary>
        /// The dependencies are checked and added first, through the chained constructor. Both
        /// interface arguments are then checked before either interface list is filled.
        /// </summary>
        public ModuleCatalogItem(Type moduleType, IEnumerable<Type> dependencies, IEnumerable<Type> providedInterfaces, IEnumerable<Type> requiredInterfaces) : this(moduleType, dependencies) {
            Guard.ArgumentIsNotNull(providedInterfaces, "providedInterfaces");
            Guard.ArgumentIsNotNull(requiredInterfaces, "requiredInterfaces");
            this.providedInterfaces.AddRange(providedInterfaces);
            this.requiredInterfaces.AddRange(requiredInterfaces);
        }

        #endregion

        #region Instance Properties
        /// <summary>
        /// Gets the module type.
        /// </summary>
        /// <value>The module's type.</value>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", MessageId = "Member", Justification = "Ignore.")]
        public Type ModuleType { get; private set; }

        /// <summary>
        /// Gets the dependencies that the module has.
        /// </summary>
        /// <value>The module's dependencies.</value>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string", Justification = "Ignore.")]
        public IEnumerable<Type> Dependencies {
            // This returns the backing collection itself, typed as IEnumerable<Type>. The two
            // interface properties below do the same.
            get { return dependencies; }
        }
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string", Justification = "Ignore.")]
        public IEnumerable<Type> RequiredInterfaces {
            get { return this.requiredInterfaces; }
        }
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string", Justification = "Ignore.")]
        public IEnumerable<Type> ProvidedInterfaces { get { return this.providedInterfaces; } }
        #endregion
    }
}
