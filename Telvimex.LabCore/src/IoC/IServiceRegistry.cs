namespace Telvimex.LabCore.IoC {
    using System;

    /// <remarks>
    ///     This service registry can be used bidirectional. It can register services and in addition it provides functionality
    ///     to retrieve single as well as many registered services
    /// </remarks>
    public interface IServiceRegistry {
        /// <summary>
        /// Every registration method returns the registry itself, so calls can be chained. When no
        /// name is given the registration is unnamed, and the default lifetime creates a new
        /// instance per resolve.
        /// </summary>
        IServiceRegistry RegisterType<T>(
            string name = null,
            ComponentLifetime lifetime = ComponentLifetime.PerResolveInstance);

        IServiceRegistry RegisterType(Type type, string name = null,
            ComponentLifetime lifetime = ComponentLifetime.PerResolveInstance);

        IServiceRegistry RegisterType<TRequested, TReturned>(string name,
            ComponentLifetime lifetime = ComponentLifetime.PerResolveInstance)
            where TReturned : TRequested;

        IServiceRegistry RegisterType<TRequested, TReturned>(
            ComponentLifetime lifetime = ComponentLifetime.PerResolveInstance) where TReturned : TRequested;

        IServiceRegistry RegisterType(Type requestedType, Type returnedType, string name = null,
            ComponentLifetime lifetime = ComponentLifetime.PerResolveInstance);

        /// <summary>
        /// An instance registration hands out the given object as is, so one object is shared by
        /// every consumer that resolves it.
        /// </summary>
        IServiceRegistry RegisterInstance<T>(T instance, string name = null);
        IServiceRegistry RegisterInstance(Type requestedType, object instance, string name = null);
    }
}
