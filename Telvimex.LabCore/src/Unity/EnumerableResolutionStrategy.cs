namespace Telvimex.LabCore.Unity
{
    using System;
    using System.Linq;
    using System.Reflection;
    using Collections;
    using Microsoft.Practices.ObjectBuilder2;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// A builtin container strategy that resolves enumerable types to collection.
    /// </summary>
    public class EnumerableResolutionStrategy : BuilderStrategy
    {
        private static MethodInfo ResolveMethodInfo
        {
            get;
            set;
        }

        static EnumerableResolutionStrategy()
        {
            Func<IBuilderContext, object> method = ResolveAll<object>;
            // The open generic definition is taken once, and each build only closes it over the
            // element type.
            ResolveMethodInfo = method.Method.GetGenericMethodDefinition();
        }

        /// <summary>
        /// Called during the chain of responsibility for a build operation. The
        /// PreBuildUp method is called when the chain is being executed in the
        /// forward direction. This method captures the types for the enumerable resolution.
        /// </summary>
        /// <param name="context">Context of the build operation.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="context"/> is not set to an instance of an object.
        /// </exception>
        public override void PreBuildUp(IBuilderContext context)
        {
            Guard.ArgumentIsNotNull(context, "context");

            Type type = context.BuildKey.Type;
            // Only IEnumerable<T> itself is matched. Lists, arrays and other collection interfaces
            // go through normal building.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>))
            {
                Type genericType = type.GetGenericArguments().First();
                MethodInfo actMet = ResolveMethodInfo.MakeGenericMethod(genericType);
                var resolveMethod = (Func<IBuilderContext, object>)Delegate.CreateDelegate(typeof(Func<IBuilderContext, object>), actMet);

                context.Existing = resolveMethod(context);
                // BuildComplete stops the later strategies, so the collection is returned as it
                // is.
                context.BuildComplete = true;
            }
        }

        private static object ResolveAll<T>(IBuilderContext context)
        {
            Guard.ArgumentIsNotNull(context, "context");

            var container = context.NewBuildUp<IUnityContainer>();
            // ResolveAll returns only named registrations, so a default registration without a
            // name is not part of the collection.
            return container.ResolveAll<T>().ToCollection();
        }
    }
}
