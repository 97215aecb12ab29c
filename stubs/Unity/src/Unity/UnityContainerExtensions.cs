// Stand-in for the generic helper methods of Microsoft.Practices.Unity 2.x/3.x on IUnityContainer.
namespace Microsoft.Practices.Unity
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// None of these helpers takes the trailing params ResolverOverride[] that the Unity 2.x/3.x
    /// Resolve, ResolveAll and BuildUp helpers accept.
    /// </summary>
    public static class UnityContainerExtensions
    {
        public static IUnityContainer RegisterType<T>(this IUnityContainer container, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(null, typeof(T), null, null, injectionMembers);
        }

        public static IUnityContainer RegisterType<T>(this IUnityContainer container, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(null, typeof(T), null, lifetimeManager, injectionMembers);
        }

        public static IUnityContainer RegisterType<T>(this IUnityContainer container, string name, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(null, typeof(T), name, null, injectionMembers);
        }

        public static IUnityContainer RegisterType<T>(this IUnityContainer container, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(null, typeof(T), name, lifetimeManager, injectionMembers);
        }

        public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container, params InjectionMember[] injectionMembers) where TTo : TFrom
        {
            return container.RegisterType(typeof(TFrom), typeof(TTo), null, null, injectionMembers);
        }

        public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers) where TTo : TFrom
        {
            return container.RegisterType(typeof(TFrom), typeof(TTo), null, lifetimeManager, injectionMembers);
        }

        public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container, string name, params InjectionMember[] injectionMembers) where TTo : TFrom
        {
            return container.RegisterType(typeof(TFrom), typeof(TTo), name, null, injectionMembers);
        }

        public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers) where TTo : TFrom
        {
            return container.RegisterType(typeof(TFrom), typeof(TTo), name, lifetimeManager, injectionMembers);
        }

        public static IUnityContainer RegisterType(this IUnityContainer container, Type t, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(null, t, null, null, injectionMembers);
        }

        public static IUnityContainer RegisterType(this IUnityContainer container, Type t, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(null, t, null, lifetimeManager, injectionMembers);
        }

        public static IUnityContainer RegisterType(this IUnityContainer container, Type t, string name, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(null, t, name, null, injectionMembers);
        }

        public static IUnityContainer RegisterType(this IUnityContainer container, Type t, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(null, t, name, lifetimeManager, injectionMembers);
        }

        public static IUnityContainer RegisterType(this IUnityContainer container, Type from, Type to, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(from, to, null, null, injectionMembers);
        }

        public static IUnityContainer RegisterType(this IUnityContainer container, Type from, Type to, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(from, to, null, lifetimeManager, injectionMembers);
        }

        public static IUnityContainer RegisterType(this IUnityContainer container, Type from, Type to, string name, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(from, to, name, null, injectionMembers);
        }

        /// <summary>
        /// Hands a null lifetime manager on and leaves the ContainerControlledLifetimeManager
        /// default to RegisterInstance, where the Unity 2.x/3.x helpers create that manager
        /// themselves because their RegisterInstance refuses a null lifetime.
        /// </summary>
        public static IUnityContainer RegisterInstance<TInterface>(this IUnityContainer container, TInterface instance)
        {
            return container.RegisterInstance(typeof(TInterface), null, instance, null);
        }

        public static IUnityContainer RegisterInstance<TInterface>(this IUnityContainer container, TInterface instance, LifetimeManager lifetimeManager)
        {
            return container.RegisterInstance(typeof(TInterface), null, instance, lifetimeManager);
        }

        public static IUnityContainer RegisterInstance<TInterface>(this IUnityContainer container, string name, TInterface instance)
        {
            return container.RegisterInstance(typeof(TInterface), name, instance, null);
        }

        public static IUnityContainer RegisterInstance<TInterface>(this IUnityContainer container, string name, TInterface instance, LifetimeManager lifetimeManager)
        {
            return container.RegisterInstance(typeof(TInterface), name, instance, lifetimeManager);
        }

        public static IUnityContainer RegisterInstance(this IUnityContainer container, Type t, object instance)
        {
            return container.RegisterInstance(t, null, instance, null);
        }

        public static IUnityContainer RegisterInstance(this IUnityContainer container, Type t, object instance, LifetimeManager lifetimeManager)
        {
            return container.RegisterInstance(t, null, instance, lifetimeManager);
        }

        public static IUnityContainer RegisterInstance(this IUnityContainer container, Type t, string name, object instance)
        {
            return container.RegisterInstance(t, name, instance, null);
        }

        public static T Resolve<T>(this IUnityContainer container)
        {
            return (T)container.Resolve(typeof(T), null);
        }

        public static T Resolve<T>(this IUnityContainer container, string name)
        {
            return (T)container.Resolve(typeof(T), name);
        }

        public static object Resolve(this IUnityContainer container, Type t)
        {
            return container.Resolve(t, null);
        }

        public static IEnumerable<T> ResolveAll<T>(this IUnityContainer container)
        {
            return container.ResolveAll(typeof(T)).Cast<T>();
        }

        public static T BuildUp<T>(this IUnityContainer container, T existing)
        {
            return (T)container.BuildUp(typeof(T), existing, null);
        }

        public static T BuildUp<T>(this IUnityContainer container, T existing, string name)
        {
            return (T)container.BuildUp(typeof(T), existing, name);
        }

        public static object BuildUp(this IUnityContainer container, Type t, object existing)
        {
            return container.BuildUp(t, existing, null);
        }

        public static IUnityContainer AddNewExtension<TExtension>(this IUnityContainer container) where TExtension : UnityContainerExtension
        {
            TExtension extension = container.Resolve<TExtension>();
            return container.AddExtension(extension);
        }

        public static TConfigurator Configure<TConfigurator>(this IUnityContainer container)
        {
            return (TConfigurator)container.Configure(typeof(TConfigurator));
        }

        /// <summary>
        /// Asks the container's own IsRegistered, which Unity 5.11 answers; in Unity 2.x/3.x the
        /// helper itself scans Registrations for the exact type and name.
        /// </summary>
        public static bool IsRegistered(this IUnityContainer container, Type typeToCheck)
        {
            return container.IsRegistered(typeToCheck, null);
        }

        public static bool IsRegistered<T>(this IUnityContainer container)
        {
            return container.IsRegistered(typeof(T), null);
        }

        public static bool IsRegistered<T>(this IUnityContainer container, string nameToCheck)
        {
            return container.IsRegistered(typeof(T), nameToCheck);
        }
    }
}
