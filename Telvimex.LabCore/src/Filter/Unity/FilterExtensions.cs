/*
 * Registers the filter store and filter authorizer in a Unity container. A FilterSection from the
 * container's IConfigurationSource can supply either one, and built-in defaults are used
 * otherwise.
 */
using Telvimex.LabCore.Configuration;
using Telvimex.LabCore.Configuration.Sources;
using Telvimex.LabCore.Filter.Configuration;

namespace Telvimex.LabCore.Filter.Unity
{
    using global::Microsoft.Practices.Unity;

    /// <summary> 
    /// Provides extension methods for configuring Filter services.
    /// </summary>
    public static class FilterExtensions
    {
        /// <summary>
        /// Configures Filter with the specified <see cref="IUnityContainer"/>.
        /// </summary>
        /// <param name="container">The container instance which extension method is used on.</param>
        /// <returns> The container instance.</returns>
        public static IUnityContainer ConfigureFilter(this IUnityContainer container)
        {
            Guard.ArgumentIsNotNull(container, "container");

            // The container must already resolve IConfigurationSource, so this extension has to be
            // called after configuration services are registered.
            var configurationSource = container.Resolve<IConfigurationSource>();
            
            var configSessionSection =
                configurationSource.GetSection<FilterSection>();

            if (configSessionSection != null && configSessionSection.FilterStore.ConfiguredType != null)
            {
                configSessionSection.FilterStore.Configure(container);
            }
            else
            {
                // The default store is registered as a single instance, so every resolve of
                // IFilterStore returns this same object.
                var filterStore = new FilterStore();
                container.RegisterInstance<IFilterStore>(filterStore);      
            }
            if (configSessionSection != null && configSessionSection.FilterAuthorizer.ConfiguredType != null)
            {
                configSessionSection.FilterAuthorizer.Configure(container);
            }
            else
            {
                // The default authorizer is registered as a type mapping, so each resolve creates
                // a new FilterAuthorizer under Unity's default lifetime. Store and authorizer each
                // fall back on their own.
                container.RegisterType<IFilterAuthorizer, FilterAuthorizer>();              
            }

            return container;
        }
    }
}
