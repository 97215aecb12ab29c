using System;
using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Common.Utils
{
    /// <summary>
    /// Custom Component Resource Manager to make possible applying resources for the components of the root type.  
    /// </summary>
    public class CustomComponentResourceManager : ComponentResourceManager
    {
        /// <summary>
        /// Initializes a new instance of the CustomComponentResourceManager class.
        /// </summary>
        /// <param name="type">Type of the user control.</param>
        /// <param name="resourceName">Theresource name of type.</param>
        public CustomComponentResourceManager(Type type, string resourceName) : base(type)
        {
            // Replaces the base name that ComponentResourceManager derived from the type, so
            // resources are looked up under the given name.
            this.BaseNameField = resourceName;
        }
    }
}
