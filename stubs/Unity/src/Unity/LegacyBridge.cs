// Stand-in plumbing for Microsoft.Practices.Unity 2.x/3.x on Unity 5.11: a Unity 5.11 extension
// that runs, at each build stage, the ObjectBuilder2 strategies that old-style container
// extensions added, runs a build plan policy they set, and teaches Unity 5.11 the old
// [Dependency], [OptionalDependency] and [InjectionConstructor] attributes.
namespace Microsoft.Practices.Unity
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Microsoft.Practices.ObjectBuilder2;
    using Microsoft.Practices.Unity.ObjectBuilder;
    using BuilderContext = global::Unity.Builder.BuilderContext;
    using global::Unity.Processors;
    using global::Unity.Resolution;
    using NewStage = global::Unity.Builder.UnityBuildStage;
    using UnityBuildStage = Microsoft.Practices.Unity.ObjectBuilder.UnityBuildStage;
    using NamedTypeBuildKey = Microsoft.Practices.ObjectBuilder2.NamedTypeBuildKey;

    internal sealed class LegacyBridge : global::Unity.Extension.UnityContainerExtension
    {
        protected override void Initialize()
        {
            Context.Strategies.Add(new StageAdapter(UnityBuildStage.Setup), NewStage.Setup);
            Context.Strategies.Add(new StageAdapter(UnityBuildStage.TypeMapping), NewStage.TypeMapping);
            Context.Strategies.Add(new StageAdapter(UnityBuildStage.Lifetime), NewStage.Lifetime);
            Context.Strategies.Add(new StageAdapter(UnityBuildStage.PreCreation), NewStage.PreCreation);
            Context.Strategies.Add(new StageAdapter(UnityBuildStage.Creation), NewStage.Creation);
            Context.Strategies.Add(new StageAdapter(UnityBuildStage.Initialization), NewStage.Initialization);
            Context.Strategies.Add(new StageAdapter(UnityBuildStage.PostInitialization), NewStage.PostInitialization);

            foreach (MemberProcessor processor in (IEnumerable<MemberProcessor>)Context.BuildPlanStrategies)
            {
                var constructors = processor as ConstructorProcessor;
                if (constructors != null)
                {
                    var select = constructors.SelectMethod;
                    // When several candidates carry [InjectionConstructor], this takes the first
                    // in the order Unity 5.11 lists them, where Unity 2.x/3.x throws
                    // InvalidOperationException for more than one; with none marked, Unity 5.11's
                    // own selection runs as before.
                    constructors.SelectMethod = (type, candidates) =>
                        (object)candidates.FirstOrDefault(c => c.IsDefined(typeof(InjectionConstructorAttribute), true)) ?? select(type, candidates);
                }

                AddAttributes(processor as MemberProcessor<ConstructorInfo, object[]>);
                AddAttributes(processor as MemberProcessor<MethodInfo, object[]>);
                AddAttributes(processor as MemberProcessor<PropertyInfo, object>);
                AddAttributes(processor as MemberProcessor<FieldInfo, object>);
            }
        }

        private static void AddAttributes<TMemberInfo, TData>(MemberProcessor<TMemberInfo, TData> processor) where TMemberInfo : MemberInfo
        {
            if (processor == null)
            {
                return;
            }

            processor.Add(typeof(DependencyAttribute), a => ((DependencyAttribute)a).Name, (a, info, value) => Resolver(info, ((DependencyAttribute)a).Name, false));
            processor.Add(typeof(OptionalDependencyAttribute), a => ((OptionalDependencyAttribute)a).Name, (a, info, value) => Resolver(info, ((OptionalDependencyAttribute)a).Name, true));
        }

        private static ResolveDelegate<BuilderContext> Resolver(object info, string name, bool optional)
        {
            Type type = info is ParameterInfo ? ((ParameterInfo)info).ParameterType
                : info is PropertyInfo ? ((PropertyInfo)info).PropertyType
                : ((FieldInfo)info).FieldType;
            if (!optional)
            {
                return (ref BuilderContext context) => context.Resolve(type, name);
            }

            return (ref BuilderContext context) =>
            {
                try
                {
                    return context.Resolve(type, name);
                }
                catch (Exception)
                {
                    return null;
                }
            };
        }
    }

    /// <summary>Runs the old strategies of one stage, and at PreCreation the build plan policy set for the key.</summary>
    internal sealed class StageAdapter : global::Unity.Strategies.BuilderStrategy
    {
        private readonly UnityBuildStage stage;

        public StageAdapter(UnityBuildStage stage)
        {
            this.stage = stage;
        }

        public override void PreBuildUp(ref BuilderContext context)
        {
            UnityContainer owner = UnityContainer.For(context.Container);
            if (owner == null)
            {
                return;
            }

            IList<BuilderStrategy> strategies = owner.Strategies.ForStage(stage);
            if (strategies.Count == 0 && stage != UnityBuildStage.PreCreation)
            {
                return;
            }

            var legacy = new LegacyBuilderContext(owner, ref context);
            int ran = 0;
            while (ran < strategies.Count && !legacy.BuildComplete)
            {
                strategies[ran++].PreBuildUp(legacy);
                legacy.WriteTo(ref context);
            }

            if (!legacy.BuildComplete && stage == UnityBuildStage.PreCreation)
            {
                var plan = legacy.Policies.Get<IBuildPlanPolicy>(legacy.BuildKey);
                if (plan != null)
                {
                    plan.BuildUp(legacy);
                    legacy.BuildComplete = true;
                    legacy.WriteTo(ref context);
                }
            }

            if (legacy.BuildComplete)
            {
                // Unity does not call PostBuildUp on the strategy that completed the build: the
                // old strategies of this stage that ran get theirs here, last first.
                while (ran > 0)
                {
                    strategies[--ran].PostBuildUp(legacy);
                }

                legacy.WriteTo(ref context);
            }
        }

        public override void PostBuildUp(ref BuilderContext context)
        {
            UnityContainer owner = UnityContainer.For(context.Container);
            if (owner == null)
            {
                return;
            }

            IList<BuilderStrategy> strategies = owner.Strategies.ForStage(stage);
            if (strategies.Count == 0)
            {
                return;
            }

            var legacy = new LegacyBuilderContext(owner, ref context);
            for (int i = strategies.Count - 1; i >= 0; i--)
            {
                strategies[i].PostBuildUp(legacy);
            }

            legacy.WriteTo(ref context);
        }
    }

    /// <summary>The old build context over the current Unity 5.11 one.</summary>
    internal sealed class LegacyBuilderContext : IBuilderContext
    {
        private readonly UnityContainer owner;
        private readonly Type originalType;

        public LegacyBuilderContext(UnityContainer owner, ref BuilderContext context)
        {
            this.owner = owner;
            originalType = context.Type;
            BuildKey = new NamedTypeBuildKey(context.Type, context.Name);
            OriginalBuildKey = new NamedTypeBuildKey(context.RegistrationType ?? context.Type, context.Name);
            Existing = context.Existing;
            BuildComplete = context.BuildComplete;

            // One list of build policies for the whole resolve: Unity 5.11 hands the same policy
            // list to every nested build of one resolve call.
            var transient = context.List.Get(typeof(LegacyBuilderContext), null, typeof(PolicyList)) as PolicyList;
            if (transient == null)
            {
                transient = new PolicyList(owner.PersistentPolicies);
                context.List.Set(typeof(LegacyBuilderContext), null, typeof(PolicyList), transient);
            }

            Policies = transient;
        }

        public NamedTypeBuildKey BuildKey { get; set; }

        public NamedTypeBuildKey OriginalBuildKey { get; private set; }

        public object Existing { get; set; }

        public bool BuildComplete { get; set; }

        public IPolicyList Policies { get; private set; }

        public IPolicyList PersistentPolicies
        {
            get { return owner.PersistentPolicies; }
        }

        /// <summary>
        /// Starts a separate Resolve on the owning container, the same path a caller's Resolve
        /// takes, so the nested build does not run inside this context; in Unity 2.x/3.x NewBuildUp
        /// builds a child context through the same strategy chain, sharing this context's transient
        /// Policies.
        /// </summary>
        public object NewBuildUp(NamedTypeBuildKey newBuildKey)
        {
            return owner.Resolve(newBuildKey.Type, newBuildKey.Name);
        }

        public void WriteTo(ref BuilderContext context)
        {
            context.Existing = Existing;
            context.BuildComplete = BuildComplete;
            // Only a changed Type reaches Unity 5.11: a strategy that changes just BuildKey.Name
            // has no effect on the rest of the build here, unlike Unity 2.x/3.x, where later
            // strategies read the whole BuildKey.
            if (BuildKey != null && BuildKey.Type != originalType)
            {
                context.Type = BuildKey.Type;
            }
        }
    }
}
