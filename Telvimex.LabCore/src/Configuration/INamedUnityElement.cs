using Microsoft.Practices.Unity;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Defines interface for configuring a named element into a <see cref="IUnityContainer"/>.
    /// </summary>
    public interface INamedUnityElement : IUnityElement
    {
        /// <summary>
        /// Configures the specified container.
        /// </summary>
        /// <param name="container">The container to configure.</param>
        /// <exception cref="ConfigurationException">If an exception occurs while trying to configure the container.</exception>
        void ConfigureNamed(IUnityContainer container);
    }
}
