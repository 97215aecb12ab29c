// Stand-in for Microsoft.Practices.ObjectBuilder2 (Unity 2.x/3.x): the build context and the
// strategies that take part in a build. The stand-in container runs these strategies from within
// the build pipeline of the served Unity 5.11 package, stage by stage.
namespace Microsoft.Practices.ObjectBuilder2
{
    using System;
    using System.Collections.Generic;

    /// <summary>What a strategy sees of the build under way.</summary>
    public interface IBuilderContext
    {
        /// <summary>The key being built (after type mapping once that stage has run).</summary>
        NamedTypeBuildKey BuildKey { get; set; }

        /// <summary>The key first asked for.</summary>
        NamedTypeBuildKey OriginalBuildKey { get; }

        /// <summary>The object built so far, if any.</summary>
        object Existing { get; set; }

        /// <summary>Set to stop the remaining strategies.</summary>
        bool BuildComplete { get; set; }

        /// <summary>Policies of this build (one list for the whole resolve, lying on the persistent ones).</summary>
        IPolicyList Policies { get; }

        /// <summary>Policies of the container, kept beyond this build.</summary>
        IPolicyList PersistentPolicies { get; }

        /// <summary>Builds another key with the same container.</summary>
        object NewBuildUp(NamedTypeBuildKey newBuildKey);
    }

    /// <summary>Generic helpers on the build context.</summary>
    public static class BuilderContextExtensions
    {
        public static TResult NewBuildUp<TResult>(this IBuilderContext context)
        {
            return context.NewBuildUp<TResult>(null);
        }

        public static TResult NewBuildUp<TResult>(this IBuilderContext context, string name)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            return (TResult)context.NewBuildUp(new NamedTypeBuildKey(typeof(TResult), name));
        }
    }

    /// <summary>One step of a build; PreBuildUp runs forward, PostBuildUp backward.</summary>
    public abstract class BuilderStrategy
    {
        public virtual void PreBuildUp(IBuilderContext context)
        {
        }

        public virtual void PostBuildUp(IBuilderContext context)
        {
        }
    }

    /// <summary>Strategies kept per stage, run in stage order and, within a stage, in the order added.</summary>
    public class StagedStrategyChain<TStageEnum>
    {
        private readonly StagedStrategyChain<TStageEnum> parent;
        private readonly List<KeyValuePair<TStageEnum, BuilderStrategy>> strategies = new List<KeyValuePair<TStageEnum, BuilderStrategy>>();
        private readonly object padlock = new object();

        public StagedStrategyChain()
        {
        }

        public StagedStrategyChain(StagedStrategyChain<TStageEnum> parent)
        {
            this.parent = parent;
        }

        public void Add(BuilderStrategy strategy, TStageEnum stage)
        {
            if (strategy == null)
            {
                throw new ArgumentNullException("strategy");
            }

            lock (padlock)
            {
                strategies.Add(new KeyValuePair<TStageEnum, BuilderStrategy>(stage, strategy));
            }
        }

        public void AddNew<TStrategy>(TStageEnum stage) where TStrategy : BuilderStrategy, new()
        {
            Add(new TStrategy(), stage);
        }

        public void Clear()
        {
            lock (padlock)
            {
                strategies.Clear();
            }
        }

        /// <summary>The strategies of one stage, the parent's first.</summary>
        public IList<BuilderStrategy> ForStage(TStageEnum stage)
        {
            var result = parent != null ? new List<BuilderStrategy>(parent.ForStage(stage)) : new List<BuilderStrategy>();
            lock (padlock)
            {
                foreach (var entry in strategies)
                {
                    if (EqualityComparer<TStageEnum>.Default.Equals(entry.Key, stage))
                    {
                        result.Add(entry.Value);
                    }
                }
            }

            return result;
        }
    }

    /// <summary>Enumerable helpers.</summary>
    public static class EnumerableExtensions
    {
        public static void ForEach<TItem>(this IEnumerable<TItem> sequence, Action<TItem> action)
        {
            if (sequence == null)
            {
                throw new ArgumentNullException("sequence");
            }

            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            foreach (TItem item in sequence)
            {
                action(item);
            }
        }
    }
}
