using System;
using Microsoft.Practices.Unity;

namespace Telvimex.LabCore.IO.Unity
{
    /// <summary>
    /// Provides extensions to unity container to be able to configure the package manager in an easy way.
    /// </summary>
    public static class PackageManagerExtension
    {
        /// <summary>
        /// Sets the default <see cref="IPackageManager" /> and corresponding factory in the unity container.
        /// </summary>
        /// <param name="container">The unity container.</param>
        /// <returns>The unity container.</returns>
        public static IUnityContainer ConfigurePackageManager(this IUnityContainer container)
        {
            Guard.ArgumentIsNotNull(container, "container");

            // The delegate resolves through the container passed in here. Unity's default lifetime
            // is transient, so each call yields a new PackageManager.
            var factoryDelegate = new InjectionFactory(c => new Func<IPackageManager>(() => container.Resolve<IPackageManager>()));

            // Resolution happens only when the delegate is invoked, so registering IPackageManager
            // afterwards still works.
            container.RegisterType<Func<IPackageManager>>(factoryDelegate);
            container.RegisterType<IPackageManager, PackageManager>();

            return container;
        }
    }
}
