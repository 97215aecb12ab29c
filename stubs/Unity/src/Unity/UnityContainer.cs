// Stand-in for the container of Microsoft.Practices.Unity 2.x/3.x. Registration, lifetime,
// constructor selection and injection are handed on to the served Unity 5.11 container it wraps;
// what this file adds is what Unity 5.11 no longer has: container extensions written against
// the old ObjectBuilder2 strategies and policies, run at their build stage from within the
// Unity 5.11 build pipeline.
namespace Microsoft.Practices.Unity
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Microsoft.Practices.ObjectBuilder2;
    using Microsoft.Practices.Unity.ObjectBuilder;
    using NewContainer = global::Unity.IUnityContainer;

    /// <summary>The container interface of Unity 2.x/3.x.</summary>
    public interface IUnityContainer : IDisposable
    {
        /// <summary>
        /// Resolve, ResolveAll and BuildUp take no ResolverOverride arrays here, and Teardown and
        /// RemoveAllExtensions are absent, unlike the Unity 2.x/3.x interface; IsRegistered, a
        /// helper outside the interface there, is a member here.
        /// </summary>
        IUnityContainer Parent { get; }

        IEnumerable<ContainerRegistration> Registrations { get; }

        IUnityContainer RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers);

        IUnityContainer RegisterInstance(Type t, string name, object instance, LifetimeManager lifetime);

        object Resolve(Type t, string name);

        IEnumerable<object> ResolveAll(Type t);

        object BuildUp(Type t, object existing, string name);

        IUnityContainer AddExtension(UnityContainerExtension extension);

        object Configure(Type configurationInterface);

        bool IsRegistered(Type t, string name);

        IUnityContainer CreateChildContainer();
    }

    /// <summary>A registration as the container lists it.</summary>
    public class ContainerRegistration
    {
        internal ContainerRegistration(global::Unity.IContainerRegistration registration)
        {
            RegisteredType = registration.RegisteredType;
            MappedToType = registration.MappedToType;
            Name = registration.Name;
            LifetimeManager = LifetimeManager.For(registration.LifetimeManager);
        }

        public Type RegisteredType { get; private set; }

        public Type MappedToType { get; private set; }

        public string Name { get; private set; }

        public LifetimeManager LifetimeManager { get; private set; }

        public Type LifetimeManagerType
        {
            get { return LifetimeManager != null ? LifetimeManager.GetType() : null; }
        }
    }

    /// <summary>The Unity 2.x/3.x container, handing on to Unity 5.11.</summary>
    public class UnityContainer : IUnityContainer
    {
        private static readonly ConditionalWeakTable<NewContainer, UnityContainer> Wrappers = new ConditionalWeakTable<NewContainer, UnityContainer>();
        private readonly List<UnityContainerExtension> extensions = new List<UnityContainerExtension>();
        private readonly UnityContainer parent;

        public UnityContainer()
            : this(null, CreateRoot())
        {
        }

        private UnityContainer(UnityContainer parent, NewContainer inner)
        {
            this.parent = parent;
            Inner = inner;
            PersistentPolicies = new PolicyList(parent != null ? parent.PersistentPolicies : null);
            Strategies = new StagedStrategyChain<UnityBuildStage>(parent != null ? parent.Strategies : null);
            Wrappers.Add(inner, this);
            inner.RegisterInstance(typeof(IUnityContainer), null, this, new global::Unity.Lifetime.ExternallyControlledLifetimeManager());
        }

        internal NewContainer Inner { get; private set; }

        internal PolicyList PersistentPolicies { get; private set; }

        internal StagedStrategyChain<UnityBuildStage> Strategies { get; private set; }

        public IUnityContainer Parent
        {
            get { return parent; }
        }

        public IEnumerable<ContainerRegistration> Registrations
        {
            get { return Inner.Registrations.Select(r => new ContainerRegistration(r)).ToList(); }
        }

        private static NewContainer CreateRoot()
        {
            var root = new global::Unity.UnityContainer();
            root.AddExtension(new LegacyBridge());
            return root;
        }

        internal static UnityContainer For(NewContainer inner)
        {
            UnityContainer wrapper;
            return inner != null && Wrappers.TryGetValue(inner, out wrapper) ? wrapper : null;
        }

        public IUnityContainer RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            // Only both types being null is refused; Unity 2.x/3.x throws for a null to, for null
            // injectionMembers and for a non-generic to that is not assignable to from, while here
            // a lone from is registered to itself and null members count as none.
            if (to == null && from == null)
            {
                throw new ArgumentNullException("to");
            }

            Type registered = from ?? to;
            injectionMembers = injectionMembers ?? new InjectionMember[0];
            var factory = injectionMembers.OfType<InjectionFactory>().LastOrDefault();
            if (factory != null)
            {
                var lifetime = lifetimeManager != null ? (global::Unity.Lifetime.IFactoryLifetimeManager)lifetimeManager.Inner : null;
                Inner.RegisterFactory(registered, name, (c, t, n) => factory.FactoryFunc(For(c) ?? this, t, n), lifetime);
                return this;
            }

            Inner.RegisterType(
                registered,
                to ?? from,
                name,
                lifetimeManager != null ? (global::Unity.Lifetime.ITypeLifetimeManager)lifetimeManager.Inner : null,
                injectionMembers.Select(m => m.ToNew()).ToArray());
            return this;
        }

        public IUnityContainer RegisterInstance(Type t, string name, object instance, LifetimeManager lifetime)
        {
            // Only t is checked; Unity 2.x/3.x also throws ArgumentNullException for a null
            // instance or a null lifetime, and a null lifetime here becomes a new
            // ContainerControlledLifetimeManager.
            if (t == null)
            {
                throw new ArgumentNullException("t");
            }

            Inner.RegisterInstance(t, name, instance, (global::Unity.Lifetime.IInstanceLifetimeManager)(lifetime ?? new ContainerControlledLifetimeManager()).Inner);
            return this;
        }

        public object Resolve(Type t, string name)
        {
            return Hand(t, name, () => Inner.Resolve(t, name));
        }

        public IEnumerable<object> ResolveAll(Type t)
        {
            return (IEnumerable<object>)Hand(t, null, () => global::Unity.UnityContainerExtensions.ResolveAll(Inner, t).ToList());
        }

        public object BuildUp(Type t, object existing, string name)
        {
            return Hand(t, name, () => Inner.BuildUp(t, existing, name));
        }

        public bool IsRegistered(Type t, string name)
        {
            return Inner.IsRegistered(t, name);
        }

        public IUnityContainer AddExtension(UnityContainerExtension extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }

            lock (extensions)
            {
                extensions.Add(extension);
            }

            extension.InitializeExtension(new ExtensionContext(this));
            return this;
        }

        public object Configure(Type configurationInterface)
        {
            lock (extensions)
            {
                return extensions.FirstOrDefault(configurationInterface.IsInstanceOfType);
            }
        }

        public IUnityContainer CreateChildContainer()
        {
            return new UnityContainer(this, Inner.CreateChildContainer());
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                List<UnityContainerExtension> added;
                lock (extensions)
                {
                    added = extensions.ToList();
                    extensions.Clear();
                }

                foreach (var disposable in added.OfType<IDisposable>())
                {
                    disposable.Dispose();
                }

                Inner.Dispose();
            }
        }

        private static object Hand(Type t, string name, Func<object> call)
        {
            try
            {
                return call();
            }
            catch (global::Unity.ResolutionFailedException e)
            {
                throw new ResolutionFailedException(t, name, e.Message, e.InnerException ?? e);
            }
        }
    }

    /// <summary>What a container extension gets to change the container with.</summary>
    public class ExtensionContext
    {
        private readonly UnityContainer owner;

        /// <summary>
        /// Offers only Container, Strategies and Policies; the ExtensionContext of Unity 2.x/3.x
        /// also has BuildPlanStrategies, Lifetime and Locator and raises Registering,
        /// RegisteringInstance and ChildContainerCreated, none of which fire here, so an extension
        /// watching registrations sees nothing.
        /// </summary>
        internal ExtensionContext(UnityContainer owner)
        {
            this.owner = owner;
        }

        public IUnityContainer Container
        {
            get { return owner; }
        }

        public StagedStrategyChain<UnityBuildStage> Strategies
        {
            get { return owner.Strategies; }
        }

        public IPolicyList Policies
        {
            get { return owner.PersistentPolicies; }
        }
    }

    /// <summary>Base of container extensions: adds strategies and policies when added to a container.</summary>
    public abstract class UnityContainerExtension
    {
        public IUnityContainer Container
        {
            get { return Context != null ? Context.Container : null; }
        }

        protected ExtensionContext Context { get; private set; }

        public void InitializeExtension(ExtensionContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            Context = context;
            Initialize();
        }

        protected abstract void Initialize();

        public virtual void Remove()
        {
        }
    }
}

namespace Microsoft.Practices.Unity.ObjectBuilder
{
    /// <summary>The stages of a build, in the order they run.</summary>
    public enum UnityBuildStage
    {
        Setup,
        TypeMapping,
        Lifetime,
        PreCreation,
        Creation,
        Initialization,
        PostInitialization
    }
}
