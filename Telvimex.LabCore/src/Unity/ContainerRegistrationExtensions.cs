namespace Telvimex.LabCore.Unity
{
    using System;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// Container registration extension methods.
    /// </summary>
    public static class ContainerRegistrationExtensions
    {
        /// <summary>
        /// Determines whether the type is mapped to the specified type.
        /// </summary>
        /// <param name="registration">The registration.</param>
        /// <param name="toType">To type.</param>
        /// <returns>
        /// 	<b>true</b> if the type is mapped to the specified type; otherwise, <b>false</b>.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="registration"/> is not set to an instance of an object.</exception>
        public static bool IsMappedTo(this ContainerRegistration registration, Type toType)
        {
            Guard.ArgumentIsNotNull(registration, "registration");

            // A registration also counts as mapped when its lifetime manager already holds an
            // instance of exactly toType. Derived instances do not match.
            return registration.MappedToType == toType || 
                (registration.LifetimeManager != null && registration.LifetimeManager.GetValue() != null && registration.LifetimeManager.GetValue().GetType() == toType);
        }

        /// <summary>
        /// Determines whether the registration is lifetime of the specified type.
        /// </summary>
        /// <param name="registration">The registration.</param>
        /// <param name="lifetimeType">A type that derives from a LifetimeManager.</param>
        /// <returns>
        /// 	<b>true</b> if the registration is lifetime; otherwise, <b>false</b>.
        /// </returns>
        public static bool IsLifetime(this ContainerRegistration registration, Type lifetimeType)
        {
            Guard.ArgumentIsNotNull(registration, "registration");

            // A null lifetimeType matches every registration, so it works as "any lifetime" in
            // filters.
            return lifetimeType == null || registration.LifetimeManagerType == lifetimeType;
        }
    }
}
