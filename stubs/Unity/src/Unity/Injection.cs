// Stand-in for the injection members and attributes of Microsoft.Practices.Unity 2.x/3.x, handed
// on to their Unity 5.11 counterparts.
namespace Microsoft.Practices.Unity
{
    using System;
    using System.Linq;

    /// <summary>Something added to a registration to say how the type is built.</summary>
    public abstract class InjectionMember
    {
        internal abstract global::Unity.Injection.InjectionMember ToNew();
    }

    /// <summary>Picks the constructor whose parameters match the given values and calls it with them.</summary>
    public class InjectionConstructor : InjectionMember
    {
        private readonly object[] parameterValues;

        public InjectionConstructor(params object[] parameterValues)
        {
            this.parameterValues = parameterValues ?? new object[0];
        }

        internal override global::Unity.Injection.InjectionMember ToNew()
        {
            return new global::Unity.Injection.InjectionConstructor(parameterValues.Select(ResolvedParameter.ToNew).ToArray());
        }
    }

    /// <summary>Builds the object with a delegate instead of a constructor.</summary>
    public class InjectionFactory : InjectionMember
    {
        public InjectionFactory(Func<IUnityContainer, object> factoryFunc)
        {
            if (factoryFunc == null)
            {
                throw new ArgumentNullException("factoryFunc");
            }

            FactoryFunc = (c, t, n) => factoryFunc(c);
        }

        public InjectionFactory(Func<IUnityContainer, Type, string, object> factoryFunc)
        {
            if (factoryFunc == null)
            {
                throw new ArgumentNullException("factoryFunc");
            }

            FactoryFunc = factoryFunc;
        }

        internal Func<IUnityContainer, Type, string, object> FactoryFunc { get; private set; }

        internal override global::Unity.Injection.InjectionMember ToNew()
        {
            throw new InvalidOperationException("An InjectionFactory is registered as a factory.");
        }
    }

    /// <summary>A parameter value that the container resolves when it builds.</summary>
    public class ResolvedParameter
    {
        public ResolvedParameter(Type parameterType) : this(parameterType, null)
        {
        }

        public ResolvedParameter(Type parameterType, string name)
        {
            if (parameterType == null)
            {
                throw new ArgumentNullException("parameterType");
            }

            ParameterType = parameterType;
            Name = name;
        }

        public Type ParameterType { get; private set; }

        public string Name { get; private set; }

        internal static object ToNew(object value)
        {
            var resolved = value as ResolvedParameter;
            return resolved == null ? value : new global::Unity.Injection.ResolvedParameter(resolved.ParameterType, resolved.Name);
        }
    }

    /// <summary>A parameter of type T resolved by the container.</summary>
    public class ResolvedParameter<TParameter> : ResolvedParameter
    {
        public ResolvedParameter() : base(typeof(TParameter))
        {
        }

        public ResolvedParameter(string name) : base(typeof(TParameter), name)
        {
        }
    }

    /// <summary>Marks a parameter or property to be resolved (by name, if given).</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class DependencyAttribute : Attribute
    {
        public DependencyAttribute() : this(null)
        {
        }

        public DependencyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>Like <see cref="DependencyAttribute"/>, but null where nothing can be resolved.</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class OptionalDependencyAttribute : Attribute
    {
        public OptionalDependencyAttribute() : this(null)
        {
        }

        public OptionalDependencyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>Marks the constructor the container calls.</summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class InjectionConstructorAttribute : Attribute
    {
    }

    /// <summary>Thrown when the container could not build what was asked for.</summary>
    [Serializable]
    public class ResolutionFailedException : Exception
    {
        public ResolutionFailedException(Type typeRequested, string nameRequested, string message, Exception innerException)
            : base(message, innerException)
        {
            TypeRequested = typeRequested != null ? typeRequested.FullName : null;
            NameRequested = nameRequested;
        }

        protected ResolutionFailedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public string TypeRequested { get; private set; }

        public string NameRequested { get; private set; }
    }
}
