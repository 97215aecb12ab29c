// Stand-in for Microsoft.Practices.ObjectBuilder (used by the Composite UI Application Block),
// written for this project: the injection attributes and IBuilderAware that the code names.
using System;

namespace Microsoft.Practices.ObjectBuilder
{
    /// <summary>
    /// Marks a property or constructor parameter that receives a service of the work item the
    /// object is built in (searched up the parent chain).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class ServiceDependencyAttribute : Attribute
    {
        public ServiceDependencyAttribute()
        {
            Required = true;
        }

        /// <summary>The type the service is registered as; the member's type when null.</summary>
        public Type Type { get; set; }

        /// <summary>When true (default) a missing service stops the build.</summary>
        public bool Required { get; set; }
    }

    /// <summary>
    /// Marks a property or constructor parameter that receives a new object, built in the same
    /// work item.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class CreateNewAttribute : Attribute
    {
    }

    /// <summary>Marks the constructor the builder uses.</summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class InjectionConstructorAttribute : Attribute
    {
    }

    /// <summary>
    /// Objects that want to know when the builder has finished with them.
    /// </summary>
    public interface IBuilderAware
    {
        void OnBuiltUp(string id);

        void OnTearingDown();
    }
}
