namespace Telvimex.LabCore.Modularity
{
    using System;

    /// <summary>
    /// An attribute to flag interfaces that are provided by a <see cref="IModule"/> 
    /// so that a <see cref="IModuleManager"/> can determine order of module loading. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class ProvidedInterfaceAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProvidedInterfaceAttribute"/> class.
        /// </summary>
        /// <param name="providedInterfaceType">The provided interface type.</param>
        public ProvidedInterfaceAttribute(Type providedInterfaceType)
        {
            // Inherited and repeatable, so a derived module type also gets every interface its
            // base types declare.
            Guard.ArgumentIsNotNull(providedInterfaceType, () => providedInterfaceType);
            // The solver uses this interface to order modules that declare it as required after
            // this one.
            this.ProvidedInterfaceType = providedInterfaceType;
        }

        /// <summary>
        /// Gets the provided interface type.
        /// </summary>
        /// <value>The provided interface type.</value>
        public Type ProvidedInterfaceType { get; private set; }
    }
}
