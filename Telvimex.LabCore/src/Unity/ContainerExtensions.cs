namespace Telvimex.LabCore.Unity
{
    using System;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// Container extension methods: the extensions every container gets, extensions added only
    /// once, and resolving without an exception.
    /// </summary>
    public static class ContainerExtensions
    {
        /// <summary>
        /// Adds the extensions every container of the framework has: build tracking and the
        /// resolution of <see cref="System.Collections.Generic.IEnumerable{T}"/> to all named
        /// registrations of T.
        /// </summary>
        public static IUnityContainer RegisterDefaultExtensions(this IUnityContainer container)
        {
            Guard.ArgumentIsNotNull(container, "container");

            container.EnsureExtension<BuildTracking>();
            container.EnsureExtension<EnumerableResolution>();

            return container;
        }

        /// <summary>
        /// Adds the extension, built by the container, unless one of its type is added already.
        /// </summary>
        public static IUnityContainer EnsureExtension<TExtension>(this IUnityContainer container) where TExtension : UnityContainerExtension
        {
            Guard.ArgumentIsNotNull(container, "container");

            if (!container.IsExtensionConfigured<TExtension>())
            {
                container.AddNewExtension<TExtension>();
            }

            return container;
        }

        /// <summary>
        /// Whether an extension of the type is added to the container.
        /// </summary>
        public static bool IsExtensionConfigured<TExtension>(this IUnityContainer container) where TExtension : UnityContainerExtension
        {
            Guard.ArgumentIsNotNull(container, "container");

            return container.Configure<TExtension>() != null;
        }

        /// <summary>
        /// Resolves the type, or gives null where it cannot be resolved.
        /// </summary>
        public static T TryResolve<T>(this IUnityContainer container) where T : class
        {
            return (T)container.TryResolve(typeof(T), null);
        }

        /// <summary>
        /// Resolves the type by name, or gives null where it cannot be resolved.
        /// </summary>
        public static object TryResolve(this IUnityContainer container, Type type, string name)
        {
            Guard.ArgumentIsNotNull(container, "container");
            Guard.ArgumentIsNotNull(type, "type");

            try
            {
                return container.Resolve(type, name);
            }
            catch (ResolutionFailedException)
            {
                return null;
            }
        }
    }
}
