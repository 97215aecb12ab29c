/*
 * Routes registrations to a Unity container and resolves components first from Unity, then, if a
 * MEF catalog was given and Unity has no registration, from a composition container built over
 * that catalog. Creating an instance makes it resolvable from Unity under three interfaces and
 * installs it as the static ServiceLocator, so a later instance replaces an earlier one there.
 */
namespace Telvimex.LabCore.IoC
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.ComponentModel.Composition.Primitives;
    using System.Linq;
    using Microsoft.Practices.Unity;
    using Telvimex.LabCore.Unity;

    /// <summary>
    /// The service container over a Unity container. Parts exported to MEF in the given catalog
    /// are resolved from the catalog where the Unity container has no registration for them.
    /// Being the application's container, it makes itself the <see cref="ServiceLocator"/> and is
    /// registered in the Unity container as <see cref="IServiceContainer"/>,
    /// <see cref="IServiceRegistry"/> and <see cref="IServiceLocator"/>.
    /// </summary>
    public class UnityServiceContainer : ServiceContainerBase
    {
        /// <summary>
        /// Receives every registration, and serves every resolve that MEF does not answer.
        /// </summary>
        private readonly IUnityContainer container;
        /// <summary>
        /// Null when no catalog was given, which turns off the MEF lookup in OnResolve.
        /// </summary>
        private readonly CompositionContainer compositionContainer;

        public UnityServiceContainer(IUnityContainer container)
            : this(container, null)
        {
        }

        public UnityServiceContainer(IUnityContainer container, ComposablePartCatalog catalog)
        {
            Guard.ArgumentIsNotNull(container, "container");

            this.container = container;
            if (catalog != null)
            {
                compositionContainer = new CompositionContainer(catalog);
            }

            RegisterObscureException(typeof(ResolutionFailedException));

            // These registrations let components built by Unity take the container itself as a
            // dependency.
            container.RegisterInstance<IServiceContainer>(this);
            container.RegisterInstance<IServiceRegistry>(this);
            container.RegisterInstance<IServiceLocator>(this);
            ServiceLocator.SetLocator(this);
        }

        public override void OnRegisterType(Type type, ComponentLifetime lifetime, string name)
        {
            // The ComponentLifetime is converted to a Unity lifetime manager for each
            // registration.
            container.RegisterType(type, name, LifetimeManagers.GetLifetimeManager(lifetime));
        }

        public override void OnRegisterType(Type requestedType, Type returnedType, ComponentLifetime lifetime, string name)
        {
            container.RegisterType(requestedType, returnedType, name, LifetimeManagers.GetLifetimeManager(lifetime));
        }

        protected override void OnRegisterInstance(Type requestedType, object instance, string name)
        {
            container.RegisterInstance(requestedType, name, instance);
        }

        protected override object OnResolve(Type type, string name)
        {
            // A Unity registration takes precedence, so MEF is consulted only for a type and name
            // that Unity does not know.
            if (compositionContainer != null && !container.IsRegistered(type, name))
            {
                // A given name is used as the contract name. Otherwise the type's default MEF
                // contract name is used, and the type identity keeps exports of other types out.
                string contractName = name ?? AttributedModelServices.GetContractName(type);
                // ZeroOrMore makes several matching exports return without error, and only the
                // first is used.
                Export export = compositionContainer.GetExports(new ContractBasedImportDefinition(
                    contractName, AttributedModelServices.GetTypeIdentity(type), null, ImportCardinality.ZeroOrMore, false, false, CreationPolicy.Any)).FirstOrDefault();
                if (export != null)
                {
                    return export.Value;
                }
            }

            // Reached when MEF is absent or has no matching export, so Unity's own resolution
            // applies.
            return container.Resolve(type, name);
        }

        protected override IEnumerable<object> OnResolveAll(Type type)
        {
            // Only Unity registrations are returned, and the MEF catalog is not searched here.
            return container.ResolveAll(type);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the composition container created here is disposed here.
            if (disposing && compositionContainer != null)
            {
                compositionContainer.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
