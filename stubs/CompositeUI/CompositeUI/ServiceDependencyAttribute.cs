// Stand-in for Microsoft.Practices.CompositeUI.ServiceDependencyAttribute (Composite UI
// Application Block), written for this project.
using System;

namespace Microsoft.Practices.CompositeUI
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
}
