using Microsoft.Practices.Unity;

namespace Telvimex.LabCore.IO.Unity
{
    /// <summary>
    /// Provides extensions to unity container to be able to configure the file system adapter in an easy way.
    /// </summary>
    public static class FileSystemAdapterExtensions
    {
        /// <summary>
        /// Sets the default <see cref="IFileSystemAdapter" /> in the unity container.
        /// </summary>
        /// <param name="container">The unity container.</param>
        /// <returns>The unity container.</returns>
        public static IUnityContainer ConfigureFileSystemAdapter(this IUnityContainer container)
        {
            // Throws when no container is given, before anything is registered.
            Guard.ArgumentIsNotNull(container, "container");

            // Uses Unity's default transient lifetime, so every resolve gets a new adapter. A
            // later mapping for the interface replaces this one.
            container.RegisterType<IFileSystemAdapter, FileSystemAdapter>();

            return container;
        }
    }
}
