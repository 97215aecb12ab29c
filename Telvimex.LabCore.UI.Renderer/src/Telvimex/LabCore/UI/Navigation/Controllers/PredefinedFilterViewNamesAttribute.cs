using System;

namespace Telvimex.LabCore.UI.Navigation.Controllers
{
    /// <summary>
    /// Attribute sets the prefix and resource type for predefined datagrid filter views
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class PredefinedFilterViewNamesAttribute: Attribute
    {
        /// <summary>
        /// Only constructor, so every use of the attribute must name a resource type; Prefix stays
        /// optional and is null unless set.
        /// </summary>
        public PredefinedFilterViewNamesAttribute(Type resourceType)
        {
            Guard.ArgumentIsNotNull(resourceType, () => resourceType);
            ResourceType = resourceType;
        }

        public string Prefix { get; set; }
        /// <summary>
        /// Set only in the constructor.
        /// </summary>
        public Type ResourceType { get; private set; }
    }
}
