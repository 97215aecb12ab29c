namespace Telvimex.LabCore.Unity
{
    using System;
    using IoC;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// Static container for the on-demand creation of lifetime managers.
    /// </summary>
    public static class LifetimeManagers
    {
        /// <summary>
        /// Gets the container controlled lifetime manager.
        /// </summary>
        /// <value>The container controlled.</value>
        public static LifetimeManager ContainerControlled
        {
            // A new manager is returned on every read. Managers cannot be shared between
            // registrations, so each registration needs its own.
            get { return new ContainerControlledLifetimeManager(); }
        }

        /// <summary>
        /// Gets the per resolve lifetime manager.
        /// </summary>
        /// <value>The per resolve.</value>
        public static LifetimeManager PerResolve
        {
            get { return new PerResolveLifetimeManager(); }
        }

        /// <summary>
        /// Gets the lifetime manager.
        /// </summary>
        /// <param name="lifetime">The lifetime.</param>
        /// <returns>A <see cref="LifetimeManager"/> instance to match the given lifestyle.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="lifetime"/> was out of range.</exception>
        public static LifetimeManager GetLifetimeManager(ComponentLifetime lifetime)
        {
            switch (lifetime)
            {
                case ComponentLifetime.SingleInstance:
                    return ContainerControlled;
                case ComponentLifetime.PerResolveInstance:
                    return PerResolve;
                default:
                    // Any ComponentLifetime other than the two handled here throws, so a new
                    // lifetime value needs its own case.
                    throw new ArgumentOutOfRangeException("lifetime");
            }
        }
    }
}
