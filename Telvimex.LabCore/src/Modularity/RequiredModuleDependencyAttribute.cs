namespace Telvimex.LabCore.Modularity
{
    using System;

    /// <summary>
    /// An attribute to flag modules that are required to exist for a particular module.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequiredModuleDependencyAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RequiredModuleDependencyAttribute"/> class.
        /// </summary>
        /// <param name="moduleType">The required module <see cref="Type"/>.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="moduleType"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">If <paramref name="moduleType"/> does not implement <see cref="IModule"/>.</exception>
        public RequiredModuleDependencyAttribute(Type moduleType)
        {
            // Only IModule implementations are accepted, so a wrong type fails as soon as the
            // attribute is read instead of later in the solver.
            Guard.ArgumentTypeIsAssignable(typeof(IModule), moduleType, nameof(moduleType));
            // The solver treats this module as required, so it has to load before the module that
            // declares the attribute.
            this.ModuleType = moduleType;
        }

        /// <summary>
        /// Gets the module type the declaring module depends on.
        /// </summary>
        /// <value>The module type the declaring module depends on.</value>
        public Type ModuleType { get; private set; }
    }
}
