// Stand-in for Microsoft.Practices.ObjectBuilder2 (Unity 2.x/3.x): build keys, policies and the
// policy list that LabCore's own container extensions use. Built for this repository; the build
// itself is done by the served Unity 5.11 package (see Microsoft.Practices.Unity.UnityContainer).
namespace Microsoft.Practices.ObjectBuilder2
{
    using System;
    using System.Collections.Generic;

    /// <summary>Marker for everything kept in a policy list.</summary>
    public interface IBuilderPolicy
    {
    }

    /// <summary>A plan that produces the object for a build key (sets context.Existing).</summary>
    public interface IBuildPlanPolicy : IBuilderPolicy
    {
        void BuildUp(IBuilderContext context);
    }

    /// <summary>Type and name of what is being built.</summary>
    public class NamedTypeBuildKey
    {
        public NamedTypeBuildKey(Type type) : this(type, null)
        {
        }

        public NamedTypeBuildKey(Type type, string name)
        {
            Type = type;
            Name = string.IsNullOrEmpty(name) ? null : name;
        }

        public Type Type { get; private set; }

        public string Name { get; private set; }

        public static NamedTypeBuildKey Make<T>()
        {
            return new NamedTypeBuildKey(typeof(T));
        }

        public static NamedTypeBuildKey Make<T>(string name)
        {
            return new NamedTypeBuildKey(typeof(T), name);
        }

        public override bool Equals(object obj)
        {
            var other = obj as NamedTypeBuildKey;
            return other != null && other.Type == Type && other.Name == Name;
        }

        public override int GetHashCode()
        {
            return (Type == null ? 0 : Type.GetHashCode()) ^ (Name == null ? 17 : Name.GetHashCode());
        }

        public override string ToString()
        {
            return string.Format("Build Key[{0}, {1}]", Type, Name ?? "null");
        }
    }

    /// <summary>Policies by interface and build key, with defaults per interface.</summary>
    public interface IPolicyList
    {
        TPolicy Get<TPolicy>(object buildKey) where TPolicy : IBuilderPolicy;

        TPolicy Get<TPolicy>(object buildKey, bool localOnly) where TPolicy : IBuilderPolicy;

        void Set<TPolicy>(TPolicy policy, object buildKey) where TPolicy : IBuilderPolicy;

        void SetDefault<TPolicy>(TPolicy policy) where TPolicy : IBuilderPolicy;

        void Clear<TPolicy>(object buildKey) where TPolicy : IBuilderPolicy;

        void ClearDefault<TPolicy>() where TPolicy : IBuilderPolicy;
    }

    /// <summary>
    /// A policy list that looks up a key, then the open generic form of the key, then the
    /// default; and, unless asked for local policies only, the same in the list it lies upon.
    /// </summary>
    public class PolicyList : IPolicyList
    {
        private static readonly object DefaultKey = new object();
        private readonly Dictionary<KeyValuePair<Type, object>, IBuilderPolicy> policies = new Dictionary<KeyValuePair<Type, object>, IBuilderPolicy>();
        private readonly object padlock = new object();

        public PolicyList()
        {
        }

        public PolicyList(IPolicyList innerPolicyList)
        {
            // An inner list that is not a PolicyList is dropped here, so lookups never reach it.
            // Unity's PolicyList keeps any IPolicyList as its inner list.
            Inner = innerPolicyList as PolicyList;
        }

        internal PolicyList Inner { get; set; }

        public TPolicy Get<TPolicy>(object buildKey) where TPolicy : IBuilderPolicy
        {
            return Get<TPolicy>(buildKey, false);
        }

        public TPolicy Get<TPolicy>(object buildKey, bool localOnly) where TPolicy : IBuilderPolicy
        {
            return (TPolicy)Get(typeof(TPolicy), buildKey, localOnly);
        }

        public IBuilderPolicy Get(Type policyInterface, object buildKey, bool localOnly)
        {
            // Each list is searched fully (exact key, open generic key, default) before its inner
            // list. So a default set on this list wins over an exact-key policy in the inner list.
            // Unity's PolicyList tries the exact key through all lists first, then the generic
            // key, then the defaults.
            for (PolicyList list = this; list != null; list = localOnly ? null : list.Inner)
            {
                IBuilderPolicy policy = list.Find(policyInterface, buildKey);
                if (policy != null)
                {
                    return policy;
                }
            }

            return null;
        }

        private IBuilderPolicy Find(Type policyInterface, object buildKey)
        {
            IBuilderPolicy policy;
            lock (padlock)
            {
                if (buildKey != null && policies.TryGetValue(new KeyValuePair<Type, object>(policyInterface, buildKey), out policy))
                {
                    return policy;
                }

                var key = buildKey as NamedTypeBuildKey;
                if (key != null && key.Type != null && key.Type.IsGenericType && !key.Type.IsGenericTypeDefinition &&
                    policies.TryGetValue(new KeyValuePair<Type, object>(policyInterface, new NamedTypeBuildKey(key.Type.GetGenericTypeDefinition(), key.Name)), out policy))
                {
                    return policy;
                }

                return policies.TryGetValue(new KeyValuePair<Type, object>(policyInterface, DefaultKey), out policy) ? policy : null;
            }
        }

        public void Set<TPolicy>(TPolicy policy, object buildKey) where TPolicy : IBuilderPolicy
        {
            Set(typeof(TPolicy), policy, buildKey);
        }

        public void Set(Type policyInterface, IBuilderPolicy policy, object buildKey)
        {
            lock (padlock)
            {
                policies[new KeyValuePair<Type, object>(policyInterface, buildKey ?? DefaultKey)] = policy;
            }
        }

        public void SetDefault<TPolicy>(TPolicy policy) where TPolicy : IBuilderPolicy
        {
            Set(typeof(TPolicy), policy, DefaultKey);
        }

        public void Clear<TPolicy>(object buildKey) where TPolicy : IBuilderPolicy
        {
            lock (padlock)
            {
                policies.Remove(new KeyValuePair<Type, object>(typeof(TPolicy), buildKey ?? DefaultKey));
            }
        }

        public void ClearDefault<TPolicy>() where TPolicy : IBuilderPolicy
        {
            Clear<TPolicy>(DefaultKey);
        }
    }
}
