using System;
using System.Diagnostics;

namespace Telvimex.LabCore.Modularity
{
    /// <summary>
    /// Represents a description of a module.
    /// </summary>
    [DebuggerDisplay("{ModuleType.FullName}")]
    public class ModuleDescription
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleDescription" /> class.
        /// </summary>
        /// <param name="name">The name of the module.</param>
        /// <param name="moduleType">Type of the module.</param>
        /// <param name="module">The module.</param>
        public ModuleDescription(string name, Type moduleType, IModule module)
        {
            // A null or empty name is rejected, so Name always holds text.
            Guard.ArgumentIsNotNullOrEmpty(name, "name");
            Guard.ArgumentTypeIsAssignable(typeof(IModule), moduleType, "moduleType");
            // Checks the instance against moduleType, so that Module and ModuleType describe the
            // same module.
            Guard.ArgumentIsAssignable<IModule>(moduleType, module, "module");

            this.Name = name;
            this.Module = module;
            this.ModuleType = moduleType;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the type of the module.
        /// </summary>
        /// <value>
        /// The type of the module.
        /// </value>
        public Type ModuleType { get; private set; }

        /// <summary>
        /// Gets the module.
        /// </summary>
        /// <value>
        /// The module.
        /// </value>
        public IModule Module { get; private set; }

        #endregion
    }
}
