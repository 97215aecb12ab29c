using System;
using System.Collections.Generic;

namespace Telvimex.LabCore
{
    /// <summary>
    /// Provides a service locator for components.
    /// </summary>
    public interface IServiceLocator : IServiceProvider
    {
        #region Resolve

        /// <summary>
        /// Tries to resolve a service.
        /// </summary>
        /// <typeparam name="T">The type to resolve.</typeparam>
        /// <returns>The resolved service instance or <c>null</c> if the type cannot be resolved.</returns>
        T TryResolve<T>() where T : class;

        /// <summary>
        /// Tries to resolve a service.
        /// </summary>
        /// <typeparam name="T">The type to resolve.</typeparam>
        /// <param name="name">The name to resolve.</param>
        /// <returns>The resolved service instance or <c>null</c> if the type cannot be resolved.</returns>
        T TryResolve<T>(string name) where T : class;

        /// <summary>
        /// Tries to resolve a service.
        /// </summary>
        /// <param name="type">The type to resolve.</param>
        /// <returns>The resolved service instance or <c>null</c> if the type cannot be resolved.</returns>
        object TryResolve(Type type);

        /// <summary>
        /// Tries to resolve a service.
        /// </summary>
        /// <param name="type">The type to resolve.</param>
        /// <param name="name">The name to resolve.</param>
        /// <returns>The resolved service instance or <c>null</c> if the type cannot be resolved.</returns>
        object TryResolve(Type type, string name);

        /// <summary>
        /// Resolves a service.
        /// </summary>
        /// <typeparam name="T">The type to resolve.</typeparam>
        /// <returns>The resolved service.</returns>
        T Resolve<T>() where T : class;

        /// <summary>
        /// Resolves a service.
        /// </summary>
        /// <typeparam name="T">The type to resolve.</typeparam>
        /// <param name="name">The name to resolve.</param>
        /// <returns>The resolved service.</returns>
        T Resolve<T>(string name) where T : class;

        /// <summary>
        /// Resolves a service.
        /// </summary>
        /// <param name="type">The type to resolve.</param>
        /// <returns>The resolved service.</returns>
        object Resolve(Type type);

        /// <summary>
        /// Resolves a service.
        /// </summary>
        /// <param name="type">The type to resolve.</param>
        /// <param name="name">The name to resolve.</param>
        /// <returns>The resolved service.</returns>
        object Resolve(Type type, string name);

        /// <summary>
        /// Resolves all services of a specified type.
        /// </summary>
        /// <typeparam name="T">The type to resolve.</typeparam>
        /// <returns>The resolved services instances.</returns>
        IEnumerable<T> ResolveAll<T>() where T : class;

        /// <summary>
        /// Resolves all services of a specified type.
        /// </summary>
        /// <param name="type">The type to resolve.</param>
        /// <returns>The resolved services instances.</returns>
        IEnumerable<object> ResolveAll(Type type);

        #endregion
    }
}
