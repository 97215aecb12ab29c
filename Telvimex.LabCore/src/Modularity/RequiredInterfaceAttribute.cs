namespace Telvimex.LabCore.Modularity
{
    using System;
    using Telvimex.LabCore;
    using Telvimex.LabCore.Modularity;

    /// <summary>
    /// An attribute to flag interfaces that are required by a <see cref="IModule"/> 
    /// so that a <see cref="IModuleManager"/> can determine order of module loading. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequiredInterfaceAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RequiredInterfaceAttribute"/> class.
        /// </summary>
        /// <param name="requiredInterfaceType">The required interface type.</param>
        public RequiredInterfaceAttribute(Type requiredInterfaceType)
        {
            // Declaring this makes the module load after a module that provides this interface
            // type.
            Guard.ArgumentIsNotNull(requiredInterfaceType, () => requiredInterfaceType);
            // Repeatable and inherited, so a module can require several interfaces, including
            // those declared by its base types.
            this.RequiredInterfaceType = requiredInterfaceType;
        }

        /// <summary>
        /// Gets the required interface type.
        /// </summary>
        /// <value>The required interface type.</value>
        public Type RequiredInterfaceType { get; private set; }
    }
}
