namespace Telvimex.LabCore.Modularity
{
    using System;

    /// <summary>
    /// The <see cref="ModuleNameAttribute"/> can be used to annotate the <see cref="IModule"/> implementation 
    /// with a more user friendly name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ModuleNameAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleNameAttribute"/> class.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="moduleName"/> is <see langword="null"/>.</exception>
        /// <exception cref="System.ArgumentException">If <paramref name="moduleName"/> is empty.</exception>
        public ModuleNameAttribute(string moduleName)
        {
            // Rejects null and empty names, so a module name taken from this attribute is never
            // empty.
            Guard.ArgumentIsNotNullOrEmpty(moduleName, nameof(moduleName));
            // Used by the manager in place of the full type name in logs and error messages.
            this.ModuleName = moduleName;
        }

        /// <summary>
        /// Gets the module's name.
        /// </summary>
        /// <value>The module's name.</value>
        public string ModuleName { get; private set; }
    }
}
