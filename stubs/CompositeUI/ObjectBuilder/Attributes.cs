// Stand-in for Microsoft.Practices.ObjectBuilder (used by the Composite UI Application Block),
// written for this project: CreateNew, InjectionConstructor and IBuilderAware.
using System;

namespace Microsoft.Practices.ObjectBuilder
{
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
