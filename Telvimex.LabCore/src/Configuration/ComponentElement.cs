using System;
using System.Configuration;
using System.Globalization;
using Microsoft.Practices.Unity;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Represents a strong-typed component element which has the ability to configure itself.
    /// </summary>
    public abstract class ComponentElement<TComponent> : TypeElement, IUnityElement where TComponent : class
    {
        /// <summary>
        /// Configures the component with the Unity container.
        /// </summary>
        /// <param name="container">The container.</param>
        public abstract void Configure(IUnityContainer container);

        /// <summary>
        /// Validates the configured type.
        /// </summary>
        /// <param name="configuredType">The configured type.</param>
        protected override void ValidateConfiguredType(Type configuredType)
        {
            // A null configured type is allowed here, so the mismatch check runs only when a type
            // is present.
            if (configuredType != null && !typeof(TComponent).IsAssignableFrom(configuredType))
            {
                throw new ConfigurationErrorsException(string.Format(CultureInfo.InvariantCulture, "The configured type '{0}' is not assignable to the type '{1}'.", configuredType, typeof(TComponent)));
            }
        }

        /// <summary>
        /// Registers the component.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="injectionMembers">The injection members to configure on the registration.</param>
        /// <remarks>The type registered against is <typeparamref name="TComponent"/>. The implementing type is
        /// determined from the <see cref="TypeElement.ConfiguredTypeName"/> property.
        /// </remarks>
        protected void RegisterType(IUnityContainer container, params InjectionMember[] injectionMembers)
        {
            // The null lifetime manager is passed on to Unity, which uses its default lifetime.
            RegisterType(container, null, injectionMembers);
        }

        /// <summary>
        /// Registers the component.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="lifetimeManager">The lifetimeManager.</param>
        /// <param name="injectionMembers">The injection members to configure on the registration.</param>
        /// <remarks>The type registered against is <typeparamref name="TComponent"/>. The implementing type is
        /// determined from the <see cref="TypeElement.ConfiguredTypeName"/> property.
        /// </remarks>
        protected void RegisterType(IUnityContainer container, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            Guard.ArgumentIsNotNull(container, "container");

            // This registration is unnamed, so it is the default mapping for TComponent;
            // registering again replaces it.
            container.RegisterType(typeof(TComponent), ConfiguredType, lifetimeManager, injectionMembers);
        }
    }
}
