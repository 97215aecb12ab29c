using Microsoft.Practices.Unity;

namespace Telvimex.LabCore
{
    /// <summary>
    /// Provides extensions to unity container to be able to configure the application info supplier in an easy way.
    /// </summary>
    public static class ApplicationInfoSupplierExtensions
    {
        /// <summary>
        /// Sets the default <see cref="IApplicationInfoSupplier" /> in the unity container.
        /// </summary>
        /// <param name="container">The unity container.</param>
        /// <returns>The unity container.</returns>
        public static IUnityContainer ConfigureApplicationInfoSupplier(this IUnityContainer container)
        {
            // Throws when no container is given, so a misconfigured bootstrapper fails here rather
            // than on the first resolve.
            Guard.ArgumentIsNotNull(container, "container");

            // Registers EmptyApplicationInfoSupplier as the default, so a later registration for
            // the same interface replaces it.
            container.RegisterType(typeof(IApplicationInfoSupplier), typeof(EmptyApplicationInfoSupplier));

            return container;
        }
    }
}
