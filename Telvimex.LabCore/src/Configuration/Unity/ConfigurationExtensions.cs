using Microsoft.Practices.Unity;

using Telvimex.LabCore.Configuration.Sources;
using Telvimex.LabCore.Unity;

namespace Telvimex.LabCore.Configuration.Unity
{
    /// <summary>
    /// Transparent support for LabCore.Configuration handling within the Unity container.
    /// </summary>
    public static class ConfigurationExtensions
    {
        /// <summary>
        /// Extends the container by setting up the LabCore.Configuration resolution.
        /// A <see cref="SystemConfigurationSource"/> is used Up (default).
        /// </summary>
        /// <param name="container">Container to configure.</param>
        /// <returns>
        /// Current instance of <paramref name="container"/> for stacking calls.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="container"/> is <see langword="null"/>.
        /// </exception>
        public static IUnityContainer ConfigureConfiguration(this IUnityContainer container)
        {
            Guard.ArgumentIsNotNull(container, "container");

            // Passing null makes the other overload create the default SystemConfigurationSource.
            return container.ConfigureConfiguration(null);
        }

        /// <summary>
        /// Extends the container by setting up the LabCore.Configuration resolution.
        /// </summary>
        /// <param name="container">Container to configure.</param>
        /// <param name="configurationSource"><see cref="IConfigurationSource"/> to use.</param>
        /// <returns>
        /// Current instance of <paramref name="container"/> for stacking calls.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="container"/> is <see langword="null"/>.
        /// </exception>
        public static IUnityContainer ConfigureConfiguration(this IUnityContainer container, IConfigurationSource configurationSource)
        {
            Guard.ArgumentIsNotNull(container, "container");

            // If the supplied <paramref name="configurationSource"/> is null, create a ConfigurationSource.
            if (configurationSource == null)
            {
                // The source is registered before the extension is ensured, so it is already in
                // the container when ConfigurationResolution, whose constructor requires an
                // IConfigurationSource, is added.
                configurationSource = CreateDefaultConfigurationSource();
            }

            // Register the current configurationSource.
            container.RegisterInstance<IConfigurationSource>(configurationSource);
            
            // Be sure to use the ConfigurationResolution extension.
            container.EnsureExtension<ConfigurationResolution>();
            
            // The same container is returned so calls can chain.
            return container;
        }

        /// <summary>
        /// Creates the default <see cref="IConfigurationSource"/>.
        /// </summary>
        /// <returns>
        /// An <see cref="IConfigurationSource"/> to use by LabCore.Configuration module.
        /// </returns>
        private static IConfigurationSource CreateDefaultConfigurationSource()
        {
            return new SystemConfigurationSource();
        }
    }
}
