using System.Configuration;
using Microsoft.Practices.Unity;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Represents a configurable element.
    /// </summary>
    public abstract class ConfigurableElement : ElementBase, IUnityElement
    {
        /// <summary>
        /// Configures this instance.
        /// </summary>
        /// <param name="container">The container.</param>
        public abstract void Configure(IUnityContainer container);
    }
}
