using Microsoft.Practices.Unity;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Defines an interface for a configuration element which can configure itself into the unity container.
    /// </summary>
    public interface IUnityElement
    {
        /// <summary>
        /// Configures the specified container.
        /// </summary>
        /// <param name="container">The container to configure.</param>
        void Configure(IUnityContainer container);
    }
}
