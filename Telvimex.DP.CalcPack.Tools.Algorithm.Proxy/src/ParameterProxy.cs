/*
 * Wraps a parameter object whose type is not known at compile time as an IParameter, reading its
 * Name, Type, Value and Description getters through reflection. All four getters are resolved in
 * the constructor, and each property read invokes the stored getter on the wrapped object.
 */
using System;
using System.Reflection;
using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;

namespace Telvimex.DP.CalcPack.Tools.Algorithm.Proxy.Algorithm21
{
    public class ParameterProxy : IParameter
    {
        private readonly object instance;
        private readonly Type instanceType;

        private readonly MethodInfo descriptionPropertyGetMethodInfo;
        private readonly MethodInfo namePropertyGetMethodInfo;
        private readonly MethodInfo typePropertyGetMethodInfo;
        private readonly MethodInfo valuePropertyGetMethodInfo;

        public ParameterProxy(object instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }

            this.instance = instance;
            this.instanceType = this.instance.GetType();

            // A missing property makes GetProperty return null and the chained call throw
            // NullReferenceException, so a parameter object without any one of these four
            // properties cannot be wrapped at all.
            this.namePropertyGetMethodInfo = instanceType.GetProperty("Name").GetGetMethod();
            this.typePropertyGetMethodInfo = instanceType.GetProperty("Type").GetGetMethod();
            this.valuePropertyGetMethodInfo = instanceType.GetProperty("Value").GetGetMethod();
            this.descriptionPropertyGetMethodInfo = instanceType.GetProperty("Description").GetGetMethod();
        }

        public string Name
        {
            get
            {
                return (string)this.namePropertyGetMethodInfo.Invoke(this.instance, null);
            }
        }

        public Type Type
        {
            get
            {
                // The cast throws InvalidCastException if the getter returns anything other than a
                // Type or null.
                return (Type)this.typePropertyGetMethodInfo.Invoke(this.instance, null);
            }
        }

        public object Value
        {
            get
            {
                // The value is returned as the target produced it, with no cast, so any type
                // passes and value types arrive boxed.
                return this.valuePropertyGetMethodInfo.Invoke(this.instance, null);
            }
        }

        public string Description
        {
            get
            {
                return (string)this.descriptionPropertyGetMethodInfo.Invoke(this.instance, null);
            }
        }
    }
}
