// Stand-in for the lifetime managers of Microsoft.Practices.Unity 2.x/3.x. The built-in ones hand
// on to the lifetime managers of the served Unity 5.11 package; a lifetime manager written against
// the old API (GetValue/SetValue/RemoveValue without arguments) is handed to Unity 5.11 through an
// adapter.
namespace Microsoft.Practices.Unity
{
    using System;
    using System.Runtime.CompilerServices;
    using Microsoft.Practices.ObjectBuilder2;
    using global::Unity.Lifetime;
    using NewLifetimeManager = global::Unity.Lifetime.LifetimeManager;

    /// <summary>Keeps (or not) the object built for a registration.</summary>
    public abstract class LifetimeManager : IBuilderPolicy
    {
        private static readonly ConditionalWeakTable<NewLifetimeManager, LifetimeManager> Owners = new ConditionalWeakTable<NewLifetimeManager, LifetimeManager>();
        private NewLifetimeManager inner;

        public abstract object GetValue();

        public abstract void SetValue(object newValue);

        public abstract void RemoveValue();

        /// <summary>The Unity 5.11 lifetime manager this one is handed on to (one per registration).</summary>
        internal NewLifetimeManager Inner
        {
            get
            {
                if (inner == null)
                {
                    inner = CreateInner();
                    Owners.Add(inner, this);
                }

                return inner;
            }
        }

        internal virtual NewLifetimeManager CreateInner()
        {
            return new LegacyLifetimeAdapter(this);
        }

        /// <summary>The old-style manager for a Unity 5.11 one (a wrapper for those made by Unity itself).</summary>
        internal static LifetimeManager For(NewLifetimeManager manager)
        {
            if (manager == null)
            {
                return null;
            }

            LifetimeManager owner;
            return Owners.TryGetValue(manager, out owner) ? owner : new ForeignLifetimeManager(manager);
        }

        internal static object FromNew(object value)
        {
            return ReferenceEquals(value, NewLifetimeManager.NoValue) ? null : value;
        }
    }

    /// <summary>Base of the managers that are Unity 5.11 managers underneath.</summary>
    public abstract class HandedOnLifetimeManager : LifetimeManager
    {
        public override object GetValue()
        {
            return FromNew(Inner.TryGetValue(null));
        }

        public override void SetValue(object newValue)
        {
            Inner.SetValue(newValue, null);
        }

        public override void RemoveValue()
        {
            Inner.RemoveValue(null);
        }
    }

    /// <summary>One instance per container (a singleton).</summary>
    public class ContainerControlledLifetimeManager : HandedOnLifetimeManager
    {
        internal override NewLifetimeManager CreateInner()
        {
            return new global::Unity.Lifetime.ContainerControlledLifetimeManager();
        }
    }

    /// <summary>One instance per resolve call, shared by everything built in it.</summary>
    public class PerResolveLifetimeManager : HandedOnLifetimeManager
    {
        internal override NewLifetimeManager CreateInner()
        {
            return new global::Unity.Lifetime.PerResolveLifetimeManager();
        }
    }

    /// <summary>A new instance on every resolve.</summary>
    public class TransientLifetimeManager : HandedOnLifetimeManager
    {
        internal override NewLifetimeManager CreateInner()
        {
            return new global::Unity.Lifetime.TransientLifetimeManager();
        }
    }

    /// <summary>Holds the instance weakly: whoever made it owns it.</summary>
    public class ExternallyControlledLifetimeManager : HandedOnLifetimeManager
    {
        internal override NewLifetimeManager CreateInner()
        {
            return new global::Unity.Lifetime.ExternallyControlledLifetimeManager();
        }
    }

    internal sealed class ForeignLifetimeManager : HandedOnLifetimeManager
    {
        private readonly NewLifetimeManager manager;

        public ForeignLifetimeManager(NewLifetimeManager manager)
        {
            this.manager = manager;
        }

        internal override NewLifetimeManager CreateInner()
        {
            return manager;
        }
    }

    /// <summary>Hands a lifetime manager written against the old API to Unity 5.11.</summary>
    internal sealed class LegacyLifetimeAdapter : NewLifetimeManager, ITypeLifetimeManager, IInstanceLifetimeManager, IFactoryLifetimeManager
    {
        private readonly LifetimeManager legacy;

        public LegacyLifetimeAdapter(LifetimeManager legacy)
        {
            this.legacy = legacy;
        }

        public override object GetValue(ILifetimeContainer container = null)
        {
            return legacy.GetValue() ?? NoValue;
        }

        public override object TryGetValue(ILifetimeContainer container = null)
        {
            return GetValue(container);
        }

        public override void SetValue(object newValue, ILifetimeContainer container = null)
        {
            legacy.SetValue(newValue);
        }

        public override void RemoveValue(ILifetimeContainer container = null)
        {
            legacy.RemoveValue();
        }

        protected override NewLifetimeManager OnCreateLifetimeManager()
        {
            return ((LifetimeManager)Activator.CreateInstance(legacy.GetType())).Inner;
        }
    }
}
